/*
 * Fills three labels with the master league's user experience, DM and season gem rewards, each
 * formatted with "N0" (12345 becomes "12,345" in an English culture) and wrapped in the
 * "Code_Add_Value" localized format.
 */
using MAFIA;
using Singleton;

public class PvPBattleHelpPopup : PopupBase
{
    public UILabel labelExp;
    public UILabel labelDM;
    public UILabel labelGem;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);

        labelExp.text = string.Format("{0}", Localization.Format("Code_Add_Value", Singleton<LocalUserData>.Instance.league.MasterLeague.RewardUserExp.ToString("N0")));
        labelDM.text = string.Format("{0}", Localization.Format("Code_Add_Value", Singleton<LocalUserData>.Instance.league.MasterLeague.RewardDM.ToString("N0")));

        labelGem.text = string.Format("{0}", Localization.Format("Code_Add_Value", Singleton<LocalUserData>.Instance.league.MasterLeague.SeasonRewardGem.ToString("N0")));
    }
}
