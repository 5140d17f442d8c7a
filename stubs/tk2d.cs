// Stand-in of the 2D Toolkit (tk2d) classes that src/ uses: a sprite, text and animator that keep
// what they are given (nothing is drawn), and UI input that the host presses, releases and clicks
// as tk2d's UI manager would on a touch. See ../shared/STANDIN.md.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public bool FlipX;
    public string spriteName;
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public void Commit() { }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clipName;
    public void Play(string name) { clipName = name; }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnRelease;
    public event Action OnClick;
    public event Action<tk2dUIItem> OnClickUIItem;

    // The host's part: a touch goes down on the item, comes up, and makes a click.
    public void Press()
    {
        if (OnDown != null) OnDown();
    }

    public void Release()
    {
        if (OnRelease != null) OnRelease();
    }

    public void Click()
    {
        if (OnClick != null) OnClick();
        if (OnClickUIItem != null) OnClickUIItem(this);
    }
}

public class tk2dUIToggleButton : MonoBehaviour
{
    bool isOn;
    public event Action<tk2dUIToggleButton> OnToggle;

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn != value)
            {
                isOn = value;
                if (OnToggle != null) OnToggle(this);
            }
        }
    }
}

public class tk2dUIToggleControl : tk2dUIToggleButton
{
}

// Plays UI sounds through an AudioSource of its own, made on first use.
public class tk2dUIAudioManager : MonoBehaviour
{
    static tk2dUIAudioManager instance;

    public static tk2dUIAudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("tk2dUIAudioManager");
                go.AddComponent<AudioSource>();
                instance = go.AddComponent<tk2dUIAudioManager>();
            }
            return instance;
        }
    }

    public void Play(AudioClip clip)
    {
        audio.clip = clip;
        audio.Play();
    }
}
