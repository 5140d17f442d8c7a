/*
 * Checks the hero's walking, jumping and falling, the camera that follows him, and his death on
 * the razer, all on scene 1 run frame by frame. Movement comes from the Horizontal axis and the
 * Jump button. Results are read from his position, velocityY, isGrounded, animator clip and audio
 * clip. Most tests start from Level(), with the hero standing at y 1.5.
 */
using UnityEngine;
using Xunit;

// The hero, the camera and his death.
public class HeroTests : Frames
{
    /// <summary>
    /// Holds Jump, releases it after heldFrames + 1 frames (after the first frame when heldFrames
    /// is 0), and returns the highest y seen over 120 frames, which is long enough to land.
    /// </summary>
    static float Jump(Player hero, int heldFrames)
    {
        float top = hero.transform.position.y;
        Input.SetButton("Jump", true);
        for (int i = 0; i < 120; i++)
        {
            Run(1);
            if (i == heldFrames)
            {
                Input.SetButton("Jump", false);
            }
            if (hero.transform.position.y > top)
            {
                top = hero.transform.position.y;
            }
        }
        return top;
    }

    [Fact]
    public void HeroWalksJumpsAndLands()
    {
        Player hero = Level();
        tk2dSpriteAnimator animator = hero.GetComponentInChildren<tk2dSpriteAnimator>();
        Assert.True(hero.isGrounded);
        Assert.Equal(1.5f, hero.transform.position.y, 3);
        Assert.Equal("Stay", animator.clipName);

        // The stand-in's clips have no length: the landing sound ends here.
        Assert.Same(hero.groundAudio, hero.audio.clip);
        hero.audio.Stop();
        Input.SetAxis("Horizontal", -1);
        Run(30);
        // Thirty frames at -1 bring him near x -1.5, facing left through FlipX.
        Assert.Equal(-1.5f, hero.transform.position.x, 1);
        Assert.True(hero.GetComponentInChildren<tk2dSprite>().FlipX);
        Assert.Equal("Walk", animator.clipName);
        Assert.Same(hero.walkAudio, hero.audio.clip);
        Assert.True(hero.audio.isPlaying);
        // Released, the axis eases back under 0.2 within 32 frames.
        Input.SetAxis("Horizontal", 0);
        Run(40);
        Assert.Equal("Stay", animator.clipName);
        Assert.False(hero.audio.isPlaying);

        // A tap peaks between 2.5 and 3.5; holding Jump for 60 frames goes more than a unit
        // higher, so jump height depends on how long Jump is held.
        float tap = Jump(hero, 0);
        Assert.True(hero.isGrounded);
        Assert.Same(hero.groundAudio, hero.audio.clip);
        float held = Jump(hero, 60);
        Assert.InRange(tap, 2.5f, 3.5f);
        Assert.True(held > tap + 1);

        // A ceiling half a unit above his head ends the jump: he falls while Jump is still held.
        Scenes.Block("Ceiling", -1.5f, 4, 3, 2);
        Input.SetButton("Jump", true);
        // Ten frames in he is between 1.6 and 1.95 and already moving down.
        Run(10);
        Assert.InRange(hero.transform.position.y, 1.6f, 1.95f);
        Assert.True(hero.velocityY < 0);
    }

    [Fact]
    public void HeroFallsOffTheLedgeAndFallingShowsJumpThenJumpDown()
    {
        Player hero = Level();
        tk2dSpriteAnimator animator = hero.GetComponentInChildren<tk2dSpriteAnimator>();
        // He is placed at the floor's edge, so 15 frames of walking right take him off it.
        hero.transform.position = new Vector3(15.5f, 1.5f, 0);
        Input.SetAxis("Horizontal", 1);
        Run(15);
        Assert.False(hero.isGrounded);
        Assert.True(hero.transform.position.y < 1.5f);
        Input.SetAxis("Horizontal", 0);
        Run(60);
        // After 60 frames in the air the clip is JumpDown and velocityY equals maxFallingSpeed
        // exactly, so the fall speed is capped.
        Assert.Equal("JumpDown", animator.clipName);
        Assert.Equal(hero.maxFallingSpeed, hero.velocityY);
    }

    [Fact]
    public void CameraFollowsInsideTheBordersAndZoomsToANarrowLevel()
    {
        Player hero = Level();
        Transform camera = Camera.main.transform;
        // Borders: -10 + 6.67 on the left, 15 - 6.67 on the right, -1 - 1 + 5 at the bottom.
        Assert.Equal(new Vector3(0, 3, -100), camera.position);
        hero.transform.position = new Vector3(-8, 1.5f, 0);
        Run(2);
        // 1024 / 768 * 5 is the half width of the view at size 5 on a 1024 by 768 screen, about
        // 6.67, so the camera stops that far inside the left border at -10.
        Assert.Equal(-10 + 1024 / 768f * 5, camera.position.x, 3);
        hero.transform.position = new Vector3(14, 1.5f, 0);
        Run(2);
        // The same half width keeps the camera 6.67 inside the right border at 15.
        Assert.Equal(15 - 1024 / 768f * 5, camera.position.x, 3);

        // Scene 1 is rebuilt with its Right border at -2, so the level spans -10 to -2.
        Engine.sceneBuilder = level =>
        {
            Scenes.Build(level);
            GameObject.Find("Right").transform.position = new Vector3(-2, 0, 0);
        };
        Load(1);
        // Eight units wide at 4:3 fits an orthographic size of 3.
        Assert.Equal(3, Camera.main.orthographicSize, 3);
        // The camera centres on that span at x -6.
        Assert.Equal(-6, Camera.main.transform.position.x, 3);
    }

    [Fact]
    public void TouchingARazerKillsTheHeroAndCompletesTheLevel()
    {
        // The razer is left in place here, and walking right for 90 frames reaches it.
        Load(1);
        Input.SetAxis("Horizontal", 1);
        Run(90);
        Assert.Equal(Manager.GameStates.LEVEL_COMPLETE, Manager.Instance.GameState);
        Assert.False(Player.Instance.gameObject.activeSelf);
        GameObject particles = GameObject.Find("DeathParticles");
        // The death particles appear at the hero's x, and z -1 puts them between the camera at
        // -100 and the sprites at 0.
        Assert.Equal(Player.Instance.transform.position.x, particles.transform.position.x);
        Assert.Equal(-1, particles.transform.position.z);
    }
}
