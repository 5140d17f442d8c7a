/*
 * A level-select button. It shows its level number as two digits if the level is unlocked, or ? if
 * not, and a click loads the level only when it is unlocked.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
    private tk2dUIItem item;
    private tk2dTextMesh text;

    public int numLevel = 1;

    private bool isEnabled = false;

	// Use this for initialization
	void Start () {
        item = GetComponent<tk2dUIItem>();
        text = GetComponentInChildren<tk2dTextMesh>();

        item.OnClickUIItem += Clicked;

        // Levels up to the stored MaxOpenLevel count as unlocked, so level 7 shows 07.
        if (numLevel <= Manager.MaxOpenLevel)
        {
            text.text = numLevel < 10 ? "0" + numLevel.ToString() : numLevel.ToString();
            isEnabled = true;
        }
        else
        {
            text.text = "?";
        }
        text.Commit();
	}

    void Clicked(tk2dUIItem clickedUIItem)
    {
        if (isEnabled)
        {
            Manager.Instance.LoadLevel(numLevel);
        }
    }
}
