/*
 * Sets a costume cell's state label and talent bonus label from the state that the cell computed.
 * It also keeps that state so ShowStateSimpleInfo can warn about a league lock. The label text is
 * written even in states where the label stays hidden.
 */
using UnityEngine;

public class CharacterCostumeState : MonoBehaviour
{
    public UILabel labelState;
    public UILabel labelTalentPoint;

    private DefsCostume.COSTUME_STATE _state;

    public void UpdateCostumeState(DefsCostume.COSTUME_STATE state, MasterData.MasterShop_Costume costumeInfo)
    {
        this._state = state;

        switch (this._state)
        {
            case DefsCostume.COSTUME_STATE.LockedByLeague:
                this.labelState.gameObject.SetActive(true);

                // Shows the name of the league that unlocks the costume; if that league is not in
                // the master table, the label keeps its previous text.
                var leagueInfo = MasterTable.Instance.GetMasterLeagueInfo(costumeInfo.UnlockLeague);

                if (leagueInfo != null)
                {
                    this.labelState.text = Localization.Get(leagueInfo.LocalLeagueName);
                }

                // The talent bonus is shown only when it is not zero; for example, TalentPoint 3
                // reads "+3".
                this.labelTalentPoint.gameObject.SetActive(costumeInfo.TalentPoint != 0);
                this.labelTalentPoint.text = string.Format("+{0}", costumeInfo.TalentPoint);

                break;
            case DefsCostume.COSTUME_STATE.UnLocked:
                this.labelState.gameObject.SetActive(false);
                this.labelState.text = DefsString.ToCurrencyString((DefsShop.CURRENCY_TYPE)costumeInfo.PriceType, costumeInfo.Price);

                this.labelTalentPoint.gameObject.SetActive(costumeInfo.TalentPoint != 0);
                this.labelTalentPoint.text = string.Format("+{0}", costumeInfo.TalentPoint);

                break;
            case DefsCostume.COSTUME_STATE.Equipped:
                this.labelState.gameObject.SetActive(false);
                this.labelState.text = Localization.Get("Label_Equip");

                this.labelTalentPoint.gameObject.SetActive(false);
                break;
            // Purchased hides both labels and leaves the state label's text unchanged.
            case DefsCostume.COSTUME_STATE.Purchased:
                this.labelState.gameObject.SetActive(false);

                this.labelTalentPoint.gameObject.SetActive(false);
                break;
        }
    }

    public void ShowStateSimpleInfo()
    {
        var state = this._state;
        switch (state)
        {
            case DefsCostume.COSTUME_STATE.LockedByLeague:
                // The warning reuses labelState.text, which for a locked costume holds the league
                // name set in UpdateCostumeState.
                SimpleInfoPopup.ShowSimpleInfo(
                    Localization.Format("Label_Simple_Info_Msg_Lock_By_Something", new string[] { labelState.text }),
                    SimpleInfoPopupData.SimpleInfoType.Warning);
                break;
            default:
                break;
        }
    }
}
