/*
 * Keeps one persistent object that signs the player in to Google Play Games, posts the stored
 * "CompletedLevels" count to a leaderboard, and shows Tapdaq banner, interstitial and rewarded
 * video ads. Start shows the splash, activates Play Games, initialises Tapdaq and signs in two
 * seconds later, posting the count on success. Once Tapdaq's config loads, the banner and both
 * video placements are requested and the banner is hidden until ShowBanner asks for it.
 * AddFinishedLevel raises the saved count, shows an interstitial every fifth call and posts the
 * new score, while a validated rewarded view adds coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class AdsManager : MonoBehaviour {


    /// <summary>
    /// Activated in Start; nothing in this class deactivates it.
    /// </summary>
    public GameObject SplashScreenGO;

    /// <summary>
    /// While false, ShowBanner does nothing, and any pending retry chain stops at its next call.
    /// </summary>
    public bool canShowBanner;

    /// <summary>
    /// Counts levels since the last interstitial in this session only; AddFinishedLevel resets it
    /// to 0 when it passes 4.
    /// </summary>
    public int levelsFinished;
    public bool firstLaunch = true;

    public bool rewardedIsReady;
    public bool loginSuccessful;

    string leaderboardIDIOS = "YOUR_IOS_LEADERBOARD_ID";
    string leaderboardIDANDROID = "YOUR_ANDROID_LEADERBOARD_ID";
    /// <summary>
    /// Assigned in Start and used by every ReportScore call.
    /// </summary>
    string leaderboardID;
    /// <summary>
    /// The first instance to run Awake claims this; later copies destroy their own game object.
    /// </summary>
    static AdsManager adsInstance;
    // Awake function from Unity's MonoBehavior
    void Awake()
    {
        // Keeps the object across scene loads so its Tapdaq handlers and counters survive.
        DontDestroyOnLoad(this);

        if (adsInstance == null)
        {
            adsInstance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
    }


    void Start()
    {
        SplashScreenGO.SetActive(true);

        leaderboardID = leaderboardIDANDROID;

        PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activation makes Social calls go to Play Games, so it must precede any Social.localUser
        // use.
        PlayGamesPlatform.Activate();

        Tapdaq.AdManager.Init();
        Debug.Log("LOGGGGGGGGER - AD INITED !!");

        // Invoke finds the method by name, so renaming AuthenticateUser stops the sign-in without
        // a compile error.
        Invoke("AuthenticateUser", 2);
    }


    public void AuthenticateUser() {
        Social.localUser.Authenticate((bool success) => {
            if (success) {
                // A count of 0 is not posted.
                if(PlayerPrefs.GetInt("CompletedLevels", 0) > 0) {
                    PostScoreOnLeaderBoard(PlayerPrefs.GetInt("CompletedLevels", 0));
                }

                Debug.Log("LOGGGGGGGGER - SUCCESS AUTHENTICATION TO GC");
            }
            else {
                Debug.Log("LOGGGGGGGGER - ERROR: UNSUCCESSFULL AUTHENTICATION TO GC !!");
            }
        });
    }


    /// <summary>
    /// When signed out, this tries sign-in first and reports only if it succeeds; the outcome of
    /// that second report is not checked.
    /// </summary>
    public void PostScoreOnLeaderBoard(int myScore) {
        if (Social.localUser.authenticated) {
            Social.ReportScore(myScore, leaderboardID, (bool success) => {
                if (success) {
                    Debug.Log("LOGGGGGGGGER - SUCCESS UPLOADED TO GC");
                }
            });
        }
        else {
            Social.localUser.Authenticate((bool success) => {
                if (success) {
                    Social.ReportScore(myScore, leaderboardID, (bool successful) => {
                    });
                }
                else {
                    Debug.Log("LOGGGGGGGGER - ERROR: CANT UPLOAD TO GC !!");
                }
            });
        }
    }

    public void ShowLeaderBoard() {
        Debug.Log("LOGGGGGGGGER - TRYING TO SHOW LEADERBOARD");
        if (Social.localUser.authenticated) {
            Social.ShowLeaderboardUI();
        }
        else {
            Social.localUser.Authenticate((bool success) => {
                if (success) {
                    // Set only on this path, not by AuthenticateUser or PostScoreOnLeaderBoard.
                    loginSuccessful = true;
                    Social.ShowLeaderboardUI();
                }
                else {
                    Debug.Log("LOGGGGGGGGER - ERROR: CANT SHOW LEADERBOARD - CANT LOGIN!!");
                }
            });
        }
    }

    #region Ad Events Management
    /// <summary>
    /// Subscriptions here are paired with removals in OnDisable, so a disabled or destroyed
    /// instance no longer receives Tapdaq events.
    /// </summary>
    private void OnEnable()
    {
        Tapdaq.TDCallbacks.AdAvailable += OnAdAvailable;
        Tapdaq.TDCallbacks.AdClosed += OnAdClosed;

		Tapdaq.TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        Tapdaq.TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
    }

    private void OnDisable()
    {
        Tapdaq.TDCallbacks.AdAvailable -= OnAdAvailable;
        Tapdaq.TDCallbacks.AdClosed -= OnAdClosed;

		Tapdaq.TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        Tapdaq.TDCallbacks.RewardVideoValidated -= OnRewardVideoValidated;
    }
    private void OnAdAvailable(Tapdaq.TDAdEvent e)
    {
    }

    private void OnAdClosed(Tapdaq.TDAdEvent e)
    {
    }

    private void OnTapdaqConfigLoaded()
    {
        // The tags "video" and "rewarded" must match the ones ShowVideo and ShowRewarded check.
        Tapdaq.AdManager.RequestBanner(Tapdaq.TDMBannerSize.STANDARD);
        Tapdaq.AdManager.LoadVideo("video");
        Tapdaq.AdManager.LoadRewardedVideo("rewarded");
        Debug.Log("LOGGGGGGGGER - BANNER REQUESTED + VIDEO LOADED + REWARDED LOADED !!!");
        // The requested banner stays hidden until ShowBanner shows it.
        HideBanner();
    }
    #endregion

    #region Show/Hide/Check Ad Helpers
    public void ShowBanner()
    {
        Debug.Log("LOGGGGGGGGER - Trying to SHOW BANNER CALLED");
        if (Tapdaq.AdManager.IsInitialised() && canShowBanner)
        {
            if (Tapdaq.AdManager.IsBannerReady())
            {
                Debug.Log("LOGGGGGGGGER - BANNER IS READY I AM SHOWING IT");
                Tapdaq.AdManager.ShowBanner(Tapdaq.TDBannerPosition.TOP);
            }
            else
            {
                Debug.Log("LOGGGGGGGGER - BANNER IS NOT READY I AM TRYING TO LOAD IT AGAIN");
                // The coroutine waits 1 s, requests again and calls ShowBanner, so retries repeat
                // each second until the banner is ready or the checks above fail.
                StartCoroutine(TryToLoadBanner());
            }
        }
    }

    IEnumerator TryToLoadBanner() {
        yield return new WaitForSeconds(1f);
        Debug.Log("LOGGGGGGGGER - Trying to LOAD BANNER");
        Tapdaq.AdManager.RequestBanner(Tapdaq.TDMBannerSize.STANDARD);
        ShowBanner();
    }

    public void HideBanner()
    {
        if (Tapdaq.AdManager.IsInitialised())
        {
            Tapdaq.AdManager.HideBanner();
        }
    }

    public void AddFinishedLevel() {
        // Logs the value before the increment below.
        Debug.Log("LOGGGGGGGGER - Temp Levels Completed = " + levelsFinished);
        levelsFinished++;
        int CompletedLevels = PlayerPrefs.GetInt("CompletedLevels", 0);
        PlayerPrefs.SetInt("CompletedLevels", CompletedLevels + 1);
        // Example: calls one to four leave the counter at 1 to 4; the fifth makes it 5, which
        // resets it to 0 and shows the interstitial.
        if (levelsFinished > 4) {
            levelsFinished = 0;
            ShowVideo();
        }
        PostScoreOnLeaderBoard(PlayerPrefs.GetInt("CompletedLevels", 0));
    }
    public void ShowVideo()
    {
        // If the video isn't ready, nothing is shown and nothing is reloaded.
        if (Tapdaq.AdManager.IsInitialised() && Tapdaq.AdManager.IsVideoReady("video"))
        {
            Tapdaq.AdManager.ShowVideo("video");
        }
    }
    /// <summary>
    /// Returns true only when the video starts; the coins are granted later, in
    /// OnRewardVideoValidated.
    /// </summary>
    public bool ShowRewarded() {
        if (Tapdaq.AdManager.IsInitialised())
        {
            if (Tapdaq.AdManager.IsRewardedVideoReady("rewarded"))
            {
                Tapdaq.AdManager.ShowRewardVideo("rewarded");
                return true;
            }
            else {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    void OnRewardVideoValidated(Tapdaq.TDVideoReward videoReward) {
        // Each validated view adds coinsForRewarded coins. The confirmation popup appears only in
        // scenes 0, 1 and 2, and scenes 1 and 2 must contain an InGameController.
        GameController.coins += GameController.Instance.coinsForRewarded;
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            GameController.Instance.ShowSuccessReward();
        }
        else if (SceneManager.GetActiveScene().buildIndex == 1 || SceneManager.GetActiveScene().buildIndex == 2) {
            InGameController IGC = FindObjectOfType<InGameController>();
            IGC.ShowSuccessReward();
        }
    }

    #endregion
}
