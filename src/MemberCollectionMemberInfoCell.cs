/*
 * Grid cell showing one member that a collection requires. It builds a member card once from a
 * prefab and refreshes it with a member id and a required level. Owned members show normally, with
 * a New badge or an upgrade red dot. Unowned members show master data grayed out, with the gauge
 * and bingo icons hidden. The cell switches off the parent collection's collect button when the
 * member is missing or below the required level, and it never turns that button back on.
 */
using UnityEngine;
using MAFIA.Member;

public class MemberCollectionMemberInfoCell : GridCellBase
{
    public MemberCollectionInfo memberCollectionInfo;
    public MemberCard prefabMemberCard;
    public GameObject objectRedDot;
    public GameObject objectNew;

    MemberCard _loadedMemberCard;
    MemberCollectionMemberInfoCellData _memberInfoData;
    MasterData.Member _curMemberData;

    protected override void UpdateCellData(object data)
    {
        _memberInfoData = data as MemberCollectionMemberInfoCellData;

        // The card is created once per cell and kept when the grid reuses the cell for new data.
        if (null == _loadedMemberCard)
        {
            _loadedMemberCard = Instantiate(prefabMemberCard);
            _loadedMemberCard.transform.parent = transform;
            PluginUtil.InitLocalTransform(_loadedMemberCard.transform);
        }

        InitCollection(_memberInfoData);
    }

    public void InitCollection(MemberCollectionMemberInfoCellData collectionInfo)
    {
        _curMemberData = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(collectionInfo.memberID);

        // The label starts with the level the collection requires; for owned members, Init below
        // overwrites it with the member's own level.
        _loadedMemberCard.labelLevel.text = collectionInfo.memberLevel.ToString("N0");

        //NEW 
        objectRedDot.SetActive(false);
        objectNew.SetActive(false);

        if (null == _curMemberData)
        {   
            // Passing true turns the gauge on inside InitMaster; it is switched off again just
            // below.
            _loadedMemberCard.InitMaster(MasterTable.Instance.GetMasterMember(collectionInfo.memberID), true);

            _loadedMemberCard.spriteGrade.GrayScale(true);
            _loadedMemberCard.EnableGauge(false);

            // Bingo icons stay hidden for unowned members even when the master defines them.
            _loadedMemberCard.spriteBingo1.gameObject.SetActive(false);
            _loadedMemberCard.spriteBingo2.gameObject.SetActive(false);
            _loadedMemberCard.spriteBingo3.gameObject.SetActive(false);

            _loadedMemberCard.spritePortrait.GrayScale(true);

			// -- COLLETION -- 보유하지 않았을 땐 수집 버튼을 끈다.
			if( null != collectionInfo )
			{
				memberCollectionInfo.DisableCollect( true );
			}
        }       
        else
        {
                 
            _loadedMemberCard.Init(_curMemberData);

            _loadedMemberCard.spriteGrade.GrayScale(false);
            _loadedMemberCard.EnableGauge(true);

            _loadedMemberCard.spriteBingo1.gameObject.SetActive(_curMemberData.Master.Card1_TBingoCard_ID != 0);
            _loadedMemberCard.spriteBingo2.gameObject.SetActive(_curMemberData.Master.Card2_TBingoCard_ID != 0);
            _loadedMemberCard.spriteBingo3.gameObject.SetActive(_curMemberData.Master.Card3_TBingoCard_ID != 0);

            _loadedMemberCard.spritePortrait.GrayScale(false);

            // The New badge takes priority over the red dot, and the red dot also needs IsEnoughDM
            // to pass for the member's member_need_dm value.
            if (SLUD.CheckSavedNewDataAndRemove(DefsReward.RewardType.MEMBER, _curMemberData.member_master_id) == true)
            {
                objectNew.SetActive(true);
            }
            //강화가 가능하면 레드닷 출력.
            else if (_curMemberData.IsUpgradable && Singleton.Singleton<LocalUserData>.Instance.IsEnoughDM((uint)_curMemberData.member_need_dm))
            {
                objectRedDot.SetActive(true);
            }

			// -- COLLETION -- 보유 중인 멤버의 레벨이 보상에 필요한 멤버 레벨보다 낮을 때는 수집 버튼을 끈다
			// Ex) 보상에 설정된 레벨은 20인데, 현재 멤버레벨이 10.
			if( _curMemberData.member_level < collectionInfo.memberLevel
				&& null != collectionInfo )
			{
				memberCollectionInfo.DisableCollect( true );
			}
        }     
    }

    public void OnClickMemberCard()
    {
        // Opens the description popup by id whether or not the member is owned; that popup falls
        // back to master data.
        if (null != _memberInfoData)
        {
            PopupManager.Open<MemberDescriptionPopup>(_memberInfoData.memberID);
        }
    }
}

/// <summary>
/// Pair of a member master id and the member level the collection requires, in the form
/// GetMemberList returns.
/// </summary>
public class MemberCollectionMemberInfoCellData
{
    public uint memberID;
    public uint memberLevel;

    public MemberCollectionMemberInfoCellData(uint id, uint level)
    {
        memberID    = id;
        memberLevel = level;
    }
}
