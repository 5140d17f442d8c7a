/*
 * Drives the in-game overlay from Manager state. It finds its panels by name, subscribes to state
 * changes and sets the starting state for the scene. On each change it slides the pause and
 * level-complete panels, freezes or resumes time, and shows touch controls only during touch play.
 */
using UnityEngine;

public class GameGUIController : MonoBehaviour
{
    private Color fadeColor;

    public GameObject levelComplete;
    public GameObject pauseMenu;
    public GameObject inputButtons;
    public GameObject controllButtons;

    public tk2dSprite fade;

    public tk2dTextMesh pauseLabel;

    public AudioClip menuSound;

    // Use this for initialization
    void Start()
    {
        pauseLabel = GameObject.Find("PauseTitle").GetComponent<tk2dTextMesh>();
        if (pauseLabel != null)
        {
            // Single-digit levels are padded, so level 7 reads PAUSE - 07.
            pauseLabel.text = (Manager.numLevel < 10 ? "PAUSE - 0" : "PAUSE - ") + Manager.numLevel;
            pauseLabel.Commit();
        }

        levelComplete = GameObject.Find("NextLevel");
        pauseMenu = GameObject.Find("Pause");
        inputButtons = GameObject.Find("InputButtons");
        controllButtons = GameObject.Find("ControllButtons");

        fade = GameObject.Find("FadeMenu").GetComponent<tk2dSprite>();
        fadeColor = fade.color;
        fadeColor.a = 0.5f;

        // The handler is subscribed before the initial state is set, so Change also runs for that
        // state. Scene index 0 is treated as the menu.
        Manager.Instance.OnGameStateUpdate += Change;
        if (Application.loadedLevel != 0)
        {
            Manager.Instance.GameState = Manager.GameStates.GAME;
        }
        else
        {
            Manager.Instance.GameState = Manager.GameStates.MAIN_MENU;
        }

        // Both panels start at y 25 and slide to 0 when shown.
        pauseMenu.transform.SetXL(0);
        pauseMenu.transform.SetY(25);
        levelComplete.transform.SetXL(0);
        levelComplete.transform.SetY(25);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Escape"))
        {
            // Escape toggles only between PAUSE and GAME; in other states it does nothing.
            if (Manager.Instance.GameState == Manager.GameStates.PAUSE)
            {
                Manager.Instance.GameState = Manager.GameStates.GAME;
            } 
            else if (Manager.Instance.GameState == Manager.GameStates.GAME)
            {
                Manager.Instance.GameState = Manager.GameStates.PAUSE;
            }
        }
    }

    void Change()
    {        
        // Touch controls are hidden on every change and restored at the end only for touch play in
        // GAME.
        inputButtons.transform.SetXL(-100);
        controllButtons.transform.SetXL(-100);
        // Time scale is reset on each change, so only PAUSE leaves time stopped.
        Time.timeScale = 1;
        if (Manager.Instance.GameState == Manager.GameStates.LEVEL_COMPLETE)
        {
            // The tweens ignore timescale, so the panels still move while the game is paused at
            // scale 0.
            iTween.MoveTo(levelComplete, iTween.Hash("y", 0, "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutBack));
        }
        if (Manager.Instance.GameState == Manager.GameStates.PAUSE)
        {           
            Time.timeScale = 0;
            iTween.MoveTo(pauseMenu, iTween.Hash("y", 0, "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutBack));
            tk2dUIAudioManager.Instance.Play(menuSound);
        }
        else
        {
            iTween.MoveTo(pauseMenu, iTween.Hash("y", 25, "ignoretimescale", true));
        }        

        if (Manager.Instance.GameState == Manager.GameStates.GAME && Manager.InputInterface == Manager.InputInterfaces.Touch)
        {            
            inputButtons.transform.SetXL(0);
            controllButtons.transform.SetXL(0);            
        }
    }
}
