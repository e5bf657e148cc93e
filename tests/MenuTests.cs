/*
 * Works the menu scene through taps and keys only and checks what it writes to PlayerPrefs, what
 * it draws and how it rebuilds the soldier preview. Only the test that first sets a score of 2000
 * gets a level loaded from the menu; in the others the scene stays levels.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstRunSeedsTheSavedChoices()
    {
        // One frame on a first run writes the defaults: 4 opponents, playing as Swat, againRun 1
        // and a score of 0.
        Do("wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt("opponents"));
        Assert.Equal(1, PlayerPrefs.GetInt("bPlayAsSwat"));
        Assert.Equal(1, PlayerPrefs.GetInt("againRun"));
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
        Assert.Contains("label \"0 points\"", Do("screen"));
    }

    [Fact]
    public void MatchPanelCyclesSideAndOpponentsAndRetexturesThePreview()
    {
        // Three taps at (200,180), 30 frames apart, leave matchIndex 3, bPlayAsSwat 0 and 4
        // opponents; a fourth tap after the weapon panel raises opponents to 5.
        Do("wait 30", "tap 200 180", "wait 30", "tap 200 180", "wait 30", "tap 200 180");
        Assert.Equal(3, PlayerPrefs.GetInt("matchIndex"));
        Assert.Equal(0, PlayerPrefs.GetInt("bPlayAsSwat"));
        Assert.Equal(4, PlayerPrefs.GetInt("opponents"));
        Assert.Equal("Soldier_D_1024_alt", GameObject.Find("MySoldier").transform.FindChild("swat_Military_Male_Lod_1").renderer.material.mainTexture.name);
        // The weapon panel rebuilds the preview, which keeps the chosen skin.
        Do("wait 30", "tap 200 400", "wait 2");
        Assert.Equal("Soldier_D_1024_alt", GameObject.Find("MySoldier").transform.FindChild("swat_Military_Male_Lod_1").renderer.material.mainTexture.name);
        Do("wait 30", "tap 200 180");
        Assert.Equal(5, PlayerPrefs.GetInt("opponents"));
    }

    [Fact]
    public void TapsWithinAThirdOfASecondCountOnce()
    {
        // The second tap, only 5 frames after the first, is not counted, so levelIndex ends at 1.
        Do("wait 30", "tap 200 650", "wait 5", "tap 200 650");
        Assert.Equal(1, PlayerPrefs.GetInt("levelIndex"));
        // Taps 30 frames apart both count, setting copterIndex and dogIndex to 1.
        Do("wait 30", "tap 1100 750", "wait 30", "tap 800 750");
        Assert.Equal(1, PlayerPrefs.GetInt("copterIndex"));
        Assert.Equal(1, PlayerPrefs.GetInt("dogIndex"));
    }

    [Fact]
    public void WeaponPanelRebuildsThePreviewWithOnlyThatGun()
    {
        // After the tap, the rebuilt preview keeps a renderer only on MG4, has no controller, and
        // a label shows 2000 points.
        Do("wait 30", "tap 200 400", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("weaponIndex"));
        Transform weapon = Weapon("MySoldier");
        Assert.NotNull(weapon.FindChild("MG4").FindChild("MG4").GetComponent<MeshRenderer>());
        Assert.Null(weapon.FindChild("M16").FindChild("Clip").GetComponent<MeshRenderer>());
        Assert.Null(weapon.FindChild("Uzi").FindChild("Uzi").GetComponent<MeshRenderer>());
        Assert.Null(GameObject.Find("MySoldier").GetComponent<controller>());
        Assert.Contains("label \"2000 points\"", Do("screen"));
    }

    [Fact]
    public void PlayIsRefusedWhileAChoiceIsLocked()
    {
        // With weaponIndex 1 chosen on a score of 0, the Play tap only plays a sound and the scene
        // stays levels.
        Do("wait 30", "tap 200 400", "wait 30", "tap 1000 60", "wait 2");
        Assert.True(Of<AudioSource>("Main Camera").isPlaying);
        Assert.Equal("levels", Engine.LoadedLevel);
    }

    [Fact]
    public void PlayShowsLoadingAndLoadsTheChosenLevel()
    {
        Do("wait 1");
        // A score of 2000 saved before the menu reloads lets the weapon and level choices through,
        // so Play shows the loading texture and loads station.
        PlayerPrefs.SetInt("score", 2000);
        Engine.LoadLevel("levels");
        Do("wait 30", "tap 200 400", "wait 30", "tap 200 650", "wait 30");
        string screen = Do("tap 1000 60", "screen");
        Assert.Contains("texture menu/loading", screen);
        Assert.Equal("station", Engine.LoadedLevel);
    }

    [Fact]
    public void EscapeQuits()
    {
        Do("key Escape");
        Assert.True(Engine.QuitRequested);
    }
}
