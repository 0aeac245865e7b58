// A stand-in for Unity's UI, written from its callers.
using System;

namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
    public Color color;
}

public class Image : Component
{
    public Color color;
}

public class Button : Component
{
    // Stands for the wiring that the scene file gives the button.
    public Action onClick;
}
