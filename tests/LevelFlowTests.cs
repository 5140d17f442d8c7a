/*
 * Checks Manager's level flow against scenes built by Engine.sceneBuilder, then its choice of
 * input interface per platform. LoadLevel records the level number and the highest opened level at
 * once, while the scene switch and the removal of the Loading object appear only in later Run
 * calls. The input test resets the static input field through SetStatic before each platform, so
 * one platform's answer cannot carry into the next.
 */
using UnityEngine;
using Xunit;

public class LevelFlowTests : Frames
{
    [Fact]
    public void LoadLevelOpensTheLevelAndStatesLoadScenesAndPlaySound()
    {
        // Every scene index is built as Scenes.Core, so loading level 3 needs no level content.
        Engine.sceneBuilder = level => Scenes.Core();
        Load(0);
        Manager.Instance.LoadLevel(3);
        Assert.NotNull(GameObject.Find("Loading"));
        Assert.Equal(3, Manager.numLevel);
        Assert.Equal(3, PlayerPrefs.GetInt("MaxOpenLevel", 1));
        Assert.Equal(0, Application.loadedLevel);
        Run(1);
        Assert.Equal(3, Application.loadedLevel);
        Run(1);
        Assert.Null(GameObject.Find("Loading"));
        Manager.Instance.LoadLevel(2);
        Run(2);
        Assert.Equal(2, Application.loadedLevel);
        // Loading level 2 after level 3 leaves MaxOpenLevel at 3: the stored maximum only grows.
        Assert.Equal(3, Manager.MaxOpenLevel);

        Manager.Instance.GameState = Manager.GameStates.MAIN_MENU;
        Run(2);
        Assert.Equal(0, Application.loadedLevel);

        Manager.Instance.GameState = Manager.GameStates.LEVEL_COMPLETE;
        Assert.True(Manager.Instance.audio.isPlaying);
        Manager.Instance.audio.Stop();
        // With IsSound off, a second LEVEL_COMPLETE leaves the stopped audio silent.
        Manager.IsSound = false;
        Manager.Instance.GameState = Manager.GameStates.LEVEL_COMPLETE;
        Assert.False(Manager.Instance.audio.isPlaying);
    }

    [Fact]
    public void InputInterfaceIsTouchOnPhonesAndKeyboardElsewhere()
    {
        RuntimePlatform[] platforms = { RuntimePlatform.IPhonePlayer, RuntimePlatform.Android, RuntimePlatform.WP8Player, RuntimePlatform.WindowsPlayer };
        foreach (RuntimePlatform platform in platforms)
        {
            SetStatic(typeof(Manager), "input", Manager.InputInterfaces.None);
            Application.platform = platform;
            Manager.InputInterfaces expected = platform == RuntimePlatform.WindowsPlayer ? Manager.InputInterfaces.Keyboard : Manager.InputInterfaces.Touch;
            Assert.Equal(expected, Manager.InputInterface);
        }
    }
}
