using UnityEngine;

/// <summary>
/// Floating texts are shown on the scene's canvas, which is found once and kept until its scene goes.
/// </summary>
public static class FloatingTextController
{
    static GameObject canvas;

    public static GameObject GetCanvas()
    {
        if (!canvas)
        {
            canvas = GameObject.Find("Canvas");
        }
        return canvas;
    }
}
