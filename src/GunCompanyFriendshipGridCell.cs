/*
 * Shows one friendship level in GunCompanyFriendshipGrid, locked or unlocked by comparing it with
 * the user's current level for that company. Only one cell shows its selection frame and
 * description at a time: a click sends Select(false) to every sibling before selecting itself.
 */
using Singleton;
using UnityEngine;

public class GunCompanyFriendshipGridCell : GridCellBase
{
	public UILabel labellevel;
	public UILabel labelDesc;
	public UISprite spriteIcon;
	public GameObject objectSelect;
	public ObjectSelector lockSelector;

	[HideInInspector]
	public Color unLockColor;
	[HideInInspector]
	public Color lockColor;

	private MasterData.MasterGunCompanyFriendShip currentFriendship;
	private MasterData.GunCompanyFriendshipInfo friendshipInfo;

	protected override void UpdateCellData(object data)
	{
		currentFriendship = data as MasterData.MasterGunCompanyFriendShip;

		labellevel.text = DefsString.ToLevelString( currentFriendship.FriendshipLevel );

		friendshipInfo = LocalUserData.Instance.GetGunCompanyFriendship( currentFriendship.GunCompanyID_TGunCompany_ID );
		spriteIcon.spriteName = currentFriendship.Icon_Rsprite;

		// The row is unlocked once the user's level reaches its level, e.g. user level 3 unlocks
		// rows 1 to 3. Selector index 1 means unlocked, 0 means locked.
		if (friendshipInfo.gun_company_friendship_level >= currentFriendship.FriendshipLevel)
		{
			labellevel.color = unLockColor;
			spriteIcon.GrayScale( false );
			lockSelector.Select( 1 );
		}
		else
		{
			labellevel.color = lockColor;
			spriteIcon.GrayScale( true );
			lockSelector.Select( 0 );
		}

		// The lock indicator is hidden only while the grid's cell list is empty.
		lockSelector.gameObject.SetActive( grid.cellList.Count == 0 ? false : true );
		Select( false );
	}

	public void Select(bool value)
	{
		objectSelect.SetActive( value );

		if (value)
		{
			// The row's Desc is a format string filled with its StatBonus. The text colour follows
			// the same lock rule as the level label.
			labelDesc.text = Localization.Format( currentFriendship.Desc, currentFriendship.StatBonus);

			if (friendshipInfo.gun_company_friendship_level >= currentFriendship.FriendshipLevel)
			{
				labelDesc.color = unLockColor;
			}
			else
			{
				labelDesc.color = lockColor;
			}
		}
	}

	public void OnClickCell()
	{
		for (int i = 0; i < this.transform.parent.childCount; i++)
		{
			this.transform.parent.GetChild( i ).SendMessage( "Select", false, SendMessageOptions.DontRequireReceiver );
		}

		Select( true );
	}
}
