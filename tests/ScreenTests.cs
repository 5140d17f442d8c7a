/*
 * Puts the screen helper components on plain objects in scene 0 and checks their effect after
 * Runs: camera colour, Paralax position, screen anchoring, per-input visibility, colour blinking
 * and the fade.
 */
using UnityEngine;
using Xunit;

// The screen helpers.
public class ScreenTests : Frames
{
    [Fact]
    public void HelpersFollowTheCameraAndTheScreen()
    {
        Load(0);
        Camera camera = Camera.main;
        camera.transform.position = new Vector3(10, 20, -100);
        GameObject helpers = Scenes.Object("Helpers");
        helpers.AddComponent<BackGroundController>().backgroundColor = Color.red;
        helpers.AddComponent<Paralax>();
        GameObject anchored = Scenes.Object("Anchored");
        anchored.AddComponent<ToScreenSize>().left = 1;
        GameObject touchOnly = Scenes.Object("TouchOnly");
        // Only the object whose input matches the current interface stays active; in this run that
        // is the keyboard one.
        touchOnly.AddComponent<OnlyForSpecialInterface>().input = Manager.InputInterfaces.Touch;
        GameObject keyboardOnly = Scenes.Object("KeyboardOnly");
        keyboardOnly.AddComponent<OnlyForSpecialInterface>().input = Manager.InputInterfaces.Keyboard;
        Run(1);
        Assert.Equal(Color.red, camera.backgroundColor);
        Assert.Equal(new Vector3(-15, -3, 0), helpers.transform.position);
        // With left = 1: 768 / 5 = 153.6, 1024 / 153.6 ≈ 6.667, so x ≈ 1 − 6.667 = −5.667.
        Assert.Equal(1 - 1024 / (768 / 5f), anchored.transform.position.x, 3);
        Assert.False(touchOnly.activeSelf);
        Assert.True(keyboardOnly.activeSelf);
    }

    [Fact]
    public void BlinkCyclesColoursAndFadeEasesOrSkips()
    {
        Load(0);
        tk2dSprite sprite = Scenes.Object("Sprite").AddComponent<tk2dSprite>();
        sprite.gameObject.AddComponent<Blink>();
        tk2dTextMesh text = Scenes.Object("Text").AddComponent<tk2dTextMesh>();
        text.gameObject.AddComponent<Blink>();
        Fade fade = Scenes.Object("Fade").AddComponent<Fade>();
        Run(1);
        // start confirms that time advanced across the 15 Runs.
        float start = Time.time;
        Run(15);
        // Time.time % 3 is near 0.3 here: Lerp(black, white, |0.3 - 0.5| * 2).
        float expected = Mathf.Abs(Time.time % 3 - 0.5f) * 2;
        Assert.Equal(expected, sprite.color.r, 3);
        Assert.Equal(expected, text.color.r, 3);
        Assert.True(start < Time.time);

        // After 16 Runs the fade is partway, neither at 0 nor full.
        Assert.InRange(fade.curAlpha, 0.1f, 0.99f);
        // Escape sets curAlpha straight to 0 instead of letting it ease.
        Press("Escape");
        Assert.Equal(0, fade.curAlpha);
    }
}
