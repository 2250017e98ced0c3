/*
 * Drives a level scene for either game mode: it builds each level from lvlPrefab, checks the board
 * after every move, records progress, advances levels and worlds, charges coins for hints and
 * shows the banner ad. Progress is kept in PlayerPrefs under isPassed and isOpen keys of the form
 * {mode}/{world}/{level}, shared with GameController, and the current world and level live in
 * GameController's static fields. Start sets the static Instance through which InfluenceElement
 * calls CheckResult, then builds the first level; each later level is built by ChangeLevel to the
 * right of the previous one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DI.Ads.AdMob;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InGameController : MonoBehaviour
{

    /// <summary>
    /// Chooses the level component and win rule; its int value is the mode number in the
    /// PlayerPrefs keys.
    /// </summary>
    public GameController.GameModes gMode;
    public static InGameController Instance;
    public GameObject canvas, elementsHolder, lvlPrefab, //prefabs and canvas
    currentLevel, eventSystem, //children
    UICanvas;
    public GameObject VideoAdForHint, NoRewarded;
    public Text hintsCounterText;
    /// <summary>
    /// x offset for the next level built; grows by 450 on each ChangeLevel.
    /// </summary>
    private float lvlPosition;
    /// <summary>
    /// Set once the third world is passed; the next ChangeLevel then loads the menu scene.
    /// </summary>
    private bool lastLevel;

    public GameObject rootContainers, targetContainers;
    public GameObject[] UIElements;
    /// <summary>
    /// Hints bought in the current level; reset when the level is solved.
    /// </summary>
    private int hintsShown;
    private string coinsSpent;
    private AdsManager _adsManager;

    void Start()
    {
        hintsCounterText.text = GameController.coins.ToString();
        Instance = this;
        ChangeLevel();
        ChangeLanguage();
        _adsManager = FindObjectOfType(typeof(AdsManager)) as AdsManager;
        // canShowBanner is set before ShowBanner, and GoToMainMenu clears it again.
        _adsManager.canShowBanner = true;
        _adsManager.ShowBanner();
    }
    /// <summary>
    /// On a solved board it calls Block on a Sequence level, plays the finish sound, counts the
    /// level for ads, marks it passed and steps to the next level. Past level 15 the world advances
    /// and the level resets to 1; from World 3 lastLevel is set instead. Example: World 2 level 15
    /// becomes World 3 level 1, while World 3 level 15 stays in World 3 at level 1 with lastLevel
    /// set.
    /// </summary>
    public void CheckResult()
    {
        if (Calculate())
        {
            if (gMode == GameController.GameModes.Sequence)
                currentLevel.GetComponent<SequenceLevel>().Block();

            SoundEngine.PlaySound(SoundEngine.Sound.LevelFinish);

            _adsManager.AddFinishedLevel();

            string pref = string.Format("isPassed{0}/{1}/{2}", (int)gMode, GameController.worldId, GameController.levelId);
            if (PlayerPrefs.GetInt(pref, 0) == 0)
            {
                PlayerPrefs.SetInt(pref, 1);
            }

            GameController.levelId++;
            hintsShown = 0;
            if (GameController.levelId > 15)
            {
                // Compared in lower case, so both World 1 and the world 1 fallback match.
                switch (GameController.worldId.ToLower())
                {
                    case "world 1":
                        GameController.worldId = "World 2";
                        break;
                    case "world 2":
                        GameController.worldId = "World 3";
                        break;
                    case "world 3":
                        lastLevel = true;
                        break;
                }
                GameController.levelId = 1;
            }

            // The congratulations screen shows only the first time a whole mode is finished;
            // otherwise the normal finish UI opens and the new current level is flagged open.
            if (ShowCongratulations())
            {
                ShowCongratz();
            }
            else
            {
                UICanvas.GetComponent<MainUIContoller>().GameFinished();
                string openPref = string.Format("isOpen{0}/{1}/{2}", (int)gMode, GameController.worldId, GameController.levelId);
                PlayerPrefs.SetInt(openPref, 1);
            }
        }
    }
    /// <summary>
    /// Loads the menu if the last level was passed; SceneManager.LoadScene takes effect at the end
    /// of the frame, so the rest still runs. The old level is destroyed after 2 seconds while the
    /// new one is built 450 units further right and the camera target moves to it, for example at x
    /// 0, 450, 900. An unset world or level falls back to world 1, level 1.
    /// </summary>
    public void ChangeLevel()
    {
        if (lastLevel)
            SceneManager.LoadScene(0);

        Destroy(currentLevel, 2f);
        currentLevel = Instantiate(lvlPrefab);
        currentLevel.transform.SetParent(canvas.transform, false);
        currentLevel.transform.localPosition = new Vector2(lvlPosition, 0);
        if (gMode == GameController.GameModes.Sequence)
        {
            currentLevel.GetComponent<SequenceLevel>().SetupLevel(string.IsNullOrEmpty(GameController.worldId) ? "world 1" : GameController.worldId,
            GameController.levelId > 0 ? GameController.levelId : 1);
            // Calculate reads targetContainers for Sequence levels.
            rootContainers = currentLevel.transform.Find("RootPlaces").gameObject;

            targetContainers = currentLevel.transform.Find("TargetPlaces").gameObject;
        }
        else
        {
            currentLevel.GetComponent<InfluenceLevelScript>().SetupLevel(string.IsNullOrEmpty(GameController.worldId) ? "world 1" : GameController.worldId,
            GameController.levelId > 0 ? GameController.levelId : 1);
            // Influence elements sit under TargetPlaces; Calculate reads them through
            // elementsHolder.
            elementsHolder = currentLevel.transform.FindChild("TargetPlaces").gameObject;
        }

        //Camera nodding
        CameraController.targetPosition = new Vector3(currentLevel.transform.position.x, currentLevel.transform.position.y, -90f);

        lvlPosition += 450f;
    }

    /// <summary>
    /// Costs 1 coin. With enough coins it deducts through GameController.coins, which saves at
    /// once, counts the hint and has the level show it; with too few it opens the video-ad offer.
    /// The counter text is refreshed either way.
    /// </summary>
    public void Hint()
    {
        int price = 1;
        bool payed = false;
        if (GameController.coins >= price)
        {
            coinsSpent = string.Format("-¢{0}", price);
            GameController.coins -= price;
            payed = true;
            hintsShown++;
            SetShowHintText();
            if (gMode == GameController.GameModes.Sequence)
                currentLevel.GetComponent<SequenceLevel>().Hint();
            else
            {

                // An Influence hint rebuilds the level from scratch, so the hint count is copied
                // from the old level to the new one before ShowHint starts.
                int hint = currentLevel.GetComponent<InfluenceLevelScript>().hintsShown;

                ChangeLevel();

                currentLevel.GetComponent<InfluenceLevelScript>().hintsShown = hint;

                StartCoroutine(currentLevel.GetComponent<InfluenceLevelScript>().ShowHint());
            }
        }
        hintsCounterText.text = GameController.coins.ToString();

        if (!payed)
            VideoAdForHint.SetActive(true);
    }

    /// <summary>
    /// Sequence: true only if every target container holds an element whose id equals its neededId,
    /// and any empty container gives false. Influence: true only if every element is on. With no
    /// containers or elements at all it returns true.
    /// </summary>
    bool Calculate()
    {
        if (gMode == GameController.GameModes.Sequence)
        {
            var emptyTargets = targetContainers.transform.GetComponentsInChildren<SequenceContainer>().Where(c => c.nestedElement == null).ToList();
            if (emptyTargets.Count() == 0)
            {
                var cs = targetContainers.transform.GetComponentsInChildren<SequenceContainer>();
                foreach (SequenceContainer c in cs)
                {
                    if (c.nestedElement.GetComponent<SequenceElementScript>().id != c.neededId)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        var gs = elementsHolder.transform.GetComponentsInChildren<InfluenceElement>();
        foreach (InfluenceElement gPlace in gs)
        {
            if (!gPlace.isOn)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Returns true once per mode: only while its completed flag is unset and all 45 levels (worlds
    /// 1 to 3, levels 1 to 15) are flagged passed; it then sets the flag, so later wins return
    /// false.
    /// </summary>
    private bool ShowCongratulations()
    {
        string key = gMode == GameController.GameModes.Sequence ? "SequenceCompleted" : "InfluenceCompleted";
        if (PlayerPrefs.GetInt(key, 0) == 0)
        {
            for (int i = 1; i <= 3; i++)
            {
                for (int j = 1; j <= 15; j++)
                {
                    var pref = string.Format("isPassed{0}/{1}/{2}", (int)gMode, "World " + i, j);
                    if (PlayerPrefs.GetInt(pref, 0) == 0)
                    {
                        return false;
                    }
                }
            }
        }
        else
            return false;
        PlayerPrefs.SetInt(key, 1);
        return true;
    }

    /// <summary>
    /// Plays every particle system under the CameraSalute object and opens the Congratz panel.
    /// </summary>
    private void ShowCongratz()
    {
        // UI Canvas Congtatz
        ParticleSystem[] prt = GameObject.Find("CameraSalute").transform.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in prt)
        {
            p.Play();
        }
        UICanvas.transform.Find("Congratz").gameObject.SetActive(true);
        SoundEngine.PlaySound(SoundEngine.Sound.ModeCompleted);
    }

    public void GoToMainMenu()
    {
        // Clears the flag Start set before hiding the banner and returning to the menu scene.
        _adsManager.canShowBanner = false;
        _adsManager.HideBanner();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Turns all UI input in this scene on or off.
    /// </summary>
    public void SwitchEventSystem(bool b)
    {
        eventSystem.SetActive(b);
    }

    public void CallShowRewardedVideo()
    {
        if (!_adsManager.ShowRewarded())
        {
            NoRewarded.SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes the counter from GameController.coins and opens UIElements[11].
    /// </summary>
    public void ShowSuccessReward()
    {
        hintsCounterText.text = GameController.coins.ToString();
        UIElements[11].SetActive(true);
        Debug.Log("LOGGGGGGGGER - SuccessRewarded = +10 coins");

    }

    public void SetShowHintText()
    {
        // The shown hint cost is what Hint charges.
        UIElements[0].GetComponent<Text>().text = string.Format(LangManager.currentLangStrings.ShowHintForCoins, 1);
    }

    /// <summary>
    /// Fills the scene's fixed labels from the current language; index 0 is set by SetShowHintText
    /// and 11 is opened by ShowSuccessReward.
    /// </summary>
    void ChangeLanguage()
    {
        UIElements[2].GetComponent<Text>().text = LangManager.currentLangStrings.Congratulations;
        UIElements[3].GetComponent<Text>().text = LangManager.currentLangStrings.Menu;
        UIElements[4].GetComponent<Text>().text = LangManager.currentLangStrings.DoYouWantToMainMenu;
        UIElements[5].GetComponent<Text>().text = LangManager.currentLangStrings.Yes;
        UIElements[6].GetComponent<Text>().text = LangManager.currentLangStrings.No;
        UIElements[7].GetComponent<Text>().text = string.Format(LangManager.currentLangStrings.WatchVideo, GameController.Instance.coinsForRewarded);
        UIElements[8].GetComponent<Text>().text = LangManager.currentLangStrings.Yes;
        UIElements[9].GetComponent<Text>().text = LangManager.currentLangStrings.No;
        UIElements[10].GetComponent<Text>().text = LangManager.currentLangStrings.NoRewardedAvailable;

        // Literal backslash-n sequences become real line breaks.
        UIElements[12].GetComponent<Text>().text = string.Format(LangManager.currentLangStrings.YouEarned.Replace("\\n", "\n"));
    }

    IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(0.3f);

    }
}
