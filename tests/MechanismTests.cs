/*
 * Builds small levels in code and checks each mechanism through what it exposes after Run: sprite
 * names, collider and active flags, positions and AudioSource playback. Each test calls Level
 * first, then adds its pieces with the Scenes helpers and with Area. Positions where motion is
 * involved are checked to some decimal places or within a range. Positions where an object must
 * stay put are checked exactly.
 */
using UnityEngine;
using Xunit;

// Switches and doors, the lift, the teleporter, moving platforms and the saw.
public class MechanismTests : Frames
{
    /// <summary>
    /// Hands name, x and width to Trigger, with 1 between them, and adds an EmptyTrigger to the
    /// GameObject it returns, so each area reports IsEmpty.
    /// </summary>
    static EmptyTrigger Area(string name, float x, float width = 1)
    {
        return Trigger(name, x, 1, width).AddComponent<EmptyTrigger>();
    }

    [Fact]
    public void BoxInTheSwitchOpensTheDoorUntilItLeaves()
    {
        Level();
        GameObject doors = Scenes.Object("Doors");
        doors.AddComponent<TargetsController>();
        GameObject door = Scenes.Block("Door", 10, 1);
        door.transform.parent = doors.transform;
        door.AddComponent<tk2dSprite>();
        TwoStateBox doorScript = door.AddComponent<TwoStateBox>();
        doorScript.firstSprite = "closed";
        doorScript.secondSprite = "open";
        // The button and the door share the Doors parent that carries the TargetsController; the
        // area reaches the button only through area.target.
        GameObject button = Scenes.Object("Button", doors.transform);
        button.AddComponent<AudioSource>();
        button.AddComponent<tk2dSprite>();
        TrigerButton trigerButton = button.AddComponent<TrigerButton>();
        trigerButton.secondSprite = "pressed";
        EmptyTrigger area = Area("Switch", 6);
        area.target = button;
        // The box starts at x 3, away from the switch area at 6, so the first two Runs leave the
        // door closed.
        Box box = Actor<Box>("Box", 3, 1);
        Run(2);

        // Inside the area, the button takes its secondSprite and plays its sound, and the door
        // takes its secondSprite with its collider off.
        box.transform.position = new Vector3(6, 1, 0);
        Run(2);
        Assert.False(area.IsEmpty);
        Assert.True(trigerButton.IsActive);
        Assert.Equal("pressed", button.GetComponent<tk2dSprite>().spriteName);
        Assert.True(button.GetComponent<AudioSource>().isPlaying);
        Assert.False(door.collider.enabled);
        Assert.Equal("open", door.GetComponent<tk2dSprite>().spriteName);

        // Moving back to 3 restores firstSprite and the collider, so the door follows the area's
        // state rather than latching open.
        box.transform.position = new Vector3(3, 1, 0);
        Run(2);
        Assert.True(area.IsEmpty);
        Assert.True(door.collider.enabled);
        Assert.Equal("closed", door.GetComponent<tk2dSprite>().spriteName);

        // A "Platform" counts only with checkPlatform; a destroyed object is swept out.
        GameObject platform = Scenes.Block("Platform", 6, 1);
        platform.AddComponent<Rigidbody>();
        Run(2);
        Assert.True(area.IsEmpty);
        Object.Destroy(platform);
        // The box returns to 6 and stays two Runs, so the area holds it when it is destroyed.
        box.transform.position = new Vector3(6, 1, 0);
        Run(2);
        Object.Destroy(box.gameObject);
        Run(1);
        Assert.True(area.IsEmpty);
        Assert.True(door.collider.enabled);
    }

    [Fact]
    public void LiftCarriesABoxUpOnlyWhileItsAreaIsEmpty()
    {
        Level();
        GameObject lift = Scenes.Object("Lift");
        // The lock block at 8,5 sits above the platform at 8,1; it is expected inactive while a
        // box rides and active again after.
        GameObject lockObject = Scenes.Block("Lock", 8, 5);
        lockObject.transform.parent = lift.transform;
        // The area at 12 is linked to the elevator only by sharing the Lift parent with the
        // platform.
        Area("Area", 12).transform.parent = lift.transform;
        GameObject platform = Trigger("Elevator", 8, 1);
        platform.transform.parent = lift.transform;
        platform.AddComponent<AudioSource>();
        Elevator elevator = platform.AddComponent<Elevator>();
        elevator.lockObject = lockObject;
        elevator.speedTrasfer = 20;
        // The waiting box occupies the area at 12, so the box at 7.8 on the platform is not taken:
        // transfer stays null and y stays 1.
        Box waiting = Actor<Box>("Box", 12, 1);
        Box box = Actor<Box>("Box", 7.8f, 1);
        Run(10);
        Assert.Null(elevator.transfer);
        Assert.Equal(1, box.transform.position.y, 3);

        // Emptying the area lets the lift take the box within two Runs, setting its x to the
        // platform's 8 exactly and deactivating the lock.
        Object.Destroy(waiting.gameObject);
        Run(2);
        Assert.Same(box.gameObject, elevator.transfer);
        Assert.Equal(8, box.transform.position.x);
        Assert.False(lockObject.activeSelf);
        float top = 0;
        // Steps one Run at a time, at most 60, until transfer clears, keeping the box's last
        // height.
        for (int i = 0; i < 60 && elevator.transfer != null; i++)
        {
            Run(1);
            top = box.transform.position.y;
        }
        Assert.Null(elevator.transfer);
        // The top must lie between 1 + 0.5 + 0.8 = 2.3 and 2.8, at least 1.3 above the start.
        Assert.InRange(top, 1 + 0.5f + 0.8f, 2.8f);
        Assert.True(lockObject.activeSelf);
    }

