// A stand-in for Unity's UI, written from its callers.
using System;

namespace UnityEngine.UI;

public class Text : Component { public string text; public Color color; }
public class Image : Component { public Color color; }
// onClick stands for the wiring that the scene gives the button.
public class Button : Component { public Action onClick; }
