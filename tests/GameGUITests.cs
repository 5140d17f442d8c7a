/*
 * Checks the pause and level-complete panels, the touch buttons and the merged keyboard and touch
 * input on scenes loaded through Frames. Panels are read by world y: 25 is off screen and 0 is
 * shown, each reached within 90 frames. The pause panel still gets there while timeScale is 0.
 * Clicks go through tk2dUIItem.Click and presses through Input.SetButton. Both are followed by
 * frames, so the game reacts before the asserts.
 */
using UnityEngine;
using Xunit;

// The in-game menus and the input, on the example's level scene.
public class GameGUITests : Frames
{
    [Fact]
    public void PauseAndLevelCompletePanelsAndButtons()
    {
        // Starting from the menu scene, LoadLevel(7) opens scene 7, and the pause title pads the
        // number to two digits.
        Load(0);
        Manager.Instance.LoadLevel(7);
        Run(3);
        Assert.Equal("PAUSE - 07", Find<tk2dTextMesh>("PauseTitle").text);
        Transform pause = GameObject.Find("Pause").transform;
        Assert.Equal(25, pause.position.y);

        // Pausing sets timeScale to 0, yet the panel still slides to y 0 within 90 frames, and its
        // sound plays through the shared UI audio manager.
        Click("PauseButton");
        Assert.Equal(Manager.GameStates.PAUSE, Manager.Instance.GameState);
        Assert.Equal(0, Time.timeScale);
        Run(90);
        Assert.Equal(0, pause.position.y, 3);
        Assert.Same(GameObject.Find("GUI").GetComponent<GameGUIController>().menuSound, tk2dUIAudioManager.Instance.audio.clip);

        // Continue restores timeScale 1 and slides the panel back up to 25.
        Click("ContinueGame");
        Assert.Equal(Manager.GameStates.GAME, Manager.Instance.GameState);
        Assert.Equal(1, Time.timeScale);
        Run(90);
        Assert.Equal(25, pause.position.y, 3);

        // Press holds a button for one frame and then releases it, so each call is a single press;
        // Escape switches between PAUSE and GAME.
        Press("Escape");
        Assert.Equal(Manager.GameStates.PAUSE, Manager.Instance.GameState);
        Press("Escape");
        Assert.Equal(Manager.GameStates.GAME, Manager.Instance.GameState);

        // Setting the state directly brings in the next-level panel; its button loads scene 8, one
        // past the current 7.
        Manager.Instance.GameState = Manager.GameStates.LEVEL_COMPLETE;
        Run(90);
        Assert.Equal(0, GameObject.Find("NextLevel").transform.position.y, 3);
        Click("NextLevelButton");
        Assert.Equal(8, Application.loadedLevel);
        // One frame lets the new scene start before its RestartLevel button is looked up by name.
        Run(1);
        // RestartLevel reloads scene 8 and returns to GAME; GoToMenu loads scene 0.
        Click("RestartLevel");
        Assert.Equal(8, Application.loadedLevel);
        Assert.Equal(Manager.GameStates.GAME, Manager.Instance.GameState);
        Click("GoToMenu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TouchButtonsShowOnlyWhilePlayingOnATouchDevice()
    {
        Load(1);
        // On the default platform the touch buttons sit at local x -100, out of view.
        Assert.Equal(-100, GameObject.Find("InputButtons").transform.localPosition.x);

        Engine.Reset();
        // The input field goes back to None, as the Frames constructor sets it after Engine.Reset,
        // before loading as Android.
        SetStatic(typeof(Manager), "input", Manager.InputInterfaces.None);
        Application.platform = RuntimePlatform.Android;
        Load(1);
        Transform buttons = GameObject.Find("InputButtons").transform;
        Assert.Equal(0, buttons.localPosition.x);
        // Leaving GAME hides the buttons at once, with no frame run.
        Manager.Instance.GameState = Manager.GameStates.PAUSE;
        Assert.Equal(-100, buttons.localPosition.x);
    }

    [Fact]
    public void KeyboardAndTouchMergeIntoOneAxisAndJump()
    {
        Application.platform = RuntimePlatform.Android;
        Load(1);
        // Without the hazard the hero does not end the level, which would hide the buttons.
        Object.Destroy(GameObject.Find("Razer"));
        InputController input = InputController.Instance;
        // A touch on the right button: the axis eases toward 1.
        Input.touches = new Touch[] { new Touch { position = new Vector2(256, 154) } };
        Run(1);
        Run(1);
        Assert.InRange(input.Horizontal, 0.01f, 0.2f);
        Run(120);
        Assert.InRange(input.Horizontal, 0.99f, 1);
        // Left wins over right; the keyboard axis overrides the touch.
        Input.touches = new Touch[] { new Touch { position = new Vector2(256, 154) }, new Touch { position = new Vector2(128, 154) } };
        Run(120);
        Assert.InRange(input.Horizontal, -1, -0.99f);
        // A nonzero keyboard axis replaces the touch value within one frame, giving exactly 0.5.
        Input.SetAxis("Horizontal", 0.5f);
        Run(1);
        Assert.Equal(0.5f, input.Horizontal);
        Input.SetAxis("Horizontal", 0);

        // A touch at x 896 is the jump button; IsJump clears once the touches are gone, and the
        // Jump button alone sets it again.
        Input.touches = new Touch[] { new Touch { position = new Vector2(896, 154) } };
        Run(2);
        Assert.True(input.IsJump);
        Input.touches = new Touch[0];
        Run(2);
        Assert.False(input.IsJump);
        Input.SetButton("Jump", true);
        Run(1);
        Assert.True(input.IsJump);
        Input.SetButton("Jump", false);

        // After one frame, ButtonState follows the item's Press and Release immediately, with no
        // frame in between.
        GameObject held = Scenes.Object("Held");
        tk2dUIItem item = held.AddComponent<tk2dUIItem>();
        ButtonState state = held.AddComponent<ButtonState>();
        Run(1);
        item.Press();
        Assert.True(state.isPressed);
        item.Release();
        Assert.False(state.isPressed);
    }

    [Fact]
    public void JumpOnLevelCompleteLoadsTheNextLevelAndPastTheLastOneTheMenu()
    {
        Load(0);
        // Level numbers match scene indices here, so a jump on the last level loads scene
        // levelsCount + 1.
        Manager.Instance.LoadLevel(Manager.levelsCount);
        Run(3);
        Manager.Instance.GameState = Manager.GameStates.LEVEL_COMPLETE;
        Input.SetButton("Jump", true);
        Run(1);
        Assert.Equal(Manager.levelsCount + 1, Application.loadedLevel);
        // The press that loaded the level, still held, is not a fresh one.
        Run(3);
        Assert.Equal(Manager.levelsCount + 1, Application.loadedLevel);
        Input.SetButton("Jump", false);
        Run(3);
        Assert.Equal(Manager.levelsCount + 1, Application.loadedLevel);
        Press("Jump");
        Run(1);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(Manager.GameStates.MAIN_MENU, Manager.Instance.GameState);
    }
}
