// A stand-in for Unity's scene manager, from its callers; it also runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<string, Action> scenes = new();
    public static List<GameObject> objects = new();
    internal static List<GameObject> doomed = new();

    /// <summary>
    /// The scene is cleared and rebuilt at once here, while Unity's LoadScene finishes loading on
    /// the next frame.
    /// </summary>
    public static void LoadScene(string name)
    {
        objects.Clear();
        MonoBehaviour.routines.Clear();
        Physics.contacts.Clear();
        scenes[name]();
    }

    internal static IEnumerable<T> Live<T>() => objects.ToList().Where(g => g.activeSelf && objects.Contains(g)).SelectMany(g => g.components.OfType<T>());

    public static void Frame()
    {
        foreach (var s in Live<MonoBehaviour>().Where(s => !s.started))
        {
            s.started = true;
            s.Send("OnEnable");
            s.Send("Start");
        }
        foreach (var s in Live<MonoBehaviour>()) { s.Send("FixedUpdate"); }
        Physics.Step();
        foreach (var s in Live<MonoBehaviour>()) { s.Send("Update"); }
        foreach (var r in MonoBehaviour.routines.ToList().Where(r => Time.time >= r.due - 0.001f))
        {
            MonoBehaviour.routines.Remove(r);
            MonoBehaviour.Run(r.routine);
        }
        objects.RemoveAll(doomed.Contains);
        doomed.Clear();
        Input.last = new(Input.held);
        Time.frameCount++;
    }
}
