/*
 * Renders one member collection: its name, objective, bonus text and icon, the required members in
 * a grid, and a collect button with a red dot. One overload shows a single collection id. The
 * other takes a slot and its ordered list of levels, picks the first level above the player's
 * saved level, and switches to a completed view when none is left. Member cells in the grid also
 * call DisableCollect to turn the button off when a required member is missing or too low.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemberCollectionInfo : MonoBehaviour
{
    public enum DisableCollectType
    {
        NotDisable,
        LackOfMember,
        NotEnoughLevel,
        AlreadyComplete
    }

    public GridBase memberGrid;
    public UILabel labelName;
    public UILabel labelObjective;
    public UILabel labelFunc;
    public UIButton buttonCollect;
    public GameObject objectRedDot;
    public UISprite spriteFuncIcon;
    public GameObject objectOnGoing;
    public GameObject objectCompleted;

    //보상수령시 띄우는 보상정보
    public UILabel RewardlabelFunc;
    public UISprite RewardspriteFuncIcon;

    /// <summary>
    /// Set only when a collection to work toward is shown; the completed branch leaves it
    /// unchanged.
    /// </summary>
    uint _collectionID;
    public uint CollectionID { get { return _collectionID; } }

    public MasterData.MasterMemberCollection Master
    {
        get
        {
            // The master record is looked up again on each access rather than cached.
            return MasterTable.Instance.GetMasterMemberCollection(CollectionID);
        }
    }

    public void UpdateMemberCollection(uint collectionID)
    {
        MasterData.MasterMemberCollection memberCollection = MasterTable.Instance.GetMasterMemberCollection(collectionID);
        if (memberCollection == null)
            return;

        _collectionID = memberCollection.CollectionID;

        labelName.text = Localization.Get(memberCollection.Name);
        labelObjective.text = Localization.Format("Code_Member_Collection_Objective", memberCollection.MemberLevel1);
        // The Func string serves both as a localization format key and as the icon sprite name.
        labelFunc.text = Localization.Format(memberCollection.Func, memberCollection.Value);
        //리워드 정보
        RewardlabelFunc.text = labelFunc.text;
       
        spriteFuncIcon.spriteName = memberCollection.Func;
        //리워드 정보
        RewardspriteFuncIcon.spriteName = memberCollection.Func;
       
        List<MemberCollectionMemberInfoCellData> memberList = memberCollection.GetMemberList();
        memberGrid.UpdateCells(memberList);
    }

    public void UpdateMemberCollection(uint slot , List<MasterData.MasterMemberCollection> slotList)
    {
        // A null result means every level in the slot is done.
        MasterData.MasterMemberCollection memberCollection = _GetNextMemberCollectionInfo(slot , slotList);
        if (memberCollection == null)
        {
            // The last entry supplies the name, objective and member grid for the completed view.
            memberCollection = slotList[slotList.Count - 1];
            labelFunc.text = Localization.Get("Label_MemberCollectionComplete");
            objectOnGoing.SetActive(false);
            objectCompleted.SetActive(true);
            DisableCollect(true);
            spriteFuncIcon.gameObject.SetActive(false);
        }
        else
        {
            _collectionID = memberCollection.CollectionID;
            labelFunc.text = Localization.Format(memberCollection.Func, memberCollection.Value);
            //리워드 정보
            RewardlabelFunc.text = labelFunc.text;
            
            objectOnGoing.SetActive(true);
            objectCompleted.SetActive(false);
            // The button is re-enabled before the grid update, so member cells can still turn it
            // off while UpdateCells runs.
            DisableCollect(false);
            spriteFuncIcon.gameObject.SetActive(true);
            spriteFuncIcon.spriteName = memberCollection.Func;
            //리워드 정보
            RewardspriteFuncIcon.spriteName = memberCollection.Func;
        }

        labelName.text = Localization.Get(memberCollection.Name);
        labelObjective.text = Localization.Format("Code_Member_Collection_Objective", memberCollection.MemberLevel1);

        List<MemberCollectionMemberInfoCellData> memberList = memberCollection.GetMemberList();
        memberGrid.UpdateCells(memberList);
    }

    MasterData.MasterMemberCollection _GetNextMemberCollectionInfo(uint slot , List<MasterData.MasterMemberCollection> slotList)
    {
        // Without saved progress the first level is next; otherwise the first entry whose Level
        // exceeds the saved level is returned, e.g. a saved level of 2 with levels 1, 2, 3 picks
        // 3.
        MasterData.WASObject_MemberCollection m = Singleton.Singleton<LocalUserData>.Instance.GetMemberCollectionInfo(slot);
        if (m == null)
        {
            return slotList[0];
        }
        else
        {
            for (int i = 0; i < slotList.Count; ++i)
            {
                if (m.collection_level < slotList[i].Level)
                {
                    return slotList[i];
                }
            }
        }

        return null;
    }

    public void DisableCollect(bool disable)
    {
        if (disable)
        {
            buttonCollect.gameObject.SetActive(false);
            spriteFuncIcon.alpha = 0.5f;
        }
        else
        {
            buttonCollect.gameObject.SetActive(true);
            spriteFuncIcon.alpha = 1.0f;
        }

        buttonCollect.isEnabled = !disable;
        // The red dot mirrors the enabled state, so it shows exactly when the button is active.
        objectRedDot.SetActive(buttonCollect.isEnabled);
    }
}
