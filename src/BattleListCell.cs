/*
 * Drives one cell of the battle-mode list, where the cell's data is a BattleListType value.
 * UpdateCellData stores the type and calls _UpdateUI. _UpdateUI loads the title, background and
 * description by type name. It then finds the matching guideData entry to decide between the
 * locked and unlocked look and the badges. For the Sponsor type, UpdateCellData also schedules
 * OnSponsorUpdate. That method refetches sponsor data and feeds the type back into UpdateCellData,
 * which schedules the next refresh.
 */
using MAFIA;
using UnityEngine;

public class BattleListCell : GridCellBase
{
    public UISprite spriteTitle;

    public UITexture textureBattle;

    public GameObject objectLock;

    public GameObject objectRedDot;

    public GameObject objectNew;

    public Material uidefaultMaterial;

    /// <summary>
    /// Entries are matched to the cell by their type field; each entry's guideList decides whether
    /// that mode is unlocked.
    /// </summary>
    public BattleUnlockData[] guideData;

    public BattleListAdditive additiveObject;

    public UILabel labelModeDesc;

    /// <summary>
    /// Created at most once per cell, from the first guideData entry whose type matches.
    /// </summary>
    private ContentsGuideChecker checker;

    private BattleListType _battleType;

    public BattleListType BattleType
    {
        get
        {
            return _battleType;
        }
    }

    protected override void UpdateCellData(object data)
    {
        _battleType = (BattleListType)data;
        _UpdateUI();

        if ( _battleType == BattleListType.Sponsor )
        {
            // Invoke takes a delay in seconds, so the refresh runs when the current sponsor's
            // remaining time runs out; its reply calls this method again and schedules the next
            // one.
            Invoke("OnSponsorUpdate", Singleton<LocalUserData>.Instance.CurrentSponsor.RemainTotalSec);
        }
    }
    void _UpdateUI()
    {
        // Asset and text keys are built from the enum name, e.g. Story gives
        // "UI_Common_Adventure_Titles_Story" and "UI_Adventure_Buttons_StoryBG".
        spriteTitle.spriteName = string.Format("UI_Common_Adventure_Titles_{0}", _battleType.ToString());
        textureBattle.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>("ui__texture", string.Format("UI_Adventure_Buttons_{0}BG", _battleType.ToString()), LoadedAssetType._Undefined);
        labelModeDesc.text = Localization.Get(string.Format("Label_Adventure_Desc_{0}", _battleType.ToString()));

        for (int i = 0; i < guideData.Length; ++i)
        {
            if (guideData[i].type == _battleType)
            {
                // Only the first guide in the entry is checked; the mode counts as open once that
                // guide is cleared or available.
                bool guide = guideData[i].guideList[0].Data.IsClear() || guideData[i].guideList[0].Data.IsGuideAvailable();

                if (guide)
                {
                    objectLock.SetActive(false);

                    textureBattle.SetGrayScale(false);

                    additiveObject.UpdateAdditive(_battleType);

                    if ( _battleType == BattleListType.Sponsor )
                    {
                        // For Sponsor, the "new" badge takes priority; the red dot for pending
                        // rewards shows only once the first open is no longer reported.
                        if ( SponsorBattleOpenUI.CheckFirstOpen() )
                        {
                            objectNew.SetActive(true);
                        }
                        else
                        {
                            objectNew.SetActive(false);
                            objectRedDot.SetActive(Singleton<LocalUserData>.Instance.HasSponsorReward());
                        }
                    }
                    else
                    {
                        if (_battleType == BattleListType.Story)
                        {
                            objectRedDot.SetActive(Singleton<ScenarioManager>.Instance.CheckStoryBoxOpen());
                            objectNew.SetActive(false);
                        }
                        else
                        {
                            objectRedDot.SetActive(false);
                            objectNew.SetActive(false);
                        }
                    }
                }
                else
                {
                    // A locked mode is shown greyed with lock visible and both badges hidden. If
                    // no entry matches the type, none of these objects are touched.
                    textureBattle.SetGrayScale(true);
                    objectRedDot.SetActive(false);
                    objectNew.SetActive(false);
                    objectLock.SetActive(true);
                }
            }
        }
        
        // The checker is kept across refreshes, so later calls with another type keep the checker
        // built for the first one.
        if (checker == null)
        {
            for (int i = 0; i < guideData.Length; ++i)
            {
                if (guideData[i].type == _battleType)
                {
                    ContentsGuideChecker.CreateChecker(gameObject, guideData[i].guideList, out checker);
                    break;
                }
            }
        }
    }

    public void OnClickCell()
    {
        // Selection is reported to the owning grid rather than handled here.
        grid.ProcessGridBaseEvent(this, GridBaseEvent.Select);
    }

    void OnSponsorUpdate()
    {
        WAS_GET_SPONSOR spon = new WAS_GET_SPONSOR();
        // The success handler runs the full cell update again, which also reschedules the next
        // sponsor refresh.
        spon.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            UpdateCellData(BattleListType.Sponsor);
        };
        spon.Send(true);
    }
}
