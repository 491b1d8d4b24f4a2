using System;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// The scene and the device of the engine stand-in are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the engine's part of a scene for each test: an empty scene and an idle device to start,
/// then objects, components, wired events, frames and clicks.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        Input.mousePosition = default(Vector3);
        Input.acceleration = default(Vector3);
        Application.platform = RuntimePlatform.LinuxPlayer;
    }

    protected static GameObject Obj(string name = "obj", bool active = true)
    {
        var obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }

    protected static GameObject[] Objs(int count, bool active = true)
    {
        var objs = new GameObject[count];
        for (int i = 0; i < count; i++)
            objs[i] = Obj("obj" + i, active);
        return objs;
    }

    protected static T Add<T>(string name = null) where T : Component, new() => Obj(name ?? typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// The "main_controller" that the level parts find, with its level-complete panel hidden.
    /// </summary>
    protected static m_controller Main()
    {
        var main = Add<m_controller>("main_controller");
        main.game_over_panel = Obj("level_complete", false);
        return main;
    }

    protected static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(seconds);
    }

    /// <summary>
    /// Wires a listener as a scene's persistent call would; the result reads how often it ran.
    /// </summary>
    protected static Func<int> Count(UnityEvent e)
    {
        int count = 0;
        e.AddListener(() => count++);
        return () => count;
    }

    protected static void Click(GameObject obj)
    {
        obj.SendMessage("OnMouseDown");
        obj.SendMessage("OnMouseUp");
    }

    /// <summary>
    /// Drags a part, on layer 8 as the parts are, from where it lies to the target's position.
    /// </summary>
    protected static void Drag(GameObject part, GameObject target)
    {
        part.layer = 8;
        Input.mousePosition = part.transform.position;
        part.SendMessage("OnMouseDown");
        Input.mousePosition = target.transform.position;
        part.SendMessage("OnMouseDrag");
        part.SendMessage("OnMouseUp");
    }

    protected static bool[] Active(GameObject[] objs) => Array.ConvertAll(objs, obj => obj.activeSelf);
}
