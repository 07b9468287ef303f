using System;
using System.Collections;
using MAFIA.Family;
using MasterData;
using Singleton;
using UnityEngine;

/// <summary>
/// One row of a guild list. It is shared by the rank, recommend and search lists and is reused as
/// the wrap content scrolls.
/// </summary>
public class WorldFamilyCell : MonoBehaviour
{
    public enum FamilyType
    {
        Search = 0,
        Recommand = 1,
        Rank = 2,
    }
    public UISprite background;
    public UILabel rank;
    public FamilyMark familyMark;
    public UILabel familyName;
    public UILabel familyLevel;
    public UILabel familyFame;
    public UILabel memberCount;
    public UILabel openType;

    private bool _isMyFamily = false;
    public bool IsMyFamily { get { return _isMyFamily; } }

    private FamilyType _familyType = FamilyType.Search;
    public FamilyType CellType { get { return _familyType; } }

    private WASObject_Family _curData;
    public WASObject_Family CurData { get { return _curData; } }

    public Action<WorldFamilyCell> selectCell;

    /// <summary>
    /// A negative delay skips the pop-in. Otherwise the background grows from zero to full scale
    /// over 0.2 seconds with the given delay.
    /// </summary>
    public void SetFamilyData(WASObject_Family info, FamilyType type, int rank, float delay)
    {
        _curData = info;
        _familyType = type;
        // rank 리스트는 scale 이펙트를 준다.
        if(0 <= delay)
        {
            Hashtable tempHash = new Hashtable();
            tempHash.Add("delay", delay);
            tempHash.Add("ease", LeanTweenType.easeOutBack);
            // Estimated time keeps the tween running while Time.timeScale is zero.
            tempHash.Add("useEstimatedTime", true);
            background.transform.localScale = Vector3.zero;
            // Cancels any running tween first, so a recycled cell never ends up with two scale
            // tweens on it.
            LeanTween.cancel(background.gameObject);
            LeanTween.scale(background.gameObject, Vector3.one, 0.2f, tempHash);
            this.Invoke("_UpdateTable", delay);
        }

        // _isMyFamily is never set to true in this class, so this path always draws the normal
        // background.
        SetFamilyData(rank, info, _isMyFamily);
    }

    /// <summary>
    /// 월드 패밀리 셀 정보 세팅
    /// </summary>
    public void SetFamilyData(int familyRank, WASObject_Family familyInfo, bool ours)
    {
        if (rank != null)
        {
            // The rank label is shown only for Rank cells, so the type must be set before this
            // runs.
            if (_familyType == FamilyType.Rank)
            {
                rank.gameObject.SetActive(true);
                rank.text = familyRank.ToString();
            }
            else
            {
                rank.gameObject.SetActive(false);
            }
        }
        familyName.text = familyInfo.family_name;
        familyFame.text = familyInfo.family_fame.ToString();
        memberCount.text = familyInfo.family_member_count.ToString() + "/" + Singleton<GlobalValue>.Instance.family_max_member_count.ToString();
        // The level line is only updated when the region code resolves, so an unknown region
        // leaves the previous text in place.
        MasterFamilyRegion curRegion = MasterTable.Instance.GetMasterFamilyRegion(familyInfo.family_local);
        if (curRegion != null)
        {
            familyLevel.text = string.Format("{0} ({1})",
                Localization.Format("Code_Level", familyInfo.family_level), curRegion.Code3);
        }
        familyMark.SetFamilyMark(familyInfo.family_mark_master_id);
        if (ours == false)
        {
            background.spriteName = "Family_Members_Pop_Field_Bg";
        }
        else
        {
            background.spriteName = "Family_Members_Pop_Field_Me_Bg";
        }
        // Join types without a case here keep whatever openType text the cell had before.
        switch ((FamilyJoinType)familyInfo.family_join_type)
        {
            case FamilyJoinType.Public:
                openType.text = Localization.Get("Label_Family_Public"); // 가입 정책에 따라 텍스트 변경: 공개
                break;

            case FamilyJoinType.Closed:
                openType.text = Localization.Get("Label_Family_Close");// 가입 정책에 따라 텍스트 변경: 비공개
                break;

            case FamilyJoinType.Limit_Local:
                openType.text = Localization.Get("Label_Family_Local");   // 가입 정책에 따라 텍스트 변경: 마을제한
                break;
        }
    }

    /// <summary>
    /// Button hook that forwards the click to the list owner. It does nothing if no handler is
    /// assigned.
    /// </summary>
    public void ShowFamilyInfo()
    {
        if (selectCell != null)
        {
            selectCell(this);
        }
    }
}
