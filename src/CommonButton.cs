/*
 * Runs one inspector-chosen action when its tk2d UI item is clicked. The actions toggle the stored
 * music or sound setting and relabel the child text, reload or advance the level, change the
 * Manager game state, or page the level-select Slider. Music and sound buttons also label
 * themselves at start, so the text matches the stored setting before any click.
 */
using UnityEngine;

public class CommonButton : MonoBehaviour
{

    public enum ButtonActions { NONE, RESTART_LEVEL, MUSIC, SOUND, GO_TO_MENU, CONTINUE_GAME, PAUSE, NEXT_LEVEL, NEXT_PAGE, PREV_PAGE };
    public ButtonActions action = ButtonActions.NONE;

    tk2dUIItem item;

    // Use this for initialization
    void Start()
    {
        item = GetComponent<tk2dUIItem>();

        item.OnClick += Click;

        if (action == ButtonActions.MUSIC)
        {
            tk2dTextMesh text = GetComponentInChildren<tk2dTextMesh>();
            if (text != null)
            {
                text.text = "Music " + (Manager.IsMusic ? "On" : "Off");
                text.Commit();
            }
        }
        if (action == ButtonActions.SOUND)
        {
            tk2dTextMesh text = GetComponentInChildren<tk2dTextMesh>();
            if (text != null)
            {
                text.text = "Sound " + (Manager.IsSound ? "On" : "Off");
                text.Commit();
            }
        }
    }

    void Click()
    {
        if (action == ButtonActions.MUSIC)
        {
            Manager.IsMusic = !Manager.IsMusic;

            tk2dTextMesh text = GetComponentInChildren<tk2dTextMesh>();
            if (text != null)
            {
                text.text = "Music " + (Manager.IsMusic ? "On" : "Off");
                text.Commit();
            }
        }

        if (action == ButtonActions.SOUND)
        {
            Manager.IsSound = !Manager.IsSound;

            tk2dTextMesh text = GetComponentInChildren<tk2dTextMesh>();
            if (text != null)
            {
                text.text = "Sound " + (Manager.IsSound ? "On" : "Off");
                text.Commit();
            }
        }

        if (action == ButtonActions.RESTART_LEVEL)
        {
            // This reloads the current level, since Manager.numLevel holds the level being played.
            Manager.Instance.LoadLevel(Manager.numLevel);
        }

        if (action == ButtonActions.GO_TO_MENU)
        {
            // Manager's setter loads scene 0 for this state.
            Manager.Instance.GameState = Manager.GameStates.MAIN_MENU;
        }
        if (action == ButtonActions.PAUSE)
        {
            // GameGUIController listens for this state change; it stops time and slides the pause
            // menu in.
            Manager.Instance.GameState = Manager.GameStates.PAUSE;
        }
        if (action == ButtonActions.CONTINUE_GAME)
        {
            Manager.Instance.GameState = Manager.GameStates.GAME;
        }

        if (action == ButtonActions.NEXT_LEVEL)
        {
            // LoadLevel also raises the stored MaxOpenLevel, which unlocks the next level in level
            // select.
            Manager.Instance.LoadLevel(Manager.numLevel + 1);
        }

        if (action == ButtonActions.NEXT_PAGE)
        {
            // The object is looked up by name on every click, so an object named
            // LevelSetController must exist in the scene.
            Slider slider = GameObject.Find("LevelSetController").GetComponent<Slider>();
            if (slider != null)
            {
                slider.CurPage++;
            }
        }
        if (action == ButtonActions.PREV_PAGE)
        {
            Slider slider = GameObject.Find("LevelSetController").GetComponent<Slider>();
            if (slider != null)
            {
                slider.CurPage--;
            }
        }
    }
}
