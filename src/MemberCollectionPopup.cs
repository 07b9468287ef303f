/*
 * Shows the member collection grid and the four totals it grants to character and car health and
 * armor. Opening sets the money bar title, registers a back handler that returns to the lobby,
 * builds the grid from the classified master collection table and listens for member updates. Each
 * update refreshes the existing cells and the totals, and lights the upgrade effect if any total
 * reports a change. Only a fresh open hides that effect again.
 */
using System.Linq;
using UnityEngine;

public class MemberCollectionPopup : PopupBase
{
	public GridBase collectionGrid;
    public UIScrollView collectionScrollview;
    public MemberCollectionEffect characterHP;
	public MemberCollectionEffect characterArmor;
	public MemberCollectionEffect carHP;
	public MemberCollectionEffect carArmor;
	
	public GameObject upgradeEffect;

    private GAME_ZONE_TYPE _memberCollectionPrevZone;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.BackCurrency, Localization.Get("Label_MemberCollection")));
        _memberCollectionPrevZone = mfSceneManager.Instance.prevZone;
        // The back entry is keyed by this popup's id and sends the player to the lobby zone.
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBackButton));
		RadioStation.OnMemberUpdated += _UpdateUI;
        collectionScrollview.ResetPosition();
        _InitCollection();
        base.OnOpenEnter(data, callback);
    }

    public override void OnCloseEnd()
    {
        // Removes the member listener added on open.
        RadioStation.OnMemberUpdated -= _UpdateUI;
        base.OnCloseEnd();
    }

    public void OnBackButton()
    {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
    }

	private void _UpdateUI()
	{
		_UpdateCollection();
		_UpdateTotalBonus();
	}

    private void _InitCollection()
    {
        upgradeEffect.SetActive(false);
        // Clears the cells from a previous opening before adding one cell per collection entry.
        collectionGrid.ClearChilds();
        collectionGrid.repositionImmediately = true;
		collectionGrid.AddCells(MasterTableClassified.Instance.master_member_collection_classified.ToArray());
        collectionGrid.ResetPosition();
    }
    
    private void _UpdateCollection()
    {
        // Refreshes the existing cells in place rather than rebuilding them as _InitCollection
        // does.
        collectionGrid.UpdateCells(MasterTableClassified.Instance.master_member_collection_classified.ToArray());
    }

	private void _UpdateTotalBonus()
	{
		bool isEffect = false;
		// The non-short-circuit |= makes all four effects update even after one has already
		// reported true.
		isEffect |= characterHP.UpdateEffect();
		isEffect |= characterArmor.UpdateEffect();
		isEffect |= carHP.UpdateEffect();
		isEffect |= carArmor.UpdateEffect();
		if(isEffect)
		{
			upgradeEffect.SetActive(true);
		}
	}

}