    [Fact]
    public void TeleporterMovesTheBoxNotTheHeroWhileTheExitIsEmpty()
    {
        Player hero = Level();
        // Updated before its areas, the teleporter meets a destroyed object before the entry sweeps it.
        GameObject teleport = Scenes.Object("Teleport");
        // Entry is three wide at x 8 and Exit one wide at 12.
        EmptyTrigger entry = Area("Entry", 8, 3);
        EmptyTrigger exit = Area("Exit", 12);
        teleport.AddComponent<AudioSource>();
        TeleportIn teleportIn = teleport.AddComponent<TeleportIn>();
        teleportIn.teleportIn = entry;
        teleportIn.teleportOut = exit;
        // The hero waits near the entry two Runs before the box appears; after the teleport the
        // hero is still at x 7, so only the box moves.
        hero.transform.position = new Vector3(7, 1.5f, 0);
        Run(2);
        Box box = Actor<Box>("Box", 9, 1);
        Run(3);
        // The box lands at the exit's x of 12, keeping the height of 1 it shares with the exit.
        Assert.Equal(new Vector3(12, 1, 0), box.transform.position);
        Assert.Equal(7, hero.transform.position.x);

        // The first box still fills the exit, so this second box stays at 9 through ten Runs.
        Box next = Actor<Box>("Box", 9, 1);
        Run(10);
        Assert.Equal(9, next.transform.position.x);

        // Blown up while it waits, the box is not moved when the exit frees.
        Object.Destroy(next.gameObject);
        // Moving the first box to 14 frees the exit, and stopping the audio beforehand lets the
        // check show that no teleport sound starts for the destroyed box.
        box.transform.position = new Vector3(14, 1, 0);
        teleportIn.audio.Stop();
        // A frame at 30 a second holds a physics step, which frees the exit.
        Engine.Frame(1 / 30f);
        Assert.False(teleportIn.audio.isPlaying);
    }

    [Fact]
    public void MovingPlatformGoesBackAndForthCarryingTheBoxAndTheHero()
    {
        Player hero = Level();
        GameObject platform = Scenes.Block("Platform", 6, 3, 3);
        platform.AddComponent<Rigidbody>();
        platform.AddComponent<Platform>();
        GameObject path = Scenes.Object("Path");
        PathCreation points = path.AddComponent<PathCreation>();
        // The path runs from x 6 to 10 at y 3, starting where the platform stands.
        points.points = new GameObject[] { Scenes.Object("From", path.transform), Scenes.Object("To", path.transform) };
        points.points[0].transform.position = new Vector3(6, 3, 0);
        points.points[1].transform.position = new Vector3(10, 3, 0);
        MovingPlatform moving = platform.AddComponent<MovingPlatform>();
        moving.path = points;
        moving.speed = 2;
        // The hero at x 5 and the box at x 7 start one unit left and right of the platform at 6;
        // the later checks expect the same offsets, so both ride without sliding.
        hero.transform.position = new Vector3(5, 5, 0);
        Box box = Actor<Box>("Box", 7, 4.5f);

        // far keeps the largest platform x over 150 Runs, expected to reach the path end at 10.
        float far = 0;
        for (int i = 0; i < 150; i++)
        {
            Run(1);
            if (platform.transform.position.x > far)
            {
                far = platform.transform.position.x;
            }
        }
        Assert.Equal(10, far, 2);
        Assert.Equal(1, box.transform.position.x - platform.transform.position.x, 1);
        // The box dropped at 4.5 settles at 4, and the hero dropped at 5 settles at 4.5.
        Assert.Equal(4, box.transform.position.y, 3);
        Assert.Equal(-1, hero.transform.position.x - platform.transform.position.x, 1);
        Assert.Equal(4.5f, hero.transform.position.y, 1);
        // Two seconds out, two back.
        Run(90);
        // Back at 6, the box is at 7, still one unit ahead.
        Assert.Equal(6, platform.transform.position.x, 1);
        Assert.Equal(7, box.transform.position.x, 1);
    }

    [Fact]
    public void SawRunsFromTheNearHeroUntilBlockedOrAtTheLineEnd()
    {
        Player hero = Level();
        GameObject line = Scenes.Object("Line");
        line.transform.position = new Vector3(10, 5, 0);
        // The line at x 10 is scaled to 6 along x; the saw's last stop, 12.5, lies within that
        // span.
        line.transform.localScale = new Vector3(6, 0.1f, 1);
        Saw saw = Scenes.Block("Saw", 10, 5).AddComponent<Saw>();
        saw.line = line;
        // The wall at 11.5 lies in the saw's way to the right.
        GameObject wall = Scenes.Block("Wall", 11.5f, 5);
        // Before the hero comes near, the saw stays exactly at 10.
        Run(10);
        Assert.Equal(10, saw.transform.position.x);

        // With the hero at 9, on its left, the saw moves right and the wall stops it between 10.3
        // and 10.6.
        hero.transform.position = new Vector3(9, 1.5f, 0);
        Run(30);
        Assert.InRange(saw.transform.position.x, 10.3f, 10.6f);
        Object.Destroy(wall);
        // Without the wall and with the hero at 10, sixty Runs bring it to 12–12.1.
        hero.transform.position = new Vector3(10, 1.5f, 0);
        Run(60);
        Assert.InRange(saw.transform.position.x, 12, 12.1f);
        // With the hero at 11 it goes on to 12.5 and stops there exactly.
        hero.transform.position = new Vector3(11, 1.5f, 0);
        Run(60);
        Assert.Equal(12.5f, saw.transform.position.x);
    }
}
