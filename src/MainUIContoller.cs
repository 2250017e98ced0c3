/*
 * Keeps the most recently awoken instance in Instance for static use: SwitchScrolling turns its
 * ScrollRect on or off, and GameFinished hands over to InGameController. Each frame, the daily
 * reward label, when set, shows the amount after a ¢ sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUIContoller : MonoBehaviour
{
    public static MainUIContoller Instance;
    public ScrollRect scrollRect;
    public Text dailyRewardText;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (dailyRewardText)
            dailyRewardText.text = "¢" + GameController.Instance.DailyRewardAmount;
    }

    public static void SwitchScrolling(bool b)
    {
        Instance.scrollRect.enabled = b;
    }

    public void GameFinished()
    {
        InGameController.Instance.ChangeLevel();
    }
}
