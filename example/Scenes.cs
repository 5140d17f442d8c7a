// The host's part of the scenes: Unity would load them from scene files, which this project does
// not have, so each scene is built here in code with the inspector values the scripts need.
using UnityEngine;

public static class Scenes
{
    // Registered with the engine: scene 0 is the main menu, every other scene a level.
    public static void Build(int level)
    {
        GameObject camera = Core();
        if (level == 0)
        {
            Menu();
        }
        else
        {
            camera.AddComponent<GameCamera>();
            Level();
        }
    }

    // What every scene holds: the main camera, Manager, MusicManager and "Loading".
    public static GameObject Core()
    {
        GameObject camera = Object("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -100);
        camera.AddComponent<Camera>();
        GameObject manager = Object("Manager");
        manager.AddComponent<AudioSource>();
        manager.AddComponent<Manager>();
        GameObject music = Object("MusicManager");
        music.tag = "MusicManager";
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>();
        Object("Loading");
        return camera;
    }

    public static GameObject Object(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    // A solid block with a unit BoxCollider scaled to its size.
    public static GameObject Block(string name, float x, float y, float width = 1, float height = 1)
    {
        GameObject go = Object(name);
        go.transform.position = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(width, height, 1);
        go.AddComponent<BoxCollider>();
        return go;
    }

    // A tk2d UI button with a CommonButton action and a label.
    public static GameObject Button(string name, Transform parent, CommonButton.ButtonActions action)
    {
        GameObject go = Object(name, parent);
        go.AddComponent<tk2dUIItem>();
        go.AddComponent<CommonButton>().action = action;
        Object(name + "Label", go.transform).AddComponent<tk2dTextMesh>();
        return go;
    }

    static void Menu()
    {
        GameObject levels = Object("LevelSetController");
        Slider slider = levels.AddComponent<Slider>();
        slider.prevArrow = Object("PrevArrow").AddComponent<tk2dTextMesh>();
        slider.nextArrow = Object("NextArrow").AddComponent<tk2dTextMesh>();
        for (int n = 1; n <= Manager.levelsCount; n++)
        {
            GameObject button = Object("Level" + n, levels.transform);
            button.AddComponent<tk2dUIItem>();
            button.AddComponent<LevelButton>().numLevel = n;
            Object("Label", button.transform).AddComponent<tk2dTextMesh>();
        }
        Button("NextPage", null, CommonButton.ButtonActions.NEXT_PAGE);
        Button("PrevPage", null, CommonButton.ButtonActions.PREV_PAGE);
        Button("Music", null, CommonButton.ButtonActions.MUSIC);
        GameObject sound = Object("Sound");
        sound.AddComponent<tk2dUIToggleControl>();
        sound.AddComponent<CommonCheckBox>().action = CommonCheckBox.CheckBoxActions.SOUND;
    }

    static void Level()
    {
        // The GUI sits under its own camera, far from the level.
        GameObject gui = Object("GUICamera");
        gui.transform.position = new Vector3(1000, 0, -10);
        Camera guiCamera = gui.AddComponent<Camera>();
        Object("PauseTitle", gui.transform).AddComponent<tk2dTextMesh>();
        GameObject pause = Object("Pause", gui.transform);
        Button("ContinueGame", pause.transform, CommonButton.ButtonActions.CONTINUE_GAME);
        Button("RestartLevel", pause.transform, CommonButton.ButtonActions.RESTART_LEVEL);
        Button("GoToMenu", pause.transform, CommonButton.ButtonActions.GO_TO_MENU);
        Button("NextLevelButton", Object("NextLevel", gui.transform).transform, CommonButton.ButtonActions.NEXT_LEVEL);
        Button("PauseButton", Object("ControllButtons", gui.transform).transform, CommonButton.ButtonActions.PAUSE);
        GameObject input = Object("InputButtons", gui.transform);
        // Screen points of the touch buttons at 1024x768: left (128, 154), right (256, 154),
        // jump (896, 154).
        string[] names = { "ButtonLeft", "ButtonRight", "ButtonJump" };
        float[] xs = { -5, -3.33333f, 5 };
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Object(names[i], input.transform);
            button.transform.localPosition = new Vector3(xs[i], -3, 10);
            button.AddComponent<BoxCollider>().isTrigger = true;
            button.AddComponent<TouchState>().GUICamera = guiCamera;
        }
        Object("FadeMenu", gui.transform).AddComponent<tk2dSprite>();
        Object("GUI").AddComponent<GameGUIController>().menuSound = new AudioClip();
        Object("InputController").AddComponent<InputController>();

        // The camera's borders.
        Object("Left").transform.position = new Vector3(-10, 0, 0);
        Object("Right").transform.position = new Vector3(15, 0, 0);
        Object("Bottom").transform.position = new Vector3(0, -1, 0);
        // The floor's top is at y 0.5, so unit boxes rest on whole Y.
        Block("Floor", 2.75f, 0, 25.5f, 1);
        Hero(0, 2);
        Block("Razer", 4, 1).tag = "Razer";
    }

    // The hero, 1 wide and 2 tall, with his sprite child and a death-particles prefab.
    public static Player Hero(float x, float y)
    {
        GameObject go = Object("Player");
        go.tag = "Player";
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<CharacterController>();
        Player player = go.AddComponent<Player>();
        player.width = 1;
        player.height = 2;
        player.gravity = 20;
        player.jumpPower = 8;
        player.maxJumpTime = 0.3f;
        player.walkAudio = new AudioClip();
        player.groundAudio = new AudioClip();
        player.frictionAudio = new AudioClip();
        GameObject sprite = Object("Sprite", go.transform);
        sprite.AddComponent<tk2dSprite>();
        sprite.AddComponent<tk2dSpriteAnimator>();
        // Prefabs are kept inactive; Instantiate makes active copies.
        player.deathParticles = Object("DeathParticles");
        player.deathParticles.SetActive(false);
        return player;
    }
}
