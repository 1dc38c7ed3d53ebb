using System;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Each test starts from an empty scene. Objects are made inactive, filled in, then activated, as a
/// loading scene is, so that Awake sees the serialized fields.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest() => Host.Reset();

    protected InputActionAsset actions;

    protected InputAction Action(string name) => actions.FindActionMap("player").FindAction(name);

    protected controller_manager_script Controller(string name = "ControllerManager")
    {
        var o = Off(name);
        var controller = o.AddComponent<controller_manager_script>();
        controller.my_input = actions = AppleRound.LoadActions();
        o.SetActive(true);
        return controller;
    }

    protected static GameObject Off(string name, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.SetActive(false);
        return o;
    }

    protected static void Run(float seconds, float step = 0.02f)
    {
        for (int i = (int)Math.Round(seconds / step); i > 0; i--) Host.Frame(step);
    }

    protected static T Asset<T>() where T : ScriptableObject, new() => ScriptableObject.CreateInstance<T>();

    /// <summary>What Debug printed while the action ran.</summary>
    protected static string Printed(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
