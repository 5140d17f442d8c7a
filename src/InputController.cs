/*
 * Merges on-screen touch buttons and keyboard input into Horizontal and IsJump each frame. It also
 * handles jump presses on the level-complete and end screens.
 */
using UnityEngine;

public class InputController : Singleton<InputController>
{
    public TouchState leftButton;
    public TouchState rightButton;
    public TouchState jumpButton;

    public float sence = 3;

    private float horizontal = 0;

    public float Horizontal
    {
        get
        {            
            return horizontal;
        }
        set
        {
            // Clamps the value to [-1, 1] and zeroes anything smaller than 0.01 in size, so the
            // easing settles at rest.
            if (value > 1)
            {
                value = 1;
            }
            if (value < -1)
            {
                value = -1;
            }
            if (Mathf.Abs(value) < 0.01f)
            {
                value = 0;
            }
            horizontal = value;
        }
    }

    private bool isJump = false;

    public bool IsJump
    {
        get
        {
            return isJump;
        }
        set
        {
            isJump = value;
        }
    }
    private float needHorizontal = 0;

    /// <summary>
    /// This field is static so it survives the scene load. It marks a jump that is still held from
    /// the press that loaded the next level.
    /// </summary>
    private static bool hasSpace = false;

	// Use this for initialization
	void Start () {
        if (leftButton == null)
        {
            leftButton = GameObject.Find("ButtonLeft").GetComponent<TouchState>();
        }
        if (rightButton == null)
        {
            rightButton = GameObject.Find("ButtonRight").GetComponent<TouchState>();
        }
        if (jumpButton == null)
        {
            jumpButton = GameObject.Find("ButtonJump").GetComponent<TouchState>();
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Past the last level, a fresh press returns to the menu. hasSpace blocks the press that
        // loaded this screen until that press is released.
        if (Manager.numLevel > Manager.levelsCount)
        {
            if ((Manager.InputInterface == Manager.InputInterfaces.Touch && Input.GetMouseButton(0)) ||
                (Manager.InputInterface == Manager.InputInterfaces.Keyboard && Input.GetButton("Jump")))
            {
                if (!hasSpace)
                {
                    Manager.Instance.GameState = Manager.GameStates.MAIN_MENU;
                }
            }
            else
            {
                hasSpace = false;
            }
        }

        if (Input.GetButtonDown("Jump") && Manager.Instance.GameState == Manager.GameStates.LEVEL_COMPLETE)
        {
            Manager.Instance.LoadLevel(Manager.numLevel + 1);
            hasSpace = true;
        }        

        // Left wins when both buttons are held.
        if (leftButton.isPressed)
        {
            needHorizontal = -1;
        }
        else if (rightButton.isPressed)
        {
            needHorizontal = 1;
        }
        else
        {
            needHorizontal = 0;
        }

        isJump = jumpButton.isPressed;

        // Eases toward the touch target: at 60 fps with sence 3, t is 0.05, so moving from 0
        // toward 1 gives 0.05 after the first frame.
        Horizontal = Mathf.Lerp(Horizontal, needHorizontal, Time.deltaTime * sence);

        // A non-zero keyboard axis overrides the eased touch value.
        if (Input.GetAxis("Horizontal") != 0)
        {
            Horizontal = Input.GetAxis("Horizontal");
        }

        // A held Jump button sets IsJump even when the touch button is not pressed.
        if (Input.GetButton("Jump"))
        {
            IsJump = true;
        }
    }
}
