/*
 * Builds or refreshes the fifteen level buttons of one world. Each button's lock and click action
 * follow the saved unlock flag of its level: open levels load, and locked ones ask GameController
 * to unlock them. The UnlockAll button is rewired to offer all still-locked levels together.
 * Buttons are children named 1 to 15, so calling SetUnlockedLevels again reuses them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Classes;

/// <summary>
/// The 15 level buttons of one world of one mode, and its "UnlockAll" button.
/// </summary>
public class LevelsContainerScript : MonoBehaviour
{
    public GameController.GameModes mode;
    public string worldId;

    public void SetUnlockedLevels()
    {
        List<int> locked = new List<int>();
        for (int i = 1; i <= 15; i++)
        {
            UnlockLevelClass level = new UnlockLevelClass { mode = mode, worldId = worldId, level = i, price = 1 };
            // An existing child named by the number is reused; only a missing one is cloned from
            // levelButtonPrefab and labelled.
            Transform button = transform.Find(i.ToString());
            if (button == null)
            {
                button = Instantiate(GameController.Instance.levelButtonPrefab, transform, false).transform;
                button.gameObject.name = i.ToString();
                button.GetChild(0).GetComponent<Text>().text = i.ToString();
            }
            // A level counts as open only when its key holds exactly 1, and a missing key reads as
            // 0.
            bool isOpen = PlayerPrefs.GetInt(level.PlayerPrefsString, 0) == 1;
            button.Find("Lock").gameObject.SetActive(!isOpen);
            Button b = button.GetComponent<Button>();
            // Old listeners are cleared first so that repeated calls don't stack actions. level is
            // a new object on each pass, so every lambda keeps its own.
            b.onClick.RemoveAllListeners();
            if (isOpen)
                b.onClick.AddListener(() => { GameController.LoadLevel((int)mode, worldId, level.level); });
            else
            {
                b.onClick.AddListener(() => { GameController.Instance.UnlockLevelAsk(level); });
                locked.Add(i);
            }
        }
        // The world offer lists only the levels locked right now, at a fixed price of 10 against 1
        // per level; with every level open, levels is empty.
        UnlockWorldClass world = new UnlockWorldClass { mode = mode, worldId = worldId, levels = locked.ToArray(), price = 10 };
        Button unlockAll = transform.Find("UnlockAll").GetComponent<Button>();
        unlockAll.onClick.RemoveAllListeners();
        unlockAll.onClick.AddListener(() => { GameController.Instance.UnlockWorldAsk(world); });
    }
}
