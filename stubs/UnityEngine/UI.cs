// A stand-in for Unity's UI, from its callers.
using System;

namespace UnityEngine.UI;

/// <summary>
/// Color starts at zero here; Unity's Graphic starts white.
/// </summary>
public class Text : Component { public string text; public Color color; }
public class Image : Component { public Color color; }
// onClick stands for the scene's wiring.
public class Button : Component { public Action onClick; }
