using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh: an empty world, default settings, the example's scenes.
public class Frames
{
    public Frames()
    {
        Engine.Reset();
        Engine.sceneBuilder = Scenes.Build;
        Manager.numLevel = 1;
        SetStatic(typeof(Manager), "gameState", Manager.GameStates.MAIN_MENU);
        SetStatic(typeof(Manager), "input", Manager.InputInterfaces.None);
    }

    public static void SetStatic(System.Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    // Loads a scene as the host does and runs its first frames.
    public static void Load(int level)
    {
        Application.LoadLevel(level);
        Run(3);
    }

    public static void Press(string button)
    {
        Input.SetButton(button, true);
        Run(1);
        Input.SetButton(button, false);
        Run(1);
    }

    public static void Click(string item)
    {
        GameObject.Find(item).GetComponent<tk2dUIItem>().Click();
        Run(2);
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    // The example's level without its hazard, run until the hero stands on the floor at y 1.5.
    public static Player Level()
    {
        Load(1);
        Object.Destroy(GameObject.Find("Razer"));
        Run(30);
        return Player.Instance;
    }

    public static GameObject Trigger(string name, float x, float y, float width = 1)
    {
        GameObject go = Scenes.Block(name, x, y, width);
        go.GetComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    public static T Actor<T>(string name, float x, float y) where T : Box, new()
    {
        GameObject go = Scenes.Block(name, x, y);
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }
}
