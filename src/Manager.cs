/*
 * Holds global game state in statics: the current level, the game state and the input kind, plus
 * PlayerPrefs-backed unlock progress, music and sound flags. Setting GameState loads the menu or
 * plays the completion sound, then notifies listeners through OnGameStateUpdate. LoadLevel shows
 * the loading object, records the level and raises the unlock before loading the scene whose build
 * index equals the level number.
 */
using System;
using UnityEngine;

public class Manager : Singleton<Manager>
{
    public enum GameStates { NONE, MAIN_MENU, GAME, PAUSE, LEVEL_COMPLETE };
    public event Action OnGameStateUpdate;
    private static GameStates gameState = GameStates.MAIN_MENU;

    public static int numLevel = 1;

    public static int levelsCount = 42;

    public enum InputInterfaces { None, Keyboard, Touch };

    private static InputInterfaces input = InputInterfaces.None;

    public static InputInterfaces InputInterface
    {
        get
        {
            // The input kind is detected on first read and cached: mobile platforms get Touch, all
            // others Keyboard.
            if (input == InputInterfaces.None)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer ||
                    Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.WP8Player
                    )
                {
                    input = InputInterfaces.Touch;
                } 
                else
                {
                    input = InputInterfaces.Keyboard;
                }
            }
            return input;
        }
    }

    public static int MaxOpenLevel
    {
        get
        {
            return PlayerPrefs.GetInt("MaxOpenLevel", 1);
        }
        set
        {
            // The value only increases: with 5 stored, LoadLevel(3) leaves it at 5.
            if (value > MaxOpenLevel)
            {
                PlayerPrefs.SetInt("MaxOpenLevel", value);
            }            
        }
    }

    public static bool IsMusic
    {
        get
        {
            // A missing key reads as 1, so music and sound default to on.
            return PlayerPrefs.GetInt("Music", 1) > 0;
        }
        set
        {
            PlayerPrefs.SetInt("Music", (value ? 1 : 0));

            MusicManager.Instance.SetState(value);
        }
    }

    public static bool IsSound
    {
        get
        {
            return PlayerPrefs.GetInt("Sound", 1) > 0;
        }
        set
        {
            PlayerPrefs.SetInt("Sound", (value ? 1 : 0));
        }
    }

    public GameStates GameState
    {
        get
        {
            return gameState;
        }
        set
        {
            gameState = value;
            // MAIN_MENU loads scene 0, which also sets numLevel to 0.
            if (value == GameStates.MAIN_MENU)
            {
                LoadLevel(0);
            }

            if (value == GameStates.LEVEL_COMPLETE && IsSound)
            {
                audio.Play();
            }

            // Listeners run after the side effects above.
            if (OnGameStateUpdate != null)
            {
                OnGameStateUpdate();   
            }
        }
    }

    GameObject loading;

	// Use this for initialization
	void Start () {
        loading = GameObject.Find("Loading");
        // The loading object is deactivated at start; LoadLevel activates it while the next scene
        // loads.
        loading.transform.SetXL(0);
        loading.SetActive(false);
        MusicManager.Instance.SetState(IsMusic);
	}

    public void LoadLevel(int num)
    {
        loading.SetActive(true);
        numLevel = num;
        MaxOpenLevel = numLevel;
        Application.LoadLevel(numLevel);
    }
}
