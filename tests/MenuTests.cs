/*
 * Loads scene 0 and drives its controls through Click, Find and the toggles' IsOn, checking
 * labels, PlayerPrefs, Manager flags and the music AudioSource. The first test ends in a level
 * scene to check that the menu's MusicManager object survives the switch without a duplicate.
 */
using UnityEngine;
using Xunit;

// Settings and level select, on the main menu scene.
public class MenuTests : Frames
{
    [Fact]
    public void MusicAndSoundSettingsAreSavedAndDriveTheMusic()
    {
        // Sound is saved as 0 before the scene loads, so the Sound toggle starts off, while Music,
        // not set here, starts on.
        PlayerPrefs.SetInt("Sound", 0);
        Load(0);
        tk2dTextMesh musicLabel = Find<tk2dTextMesh>("MusicLabel");
        AudioSource music = Find<AudioSource>("MusicManager");
        Assert.Equal("Music On", musicLabel.text);
        Assert.True(music.isPlaying);
        Assert.False(Find<tk2dUIToggleControl>("Sound").IsOn);

        // Each Click on Music flips the label, stores the flag under Music and starts or stops the
        // same AudioSource.
        Click("Music");
        Assert.Equal("Music Off", musicLabel.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        Assert.False(music.isPlaying);
        Click("Music");
        Assert.Equal("Music On", musicLabel.text);
        Assert.True(music.isPlaying);

        // Setting IsOn directly, with no Click, is enough for Manager.IsSound to follow.
        Find<tk2dUIToggleControl>("Sound").IsOn = true;
        Assert.True(Manager.IsSound);

        // The MusicManager kept from the menu stays the only one in the level.
        Manager.Instance.LoadLevel(1);
        Run(3);
        // Exactly one tagged MusicManager must remain, and it must be the menu's object.
        GameObject[] managers = GameObject.FindGameObjectsWithTag("MusicManager");
        Assert.Single(managers);
        Assert.Same(music.gameObject, managers[0]);
    }

    [Fact]
    public void SoundButtonLabelAndExitCheckBox()
    {
        Load(0);
        // The button built with the SOUND action shows Sound On after one Run; a Click turns both
        // its label and Manager.IsSound off.
        Scenes.Button("SoundButton", null, CommonButton.ButtonActions.SOUND);
        GameObject exit = Scenes.Object("Exit");
        exit.AddComponent<tk2dUIToggleControl>();
        exit.AddComponent<CommonCheckBox>().action = CommonCheckBox.CheckBoxActions.EXIT;
        Run(1);
        Assert.Equal("Sound On", Find<tk2dTextMesh>("SoundButtonLabel").text);
        Click("SoundButton");
        Assert.Equal("Sound Off", Find<tk2dTextMesh>("SoundButtonLabel").text);
        Assert.False(Manager.IsSound);

        Assert.False(Application.quit);
        // Turning the EXIT check box on sets Application.quit.
        exit.GetComponent<tk2dUIToggleControl>().IsOn = true;
        Assert.True(Application.quit);
    }

    [Fact]
    public void LevelButtonsShowOpenedLevelsAndLoadOnlyThose()
    {
        // With 12 saved, Level5 shows 05 and Level12 shows 12, both padded to two digits, while
        // Level13 shows a question mark.
        PlayerPrefs.SetInt("MaxOpenLevel", 12);
        Load(0);
        Assert.Equal("05", GameObject.Find("Level5").GetComponentInChildren<tk2dTextMesh>().text);
        Assert.Equal("12", GameObject.Find("Level12").GetComponentInChildren<tk2dTextMesh>().text);
        Assert.Equal("?", GameObject.Find("Level13").GetComponentInChildren<tk2dTextMesh>().text);

        // The locked Level13 leaves scene 0 loaded; Level12 loads scene 12 with no Run in between.
        Click("Level13");
        Assert.Equal(0, Application.loadedLevel);
        Click("Level12");
        Assert.Equal(12, Application.loadedLevel);
    }

    [Fact]
    public void PageButtonsSlideTheLevelSetWithinItsPages()
    {
        Load(0);
        Slider slider = Find<Slider>("LevelSetController");
        // PrevPage on the first page keeps CurPage at 0 and greys the previous arrow.
        Click("PrevPage");
        Assert.Equal(0, slider.CurPage);
        Assert.Equal(Color.gray, slider.prevArrow.color);
        Assert.Equal(Color.white, slider.nextArrow.color);

        // Three clicks from page 0 stop at page 2, so the third changes nothing, and the next
        // arrow turns grey.
        Click("NextPage");
        Click("NextPage");
        Click("NextPage");
        Assert.Equal(2, slider.CurPage);
        Assert.Equal(Color.gray, slider.nextArrow.color);
        Assert.Equal(Color.white, slider.prevArrow.color);
        Run(200);
        Assert.Equal(-9, slider.transform.position.x, 3);
    }
}
