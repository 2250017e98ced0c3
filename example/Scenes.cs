// Builds in code the three scenes that Unity's scene files would hold (they are not part of the
// project): 0 the menu, 1 the Sequence levels, 2 the Influence levels, with the objects, fields and
// button wiring that the scripts look up, and blank placeholders for art and sound.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The position in this array is the build index that SceneManager.LoadScene takes. Each
        // builder runs inside Engine.Load while loading is set, so components added here get Awake
        // and OnEnable only after the whole scene exists. That is why fields assigned after
        // AddComponent, such as gc.UIElements, are already set when those methods run.
        SceneManager.builders = new System.Action[]
        {
            Menu,
            delegate { Level(GameController.GameModes.Sequence); },
            delegate { Level(GameController.GameModes.Influence); },
        };
    }

    /// <summary>
    /// SetParent with false keeps localPosition at zero under the parent. An object made inactive
    /// here is skipped when the loaded scene is woken, so its behaviours get Awake only once
    /// SetActive(true) reaches it.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static GameObject Label(string name, GameObject parent)
    {
        // The Text sits on the returned object itself, which TimerScript and the
        // GetComponent<Text> calls below rely on.
        GameObject go = Make(name, parent);
        go.AddComponent<Text>();
        return go;
    }

    /// <summary>A button; with a label, the label's object is returned.</summary>
    static GameObject Click(string name, GameObject parent, UnityAction action, bool label = false)
    {
        GameObject go = Make(name, parent);
        Button button = go.AddComponent<Button>();
        // A null action leaves the button with no listener, for buttons a script wires itself,
        // such as UnlockAll, which LevelsContainerScript rewires on every SetUnlockedLevels.
        if (action != null)
            button.onClick.AddListener(action);
        // With label, the Text is a child named Text and the caller receives it rather than the
        // button, so ui slots filled this way hold labels.
        return label ? Label("Text", go) : go;
    }

    static UnityAction Show(GameObject panel, bool show)
    {
        // Each call makes its own closure over panel and show, so one panel can have both a show
        // action and a hide action.
        return delegate { panel.SetActive(show); };
    }

    /// <summary>
    /// Every scene gets its own SoundEngine. The four clips, one per Sound value and cast from 0 to
    /// 3, take the enum names, so a played sound prints as, for example, [sound] ElementPlaced.
    /// </summary>
    static void Sounds()
    {
        GameObject go = Make("SoundEngine", null);
        go.AddComponent<AudioSource>();
        SoundEngine sound = go.AddComponent<SoundEngine>();
        sound.clips = new AudioClip[4];
        for (int i = 0; i < 4; i++)
            sound.clips[i] = new AudioClip { name = ((SoundEngine.Sound)i).ToString() };
    }

    static void Menu()
    {
        // Twenty-seven slots, all filled below; slots 0 and 4 hold the same Worlds object. The
        // slot numbers become the order of GameController.UIElements, which is assigned at the
        // end.
        GameObject[] ui = new GameObject[27];
        // Created as roots in scene 0, so Program.Start can find and destroy them on a restart.
        GameController gc = Make("GameController", null).AddComponent<GameController>();
        AdsManager ads = Make("AdsManager", null).AddComponent<AdsManager>();
        Make("LangManager", null).AddComponent<LangManager>();
        Sounds();
        GameObject music = Make("Music", null);
        music.AddComponent<AudioSource>();
        MusicEngine musicEngine = music.AddComponent<MusicEngine>();

        GameObject canvas = Make("Canvas", null);
        MainUIContoller main = canvas.AddComponent<MainUIContoller>();
        ads.SplashScreenGO = Make("Splash", canvas, false);
        ui[8] = Label("Coins", canvas);
        GameObject daily = Make("Daily", canvas);
        ui[19] = Make("Badge", daily, false);
        ui[5] = Label("Timer", daily);
        // TimerScript looks for a Text on its own object, which Label has already added.
        ui[5].AddComponent<TimerScript>();
        ui[7] = Make("DailyPanel", canvas, false);
        ui[6] = Label("GetCoins", ui[7]);
        main.dailyRewardText = Label("Amount", ui[7]).GetComponent<Text>();
        // DailyCollect and SwitchScene are passed without an instance because they are static
        // methods of GameController.
        Click("Collect", ui[7], GameController.DailyCollect);

        GameObject scroll = Make("Scroll", canvas);
        main.scrollRect = scroll.AddComponent<ScrollRect>();
        GameObject select = Make("Select", scroll);
        ui[0] = ui[4] = Make("Worlds", scroll);
        UnityAction firstWorld = null;
        // The level-button prefab is an inactive root, so it neither shows nor wakes, while clones
        // made with Instantiate come out active. Text must stay its first child because
        // LevelsContainerScript reads the label through GetChild(0); Lock is found by name.
        GameObject buttonPrefab = Make("LevelButton", null, false);
        buttonPrefab.AddComponent<Button>();
        Label("Text", buttonPrefab);
        Make("Lock", buttonPrefab);
        gc.levelButtonPrefab = buttonPrefab;
        // Makes six worlds, Sequence1 to Sequence3 and then Influence1 to Influence3, all under
        // Worlds and all active at first, with a select button of the same name under Select for
        // each.
        foreach (GameController.GameModes mode in new GameController.GameModes[] { GameController.GameModes.Sequence, GameController.GameModes.Influence })
        {
            for (int w = 1; w <= 3; w++)
            {
                GameObject world = Make(mode.ToString() + w, ui[0]);
                LevelsContainerScript levels = world.AddComponent<LevelsContainerScript>();
                levels.mode = mode;
                // worldId runs from World 1 to World 3 in both modes; LevelsContainerScript hands
                // it to GameController.LoadLevel and to the unlock classes.
                levels.worldId = "World " + w;
                Click("UnlockAll", world, null, true);
                // world is declared inside the loop, so each closure activates its own world and
                // deactivates every other child of Worlds.
                UnityAction open = delegate
                {
                    for (int i = 0; i < ui[0].transform.childCount; i++)
                        ui[0].transform.GetChild(i).gameObject.SetActive(ui[0].transform.GetChild(i).gameObject == world);
                };
                Click(world.name, select, open);
                // Only the first open action, the one for Sequence1, is kept, and Play opens that
                // world.
                firstWorld = firstWorld ?? open;
            }
        }
        // Play is made after the loop because its action exists only once the first world has been
        // built.
        ui[9] = Click("Play", scroll, firstWorld, true);

        ui[1] = Click("Loading", canvas, GameController.SwitchScene);
        // Click has no active flag, so Loading is made active and then hidden here.
        ui[1].SetActive(false);
        ui[2] = Make("Ask", canvas, false);
        GameObject ask = Make("Dialog", ui[2]);
        Label("Question", ask);
        Label("Price", ask);
        ui[21] = Click("Y", ask, null, true);
        // N only hides the question, while Y gets no listener here.
        ui[22] = Click("N", ask, Show(ui[2], false), true);

        ui[3] = Make("NoCoins", canvas, false);
        GameObject noCoins = Make("Dialog", ui[3]);
        // Close also turns scrolling back on through the controller.
        Click("Close", noCoins, delegate { ui[3].SetActive(false); gc.SwitchScrolling(true); });
        Label("Message", noCoins);
        ui[12] = Click("WatchVideo", noCoins, gc.CallShowRewardedVideo, true);
        ui[13] = Label("BuyCoins", noCoins);
        ui[14] = Label("AdsWillBeRemoved", noCoins);

        ui[24] = Make("Shop", canvas, false);
        // The coin label doubles as the shop button, so its object carries both the Text and the
        // Button.
        ui[8].AddComponent<Button>().onClick.AddListener(Show(ui[24], true));
        ui[20] = Label("Balance", ui[24]);
        ui[11] = Label("Coins", ui[24]);
        ui[16] = Click("WatchVideo", ui[24], gc.CallShowRewardedVideo, true);
        ui[17] = Label("BuyCoins", ui[24]);
        ui[18] = Label("AdsWillBeRemoved", ui[24]);
        Click("Close", ui[24], Show(ui[24], false));

        ui[25] = Make("Success", canvas, false);
        ui[26] = Label("YouEarned", ui[25]);
        Click("Close", ui[25], Show(ui[25], false));
        ui[23] = Make("Error", canvas, false);
        GameObject error = Make("Dialog", ui[23]);
        Label("Title", error);
        Label("Message", error);
        Click("Close", error, Show(ui[23], false));

        // MoreGames starts inactive, so the List's MoreGamesScript gets Awake and Start, and loads
        // its list, only when OtherGames first shows the panel.
        GameObject moreGames = Make("MoreGames", canvas, false);
        MoreGamesScript list = Make("List", moreGames).AddComponent<MoreGamesScript>();
        list.url = "OtherGames.xml";
        // The item prefab is an inactive root. Instantiate points a clone's gameName and img at
        // the clone's own Name and Image.
        list.itemPrefab = Make("GameItem", null, false);
        list.itemPrefab.AddComponent<Button>();
        GameItem item = list.itemPrefab.AddComponent<GameItem>();
        item.gameName = Label("Name", list.itemPrefab).GetComponent<Text>();
        item.img = Make("Image", list.itemPrefab).AddComponent<Image>();
        Make("Divider", list.itemPrefab);
        Click("Close", moreGames, Show(moreGames, false));
        ui[15] = Click("OtherGames", canvas, Show(moreGames, true), true);

        ui[10] = Click("Leaderboard", canvas, gc.ShowHighScore, true);
        Click("PostScore", canvas, gc.AddNewHighScore);
        Click("Studio", canvas, gc.GoToJalrevia);
        Click("Developer", canvas, gc.GoToCalmero);
        GameObject languages = Make("Languages", canvas);
        Click("English", languages, delegate { gc.ChangeLanguage("English"); }).transform.localPosition = new Vector2(-50f, 0);
        Click("Spanish", languages, delegate { gc.ChangeLanguage("Spanish"); }).transform.localPosition = new Vector2(50f, 0);
        Make("Outline", languages).AddComponent<LanguageOutline>();
        musicEngine.musicToggle = Make("MusicToggle", canvas).AddComponent<Toggle>();

        // UIElements gets a copy of the array, taken after every slot has been set.
        gc.UIElements = new List<GameObject>(ui);
        // Seven daily amounts, then the coins given for a rewarded video, the coins bought in one
        // purchase, and that purchase's price.
        gc.dailyRewardCoins = new int[] { 5, 10, 15, 20, 25, 30, 50 };
        gc.coinsForRewarded = 10;
        gc.buyAmount = 100;
        gc.buyPrice = 0.99f;
    }

    /// <summary>
    /// Scenes 1 and 2 share this builder; mode decides only gMode and what the level prefab holds.
    /// </summary>
    static void Level(GameController.GameModes mode)
    {
        GameObject camera = Make("MainCamera", null);
        camera.transform.localPosition = new Vector3(0, 0, -90f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        GameObject salute = Make("CameraSalute", camera);
        Make("Left", salute).AddComponent<ParticleSystem>();
        Make("Right", salute).AddComponent<ParticleSystem>();
        GameObject canvas = Make("Canvas", null);
        GameObject uiCanvas = Make("UICanvas", null);
        uiCanvas.AddComponent<MainUIContoller>();
        Sounds();

        InGameController game = Make("InGame", null).AddComponent<InGameController>();
        // Thirteen slots; slot 1 is never filled and stays null.
        GameObject[] ui = new GameObject[13];
        game.gMode = mode;
        game.canvas = canvas;
        game.UICanvas = uiCanvas;
        // An empty object with no components, handed to InGameController as eventSystem.
        game.eventSystem = Make("EventSystem", null);
        game.hintsCounterText = Label("HintCoins", uiCanvas).GetComponent<Text>();
        ui[0] = Click("Hint", uiCanvas, game.Hint, true);
        GameObject askMenu = Make("AskMenu", uiCanvas, false);
        ui[3] = Click("Menu", uiCanvas, Show(askMenu, true), true);
        ui[4] = Label("Question", askMenu);
        ui[5] = Click("Yes", askMenu, game.GoToMainMenu, true);
        ui[6] = Click("No", askMenu, Show(askMenu, false), true);
        game.VideoAdForHint = Make("VideoOffer", uiCanvas, false);
        ui[7] = Label("Question", game.VideoAdForHint);
        // Yes hides the offer first and then asks for the rewarded video.
        ui[8] = Click("Yes", game.VideoAdForHint, delegate { game.VideoAdForHint.SetActive(false); game.CallShowRewardedVideo(); }, true);
        ui[9] = Click("No", game.VideoAdForHint, Show(game.VideoAdForHint, false), true);
        game.NoRewarded = Make("NoRewarded", uiCanvas, false);
        ui[10] = Label("Message", game.NoRewarded);
        Click("Close", game.NoRewarded, Show(game.NoRewarded, false));
        ui[11] = Make("Success", uiCanvas, false);
        ui[12] = Label("YouEarned", ui[11]);
        Click("Close", ui[11], Show(ui[11], false));
        // Slot 2 holds the Text inside the inactive Congratz, not Congratz itself.
        ui[2] = Label("Text", Make("Congratz", uiCanvas, false));
        game.UIElements = ui;

        // The level prefab is an inactive root. SequenceLevel and InfluenceLevelScript look up
        // their places by the names RootPlaces and TargetPlaces under their own object, so these
        // names must match.
        game.lvlPrefab = Make("Level", null, false);
        if (mode == GameController.GameModes.Sequence)
        {
            Make("RootPlaces", game.lvlPrefab);
            Make("TargetPlaces", game.lvlPrefab);
            SequenceLevel level = game.lvlPrefab.AddComponent<SequenceLevel>();
            // Places and elements are separate inactive prefabs; SequenceLevel clones places under
            // the place groups and nests element clones in the root places.
            level.containerPrefab = Make("Place", null, false);
            level.containerPrefab.AddComponent<Image>();
            level.containerPrefab.AddComponent<SequenceContainer>();
            level.elementPrefab = Make("Element", null, false);
            level.elementPrefab.AddComponent<Image>();
            level.elementPrefab.AddComponent<SequenceElementScript>();
        }
        else
        {
            Make("TargetPlaces", game.lvlPrefab);
            // InfluenceLevelScript reaches the light as GetChild(0).GetChild(0), so Frame must be
            // the switch's first child and Light must be Frame's first child.
            GameObject element = Make("Switch", null, false);
            element.AddComponent<Button>();
            Make("Light", Make("Frame", element));
            InfluenceElement influence = element.AddComponent<InfluenceElement>();
            influence.shadowPrefab = Make("Shadow", null, false);
            influence.shadowPrefab.AddComponent<Image>();
            influence.shadowPrefab.AddComponent<ShadowScript>();
            game.lvlPrefab.AddComponent<InfluenceLevelScript>().elementPrefab = element;
        }
    }
}
