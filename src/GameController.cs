/*
 * Keeps the menu-side game state that lives across scenes: the coin balance, unlock flags and
 * daily-reward data are persisted in PlayerPrefs, while the selected world and level stay in
 * static fields. Awake sets the static Instance that every static member goes through, so it must
 * run before coins is assigned or any static method is called. Menu buttons call the Ask methods
 * to fill a shared yes/no panel whose Yes button then runs UnlockLevel or UnlockWorld, which spend
 * coins and refresh the level containers. LoadLevel starts loading a level scene without
 * activating it, and SwitchScene later lets it activate. UI objects are found by fixed indexes
 * into UIElements.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System;
using System.Globalization;
using DI.Ads.AdMob;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Found once in Start; the rewarded-video and leaderboard calls use it.
    /// </summary>
    private AdsManager _adsManager;

    /// <summary>
    /// Pending scene load started by LoadLevel and released by SwitchScene.
    /// </summary>
    private AsyncOperation loadLevel;
    /// <summary>
    /// Sequence is 0 and Influence is 1; these numbers are the mode part of the isOpen and isPassed
    /// PlayerPrefs keys.
    /// </summary>
    public enum GameModes
    {
        Sequence,
        Influence,
    }

    /// <summary>
    /// The most recently woken GameController; Awake destroys an earlier one.
    /// </summary>
    public static GameController Instance;
    /// <summary>
    /// Each index has one fixed role in this class, for example 2 is the yes/no unlock panel, 3 the
    /// not-enough-coins panel, and 0 and 4 are roots of level containers, so reordering the list in
    /// the inspector breaks these lookups.
    /// </summary>
    public List<GameObject> UIElements;

    public GameObject SequenceLevels;
    public GameObject levelButtonPrefab;

    /// <summary>
    /// Selected world and level, set by LoadLevel and advanced by InGameController after a win;
    /// being static they keep their values across scene loads.
    /// </summary>
    public static string worldId;
    public static string passedLevels;
    public static int levelId;
    /// <summary>
    /// Backing value for coins; writing it directly skips both saving and the on-screen update.
    /// </summary>
    public static int _coins;

    /// <summary>
    /// Reward for each day of the streak; the stored day index wraps to 0 after the last entry.
    /// </summary>
    public int[] dailyRewardCoins;

    /// <summary>
    /// Every assignment, including += and -=, calls UpdateCoinsText, which saves the value to
    /// PlayerPrefs, so Instance must already exist.
    /// </summary>
    public static int coins
    {
        get
        {
            return _coins;
        }

        set
        {
            _coins = value;
            Instance.UpdateCoinsText();
        }
    }
    /// <summary>
    /// These three are used here only as format arguments in localized labels.
    /// </summary>
    public int coinsForRewarded;
    public float buyPrice, buyAmount;

    private void Awake()
    {
        // The object survives scene loads; when another instance already exists, the older one is
        // destroyed and this one takes over Instance.
        DontDestroyOnLoad(gameObject);
        if (Instance == null) Instance = this;
        else
        {
            Destroy(Instance.gameObject);
            Instance = this;
        }


        // On first launch the setter saves 3 into the Coins key, so the read below returns 3; on
        // later launches it returns the saved balance, and reassigning it saves it again.
        if (PlayerPrefs.GetInt("FirstLaunch", 0) == 0)
        {
            coins = 3;
            PlayerPrefs.SetInt("FirstLaunch", 1);
        }
        coins = PlayerPrefs.GetInt("Coins", 0);


        // Key format is isOpen{mode}/{world}/{level}; level 1 of World 1 is flagged open for both
        // modes on every launch.
        PlayerPrefs.SetInt(string.Format("isOpen{0}/{1}/{2}", 1, "World 1", 1), 1);
        PlayerPrefs.SetInt(string.Format("isOpen{0}/{1}/{2}", 0, "World 1", 1), 1);

    }
    void Start()
    {
        _adsManager = FindObjectOfType(typeof(AdsManager)) as AdsManager;

        SwitchScrolling(true);
        CheckDailyReward();
        // ChangeLanguage is skipped while no language strings are loaded.
        if (LangManager.currentLangStrings != null)
            ChangeLanguage();
        SetupWorlds();
    }

    /// <summary>
    /// mode 0 loads build scene 1 and mode 1 loads scene 2; world and level are stored first so the
    /// level scene can read them, and the load is held back from activating until SwitchScene while
    /// UIElements[1] is shown.
    /// </summary>
    public static void LoadLevel(int mode, string world, int level)
    {
        worldId = world;
        levelId = level;

        switch (mode)
        {
            case 0:
                Instance.loadLevel = SceneManager.LoadSceneAsync(1);
                break;
            case 1:
                Instance.loadLevel = SceneManager.LoadSceneAsync(2);
                break;
        }
        Instance.loadLevel.allowSceneActivation = false;

        Instance.UIElements[1].SetActive(true);
    }
    public static void SwitchScene()
    {
        // Needs a load already started by LoadLevel.
        Instance.loadLevel.allowSceneActivation = true;
    }
    /// <summary>
    /// Fills the shared yes/no panel with the level's question and price and wires Yes to
    /// UnlockLevel plus a click sound.
    /// </summary>
    public void UnlockLevelAsk(Classes.UnlockLevelClass level)
    {
        UIElements[2].SetActive(true);
        UIElements[2].transform.GetChild(0).Find("Question").GetComponent<Text>().text = level.Question;
        UIElements[2].transform.GetChild(0).Find("Price").GetComponent<Text>().text = "¢" + level.price;
        // Clearing first keeps Yes from also running the unlocks wired by earlier asks.
        UIElements[2].transform.GetChild(0).Find("Y").GetComponent<Button>().onClick.RemoveAllListeners();
        UIElements[2].transform.GetChild(0).Find("Y").GetComponent<Button>().onClick.AddListener(() => { UnlockLevel(level); });
        UIElements[2].transform.GetChild(0).Find("Y").GetComponent<Button>().onClick.AddListener(delegate { SoundEngine.PlaySound(SoundEngine.Sound.MenuButton, 0.3f); });
    }
    /// <summary>
    /// With enough coins (a price equal to the balance counts) it pays through the coins setter,
    /// sets the level's PlayerPrefs flag and makes the level containers recompute their unlocked
    /// levels; otherwise it opens the not-enough-coins panel. Example: balance 5 and price 5 leave
    /// 0 and unlock the level.
    /// </summary>
    public static void UnlockLevel(Classes.UnlockLevelClass level)
    {
        Debug.Log(string.Format("trying to unlock:\n{0}", level.ToString()));
        Instance.UIElements[2].SetActive(false);
        if (level.price <= coins)
        {
            coins -= level.price;
            PlayerPrefs.SetInt(level.PlayerPrefsString, 1);
            // Without includeInactive only active containers under UIElements[4] are refreshed.
            LevelsContainerScript[] levels = Instance.UIElements[4].transform.GetComponentsInChildren<LevelsContainerScript>();
            foreach (LevelsContainerScript l in levels)
            {
                l.SetUnlockedLevels();
            }
        }
        else
        {
            Instance.UIElements[3].SetActive(true);
            Instance.UIElements[3].transform.GetChild(0).GetChild(1).GetComponent<Text>().text = LangManager.currentLangStrings.NotEnoughCoins;
        }
    }
    /// <summary>
    /// Same panel as UnlockLevelAsk, but the Yes and No captions are also set from the current
    /// language.
    /// </summary>
    public void UnlockWorldAsk(Classes.UnlockWorldClass world)
    {
        UIElements[2].SetActive(true);
        UIElements[2].transform.GetChild(0).Find("Question").GetComponent<Text>().text = world.Question;
        UIElements[2].transform.GetChild(0).Find("Price").GetComponent<Text>().text = "¢" + world.price;
        UIElements[2].transform.GetChild(0).Find("N").GetChild(0).GetComponent<Text>().text = LangManager.currentLangStrings.No;
        UIElements[2].transform.GetChild(0).Find("Y").GetChild(0).GetComponent<Text>().text = LangManager.currentLangStrings.Yes;
        UIElements[2].transform.GetChild(0).Find("Y").GetComponent<Button>().onClick.RemoveAllListeners();
        UIElements[2].transform.GetChild(0).Find("Y").GetComponent<Button>().onClick.AddListener(() => { UnlockWorld(world); });
        UIElements[2].transform.GetChild(0).Find("Y").GetComponent<Button>().onClick.AddListener(delegate { SoundEngine.PlaySound(SoundEngine.Sound.MenuButton, 0.3f); });
    }
    /// <summary>
    /// Unlocks every level in world.levels for one price, each under the key
    /// world.PlayerPrefsString(level); on too few coins scrolling is turned off before the
    /// not-enough-coins panel opens.
    /// </summary>
    public static void UnlockWorld(Classes.UnlockWorldClass world)
    {
        Instance.UIElements[2].SetActive(false);
        if (world.price <= coins)
        {
            coins -= world.price;
            foreach (int l in world.levels)
            {
                PlayerPrefs.SetInt(world.PlayerPrefsString(l), 1);
            }
            LevelsContainerScript[] levels = Instance.UIElements[4].transform.GetComponentsInChildren<LevelsContainerScript>();
            foreach (LevelsContainerScript l in levels)
            {
                l.SetUnlockedLevels();
            }
        }
        else
        {
            Instance.SwitchScrolling(false);
            Instance.UIElements[3].SetActive(true);
            Instance.UIElements[3].transform.GetChild(0).GetChild(1).GetComponent<Text>().text = LangManager.currentLangStrings.NotEnoughCoins;
        }
    }

    /// <summary>
    /// Picks the timer target and whether the reward is offered (UIElements[7] and [19]) from the
    /// stored next-collect time: none stored means offered now; a time more than a day past resets
    /// the streak to day 0 and offers it; otherwise the timer counts to the stored time and the
    /// reward is offered once it has passed. Example: collecting at 10:00 stores 10:00 next day; at
    /// 12:00 that day it is offered with the streak kept, but at 11:00 a day later still the stored
    /// time is over a day old, so the streak restarts.
    /// </summary>
    public void CheckDailyReward()
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("DailyRewardTime")))
        {
            UIElements[5].GetComponent<TimerScript>().SetupTimer(DateTime.Now);
            UIElements[7].SetActive(true);
            UIElements[19].SetActive(true);
        }
        else if (Convert.ToDateTime(PlayerPrefs.GetString("DailyRewardTime"), CultureInfo.InvariantCulture) < DateTime.Now.AddDays(-1))
        {
            UIElements[5].GetComponent<TimerScript>().SetupTimer(DateTime.Now);
            PlayerPrefs.SetInt("DailyRewardCurrentDay", 0);
            UIElements[7].SetActive(true);
            UIElements[19].SetActive(true);
        }
        else
        {
            UIElements[5].GetComponent<TimerScript>().SetupTimer(Convert.ToDateTime(PlayerPrefs.GetString("DailyRewardTime"), CultureInfo.InvariantCulture));
            if (Convert.ToDateTime(PlayerPrefs.GetString("DailyRewardTime"), CultureInfo.InvariantCulture) <= DateTime.Now)
            {
                UIElements[7].SetActive(true);
                UIElements[19].SetActive(true);
            }
        }
        // Caches the reward for the current streak day; the day must be below
        // dailyRewardCoins.Length, which DailyCollect keeps by wrapping.
        PlayerPrefs.SetInt("DailyRewardAmount", dailyRewardCoins[PlayerPrefs.GetInt("DailyRewardCurrentDay", 0)]);
        Instance.UIElements[6].GetComponent<Text>().text = string.Format(LangManager.currentLangStrings.GetCoins);
        Instance.UIElements[11].GetComponent<Text>().text = "¢" + coins;
    }
    /// <summary>
    /// Falls back to 5 before any amount has been saved.
    /// </summary>
    public int DailyRewardAmount
    {
        get
        {
            return PlayerPrefs.GetInt("DailyRewardAmount", 5);
        }
    }
    /// <summary>
    /// Hides the reward UI, pays the cached amount, advances the streak, sets the next collection a
    /// day from now and reruns CheckDailyReward, which then finds the stored time in the future and
    /// leaves the reward hidden.
    /// </summary>
    public static void DailyCollect()
    {
        Instance.UIElements[7].SetActive(false);
        Instance.UIElements[19].SetActive(false);

        int currentDay = PlayerPrefs.GetInt("DailyRewardCurrentDay", 0);
        int amount = PlayerPrefs.GetInt("DailyRewardAmount", 5);
        coins += amount;

        Instance.UIElements[5].GetComponent<TimerScript>().SetupTimer(DateTime.Now.AddDays(1));
        // With 7 entries, day 6 wraps to 0 and any other day n becomes n + 1.
        PlayerPrefs.SetInt("DailyRewardCurrentDay", currentDay == Instance.dailyRewardCoins.Length - 1 ? 0 : currentDay + 1);
        // Reads the day just saved, so the cached amount matches the new day.
        PlayerPrefs.SetInt("DailyRewardAmount", Instance.dailyRewardCoins[PlayerPrefs.GetInt("DailyRewardCurrentDay")]);

        // This is stored in the invariant culture, which CheckDailyReward also parses it with, so a
        // change of the device's culture keeps it readable.
        PlayerPrefs.SetString("DailyRewardTime", DateTime.Now.AddDays(1).ToString(CultureInfo.InvariantCulture));
        Instance.CheckDailyReward();

    }

    public void SwitchScrolling(bool b)
    {
        MainUIContoller.SwitchScrolling(b);
    }
    /// <summary>
    /// UIElements[8] is only written in build scene 0, but the balance is saved in every scene.
    /// </summary>
    void UpdateCoinsText()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            UIElements[8].GetComponent<Text>().text = coins.ToString();
        }
        PlayerPrefs.SetInt("Coins", coins);
    }

    /// <summary>
    /// includeInactive is true so hidden world containers are refreshed too; each is then hidden
    /// and its UnlockAll button labelled.
    /// </summary>
    void SetupWorlds()
    {
        LevelsContainerScript[] worlds = UIElements[0].transform.GetComponentsInChildren<LevelsContainerScript>(true);
        foreach (LevelsContainerScript world in worlds)
        {
            world.SetUnlockedLevels();
            world.gameObject.SetActive(false);
            world.transform.Find("UnlockAll").GetChild(0).GetComponent<Text>().text = LangManager.currentLangStrings.UnlockAll;
        }
    }

    public void ChangeLanguage(string lang)
    {
        LangManager.Instance.setLanguage(lang);
    }
    /// <summary>
    /// Rewrites the menu labels from LangManager.currentLangStrings; WatchVideo gets
    /// coinsForRewarded as {0}, BuyCoins gets buyAmount as {0} and buyPrice as {1}.
    /// </summary>
    public void ChangeLanguage()
    {
        UIElements[9].GetComponent<Text>().text = LangManager.currentLangStrings.TapToPlay;
        UIElements[10].GetComponent<Text>().text = "Google Play Games";

        UIElements[12].GetComponent<Text>().text = string.Format(LangManager.currentLangStrings.WatchVideo, coinsForRewarded);
        UIElements[13].GetComponent<Text>().text = string.Format(LangManager.currentLangStrings.BuyCoins, buyAmount, buyPrice);
        UIElements[14].GetComponent<Text>().text = LangManager.currentLangStrings.AdsWillBeRemoved;
        UIElements[15].GetComponent<Text>().text = LangManager.currentLangStrings.OtherGames;

        UIElements[16].GetComponent<Text>().text = string.Format(LangManager.currentLangStrings.WatchVideo, coinsForRewarded);
        UIElements[17].GetComponent<Text>().text = string.Format(LangManager.currentLangStrings.BuyCoins, buyAmount, buyPrice);
        UIElements[18].GetComponent<Text>().text = LangManager.currentLangStrings.AdsWillBeRemoved;

        UIElements[20].GetComponent<Text>().text = LangManager.currentLangStrings.CurrentBalance;

        UIElements[21].GetComponent<Text>().text = LangManager.currentLangStrings.Yes;
        UIElements[22].GetComponent<Text>().text = LangManager.currentLangStrings.No;

        // Literal backslash-n sequences in the localized text become real line breaks.
        UIElements[26].GetComponent<Text>().text = string.Format(LangManager.currentLangStrings.YouEarned.Replace("\\n", "\n"));


        // Includes inactive world containers so hidden ones get the new label too.
        LevelsContainerScript[] worlds = UIElements[0].transform.GetComponentsInChildren<LevelsContainerScript>(true);
        foreach (LevelsContainerScript world in worlds)
        {
            world.transform.Find("UnlockAll").GetChild(0).GetComponent<Text>().text = LangManager.currentLangStrings.UnlockAll;
        }

    }
    /// <summary>
    /// Shows the error panel with the given message and the localized title.
    /// </summary>
    public void Error(string errorMessage)
    {
        UIElements[23].SetActive(true);
        UIElements[23].transform.GetChild(0).Find("Message").GetComponent<Text>().text = errorMessage;
        if (UIElements[23].transform.GetChild(0).Find("Title").GetComponent<Text>().text != null)
            UIElements[23].transform.GetChild(0).Find("Title").GetComponent<Text>().text = LangManager.currentLangStrings.Oops;
    }

    public void GoToJalrevia()
    {
        Application.OpenURL("http://games-studio.example/");
    }
    public void GoToCalmero()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }
    /// <summary>
    /// ShowRewarded returning false means no video was shown, so the error panel says none is
    /// available.
    /// </summary>
    public void CallShowRewardedVideo()
    {
        if (!_adsManager.ShowRewarded())
        {
            UIElements[23].SetActive(true);
            UIElements[23].transform.GetChild(0).Find("Message").GetComponent<Text>().text = LangManager.currentLangStrings.NoRewardedAvailable;
            if (UIElements[23].transform.GetChild(0).Find("Title").GetComponent<Text>().text != null)
                UIElements[23].transform.GetChild(0).Find("Title").GetComponent<Text>().text = LangManager.currentLangStrings.Oops;
        }
    }

    public void ShowSuccessReward()
    {
        UIElements[3].SetActive(false);
        UIElements[24].SetActive(false);
        UIElements[25].SetActive(true);
        Debug.Log("LOGGGGGGGGER - SuccessRewarded = +10 coins");
    }


    public void AddNewHighScore()
    {
        _adsManager.PostScoreOnLeaderBoard(105);
    }

    public void ShowHighScore()
    {
        _adsManager.ShowLeaderBoard();
    }
}
