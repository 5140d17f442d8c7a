/*
 * Runs level scenes frame by frame and checks pushable boxes, dynamite and the laser through
 * positions, sounds, the hero's state and the game state. Each test starts from Level(), which
 * loads scene 1 without its hazard and leaves the hero on the floor at y 1.5. It then adds actors
 * with Actor, Scenes.Block or the Laser and Dynamite helpers below. Input axes and buttons are set
 * before Run, so each assertion reads the world after that many frames.
 */
using UnityEngine;
using Xunit;

// Boxes, dynamite and the laser.
public class BoxTests : Frames
{
    [Fact]
    public void PushedBoxSlidesStopsFallsOffTheLedgeAndLands()
    {
        Player hero = Level();
        // The box starts at x 2 on the floor row y 1, to the hero's right, so walking right pushes
        // it.
        Box box = Actor<Box>("Box", 2, 1);
        // A friction that does not divide the push speed of 2 still brings the box to rest.
        box.friction = 0.3f;
        Input.SetAxis("Horizontal", 1);
        Run(30);
        // After 30 frames at full right input the hero plays Push with the friction sound, and the
        // box has moved past 2.2 while keeping y 1 to three decimals.
        Assert.Equal("Push", hero.GetComponentInChildren<tk2dSpriteAnimator>().clipName);
        Assert.Same(hero.frictionAudio, hero.audio.clip);
        Assert.True(box.transform.position.x > 2.2f);
        Assert.Equal(1, box.transform.position.y, 3);
        // Released, the hero slows to a stop within 90 frames, and friction stops the box.
        Input.SetAxis("Horizontal", 0);
        Run(120);
        // The position after 120 idle frames must match exactly 30 frames later, so the box has to
        // come to a full stop, not creep.
        float stopped = box.transform.position.x;
        Run(30);
        Assert.Equal(stopped, box.transform.position.x);

        // Off the floor's edge at 15.5 it drops straight down the column x = 16 onto ground below.
        Scenes.Block("Ground", 20, -3, 8, 1);
        // Hero and box are put back next to the ledge: 60 frames of pushing send the box over, and
        // 60 idle frames let it fall and settle.
        hero.transform.position = new Vector3(13, 1.5f, 0);
        box.transform.position = new Vector3(14.5f, 1, 0);
        Input.SetAxis("Horizontal", 1);
        Run(60);
        Input.SetAxis("Horizontal", 0);
        Run(60);
        // An exact x of 16 means no sideways drift during the fall; isFalling false and a playing
        // sound mark the landing.
        Assert.Equal(new Vector3(16, -2, 0), box.transform.position);
        Assert.False(box.isFalling);
        Assert.True(box.audio.isPlaying);
    }

    [Fact]
    public void BoxLandingOnTheHeroKillsHim()
    {
        Level();
        // Dropped from y 6 at x 0, the box falls onto the hero standing below.
        Actor<Box>("Box", 0, 6);
        Run(60);
        // Being crushed ends the level as LEVEL_COMPLETE and deactivates the hero.
        Assert.Equal(Manager.GameStates.LEVEL_COMPLETE, Manager.Instance.GameState);
        Assert.False(Player.Instance.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds a laser at (x, y) with a Ray child and a separate Sparks object, which the script
    /// places each frame.
    /// </summary>
    static GameObject Laser(float x, float y)
    {
        GameObject laser = Scenes.Object("Laser");
        laser.transform.position = new Vector3(x, y, 0);
        Laser script = laser.AddComponent<Laser>();
        script.ray = Scenes.Object("Ray", laser.transform);
        script.particles = Scenes.Object("Sparks");
        return laser;
    }

    /// <summary>
    /// Adds a Dynomite actor on the floor row, tagged Dynomite, with bang as the object its blast
    /// uses.
    /// </summary>
    static Dynomite Dynamite(float x, GameObject bang)
    {
        Dynomite dynamite = Actor<Dynomite>("Dynomite", x, 1);
        dynamite.gameObject.tag = "Dynomite";
        dynamite.bang = bang;
        return dynamite;
    }

    [Fact]
    public void LaserStopsAtTheFirstHitSetsOffDynamiteAndKillsTheHero()
    {
        Level();
        GameObject bang = Scenes.Object("Bang");
        bang.AddComponent<AudioSource>();
        bang.AddComponent<Bang>();
        bang.SetActive(false);
        // The beam from x -9 first meets the wall's face at -7.5: distance 1.5, ray scale x 1.5,
        // ray centre -9 + 0.75 = -8.25, sparks at the hit point -7.5.
        GameObject wall = Scenes.Block("Wall", -7, 1);
        Dynomite first = Dynamite(-5, bang);
        Dynomite second = Dynamite(-4, bang);
        GameActor crate = Scenes.Block("Crate", -3, 1).AddComponent<GameActor>();
        crate.isExplosobility = true;
        Laser laser = Laser(-9, 1.2f).GetComponent<Laser>();
        Run(2);
        Assert.Equal(1.5f, laser.distance, 3);
        Assert.Equal(new Vector3(1.5f, 1, 1), laser.ray.transform.localScale);
        Assert.Equal(new Vector3(-8.25f, 1.2f, 0), laser.ray.transform.position);
        Assert.Equal(new Vector3(-7.5f, 1.2f, 0), laser.particles.transform.position);

        // With the wall gone the beam reaches the dynamite, and within one frame both sticks and
        // the crate marked isExplosobility are destroyed.
        Object.Destroy(wall);
        Run(1);
        Assert.True(first == null && second == null && crate == null);
        GameObject blast = GameObject.Find("Bang");
        // The hero's death comes a frame later: still GAME here, then LEVEL_COMPLETE with the
        // blast's sound playing after the next frame.
        Assert.Equal(Manager.GameStates.GAME, Manager.Instance.GameState);
        Run(1);
        Assert.True(blast.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Manager.GameStates.LEVEL_COMPLETE, Manager.Instance.GameState);
        Run(125);
        Assert.True(blast == null);
    }

    [Fact]
    public void DynamiteBlastKillsTheHeroInRadius()
    {
        Player hero = Level();
        Dynomite dynamite = Dynamite(1, null);
        // A bare tagged object as bang lets the count of Bang-tagged objects show how many blasts
        // were made.
        dynamite.bang = Scenes.Object("Bang");
        dynamite.bang.tag = "Bang";
        Run(1);
        // SetState(false) leaves the hero alive, while SetState(true) sets off the blast, which
        // reaches him from x 1.
        dynamite.SetState(false);
        Assert.True(hero.gameObject.activeSelf);
        dynamite.SetState(true);
        Assert.False(hero.gameObject.activeSelf);
        // Its own collider in the sphere sets off no second blast: the prefab and one copy.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Bang").Length);
        Assert.Equal(Manager.GameStates.LEVEL_COMPLETE, Manager.Instance.GameState);
    }
}
