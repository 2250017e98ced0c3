/*
 * Drives the main menu end to end by passing click and wait commands to Run and reading the UI
 * back through Text and Shown by object path. The coin arithmetic in these tests assumes a fresh
 * start with three coins. Calling Program.Start a second time within a test relaunches the menu,
 * which checks that PlayerPrefs-backed state survives: the daily reward, the language and the
 * music setting. Balances are forced by writing the static GameController.coins, and browser and
 * leaderboard calls are checked through lines captured in output.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchHasThreeCoinsAndTheFirstLevelOfEachModeOpen()
    {
        Assert.Equal("3", Text("Canvas/Coins"));
        Run("click Play", "click Select/Sequence1");
        Assert.False(Shown("Sequence1/1/Lock"));
        Assert.True(Shown("Sequence1/2/Lock"));
        Run("click Select/Influence1");
        Assert.False(Shown("Influence1/1/Lock"));
        Assert.True(Shown("Influence1/15/Lock"));
    }

    [Fact]
    public void DailyRewardIsCollectedOnceADayAndStartsAgainAfterAMissedDay()
    {
        Assert.True(Shown("Daily/Badge"));
        Assert.Equal("¢5", Text("DailyPanel/Amount"));
        Run("click DailyPanel/Collect");
        // Three starting coins plus the five collected give 8, and the stored next reward doubles
        // to 10.
        Assert.Equal("8", Text("Canvas/Coins"));
        Assert.False(Shown("DailyPanel") || Shown("Daily/Badge"));
        Assert.Equal("24:00:00", Text("Daily/Timer"));
        Assert.Equal(10, PlayerPrefs.GetInt("DailyRewardAmount"));
        // A relaunch under a German culture must still read back the saved collection time, so the
        // panel stays hidden within the same day.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Program.Start();
        // The invariant culture is restored so that later formatting, including the backdated time
        // below, does not depend on the German settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.False(Shown("DailyPanel"));
        // A last collection two days ago counts as a missed day, so the reward starts again at ¢5
        // instead of 10.
        PlayerPrefs.SetString("DailyRewardTime", DateTime.Now.AddDays(-2).ToString(CultureInfo.InvariantCulture));
        Program.Start();
        Assert.Equal("¢5", Text("DailyPanel/Amount"));
    }

    [Fact]
    public void UnlockingALevelTakesOneCoin()
    {
        Run("click Play", "click Select/Sequence1", "click Sequence1/2");
        Assert.Equal("Open level 2 of WORLD 1 for", Text("Ask/Dialog/Question"));
        Assert.Equal("¢1", Text("Ask/Dialog/Price"));
        Run("click Ask/Dialog/Y");
        // Buying one level takes the balance from 3 to 2.
        Assert.Equal("2", Text("Canvas/Coins"));
        Assert.False(Shown("Sequence1/2/Lock"));
        // With the static balance zeroed, the next purchase fails and level 3 stays locked.
        GameController.coins = 0;
        Run("click Sequence1/3", "click Ask/Dialog/Y");
        Assert.Equal("Not enough coins!", Text("NoCoins/Dialog/Message"));
        Assert.True(Shown("Sequence1/3/Lock"));
    }

    [Fact]
    public void UnlockingAWorldTakesTenCoins()
    {
        Run("click Play", "click Select/Influence2", "click Influence2/UnlockAll");
        Assert.Equal("¢10", Text("Ask/Dialog/Price"));
        Run("click Ask/Dialog/Y");
        Assert.True(Shown("NoCoins"));
        // While the no-coins dialog is open, the level list's scroll view is disabled.
        Assert.False(MainUIContoller.Instance.scrollRect.enabled);
        Run("click NoCoins/Dialog/Close");
        // Exactly ten coins buys the whole world, leaving 0, and all 15 levels lose their lock.
        GameController.coins = 10;
        Run("click Influence2/UnlockAll", "click Ask/Dialog/Y");
        Assert.Equal("0", Text("Canvas/Coins"));
        for (int level = 1; level <= 15; level++)
            Assert.False(Shown("Influence2/" + level + "/Lock"));
    }

    [Fact]
    public void LanguageChangesTheMenuAndIsRemembered()
    {
        Run("click Languages/Spanish");
        Assert.Equal("Toca para jugar", Text("Play/Text"));
        Assert.Equal("Otros juegos", Text("OtherGames/Text"));
        // The selection outline moves onto the chosen language button.
        Assert.Equal(GameObject.Find("Languages/Spanish").transform.position, GameObject.Find("Languages/Outline").transform.position);
        // After a relaunch the menu is still in Spanish.
        Program.Start();
        Assert.Equal("Toca para jugar", Text("Play/Text"));
        Run("click Languages/English");
        Assert.Equal("Tap to play", Text("Play/Text"));
    }

    [Fact]
    public void AnOpenLevelLoadsItsModesSceneFromTheLoadingPanel()
    {
        Run("click Play", "click Select/Influence1", "click Influence1/1");
        Assert.True(Shown("Loading"));
        // The scene does not change until the loading panel is clicked, and then build index 2
        // loads with World 1 set.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run("click Loading");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("World 1", GameController.worldId);
        Assert.True(Shown("Level(Clone)/TargetPlaces/0"));
    }

    [Fact]
    public void RewardedVideoGivesTenCoins()
    {
        Run("click Canvas/Coins", "click Shop/WatchVideo");
        // The video adds ten coins to the starting three, giving 13.
        Assert.Equal("13", Text("Canvas/Coins"));
        Assert.Equal("Well done!\nYou earned ¢10", Text("Success/YouEarned"));
    }

    [Fact]
    public void LeaderboardSignsInShowsAndTakesTheScore()
    {
        Run("click Leaderboard", "click PostScore", "click Leaderboard");
        Assert.True(Social.localUser.authenticated);
        // The posted score reaches the leaderboard only as a line written to output.
        Assert.Contains("[leaderboard] YOUR_ANDROID_LEADERBOARD_ID: 105", output.ToString());
    }

    [Fact]
    public void LinksOpenTheStudioAndDeveloperPages()
    {
        Run("click Studio", "click Developer");
        // Opened pages are recorded as browser lines in output.
        Assert.Contains("[browser] http://games-studio.example/", output.ToString());
        Assert.Contains("[browser] https://play.google.com/store/apps/dev?id=DEVELOPER_ID", output.ToString());
    }

    [Fact]
    public void OtherGamesListsTheGamesOrShowsWhyNot()
    {
        // The short wait gives the list time to load before its items are read.
        Run("click OtherGames", "wait 0.1");
        GameItem[] items = GameObject.Find("MoreGames/List").transform.GetComponentsInChildren<GameItem>();
        Assert.Equal("STACK THE BLOCKS", items[0].gameName.text);
        // The first item's image loads at 64 pixels wide, and only the second item shows a
        // divider.
        Assert.Equal(64, items[0].img.sprite.texture.width);
        Assert.False(items[0].transform.Find("Divider").gameObject.activeSelf);
        Assert.True(items[1].transform.Find("Divider").gameObject.activeSelf);
        Run("click List/GameItem(Clone)");
        Assert.Contains("[browser] http://games-studio.example/stack-the-blocks", output.ToString());
        Program.Start();
        // After a relaunch the list points at a file that does not exist, so the error dialog
        // names that file.
        GameObject.Find("Canvas").transform.Find("MoreGames/List").GetComponent<MoreGamesScript>().url = "Missing.xml";
        Run("click OtherGames", "wait 0.1");
        Assert.Contains("Missing.xml", Text("Error/Dialog/Message"));
        Assert.Equal("Oops!", Text("Error/Dialog/Title"));
    }

    [Fact]
    public void MusicToggleStopsAndStartsTheMusicAndIsRemembered()
    {
        // Music plays on first launch, and turning it off is remembered across a relaunch, both in
        // the toggle and in the audio source.
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Run("click MusicToggle");
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Program.Start();
        Assert.False(GameObject.Find("MusicToggle").GetComponent<Toggle>().isOn);
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Run("click MusicToggle");
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
    }
}
