using System;

/// <summary>
/// One language's texts. Line breaks are stored as the two characters \n.
/// </summary>
[Serializable]
public class LangStrings
{
    public string Language, OpenLevelForCoins, OpenWorldForCoins, NotEnoughCoins, GetCoins, UnlockAll, TapToPlay,
        WatchVideo, BuyCoins, AdsWillBeRemoved, OtherGames, CurrentBalance, Yes, No, YouEarned, Oops,
        NoRewardedAvailable, ShowHintForCoins, Congratulations, Menu, DoYouWantToMainMenu;
}
