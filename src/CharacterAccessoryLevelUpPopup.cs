/*
 * Shows an accessory's card and stat differences. The open data is the accessory id as a boxed
 * uint. The card is created once under pivotAccCard and reused on later opens.
 */
using System;

public class CharacterAccessoryLevelUpPopup : PopupBase
{
    public CharacterAccessoryCard prefabAccCard;
    public UnityEngine.Transform pivotAccCard;
    public CharacterAccessoryStatDiff accStatDiff;

    private CharacterAccessoryCard loadedAccCard = null;

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);
        uint currentAccId = (uint)data;
        if (loadedAccCard == null)
            loadedAccCard = PluginUtil.Instantiate(prefabAccCard, pivotAccCard) as CharacterAccessoryCard;

        // The false argument is passed here, where the equip popup passes true for the same call.
        loadedAccCard.UpdateMyAccessoryCard(currentAccId, false);
        accStatDiff.UpdateCharacterAccessory(currentAccId);
    }
}
