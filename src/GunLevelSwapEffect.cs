/*
 * Plays the result animation of a level swap between two guns. GunSwapEffectData keeps each gun's
 * record from before the swap and looks up its current record by master id when it is built. It
 * then offers the pair as a high-level gun and a low-level gun, ordered by the before levels.
 * GunLevelSwapEffect.InitEffect must run first: it stores that data, resets the view, draws the
 * before icons and skill changes, and sends "NextAction" to the state machine. ActionLeftUI and
 * ActionRightUI animate the level label and count bar of the high and low gun from before to after
 * values, and ApplySwapDataLeft and ApplySwapDataRight switch the icons to the after records.
 */
using UnityEngine;

/// <summary>
/// Both after records are fetched in the constructor, so they hold whatever LocalUserData has at
/// the moment the object is built; GunLevelSwapPopup builds it inside the server success callback.
/// </summary>
public class GunSwapEffectData
{
    private MasterData.WAS_GunInfo BeforeGun1;
    private MasterData.WAS_GunInfo BeforeGun2;

    private MasterData.WAS_GunInfo AfterGun1;
    private MasterData.WAS_GunInfo AfterGun2;

    public GunSwapEffectData (MasterData.WAS_GunInfo _BeforeGun1, MasterData.WAS_GunInfo _BeforeGun2)
    {
        BeforeGun1 = _BeforeGun1;
        BeforeGun2 = _BeforeGun2;

        AfterGun1 = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo(BeforeGun1.gun_master_id);
        AfterGun2 = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo(BeforeGun2.gun_master_id);
    }

    /// <summary>
    /// Ties go to the second gun: with both guns at level 5, BeforeGun2 is the high one and
    /// BeforeGun1 the low one.
    /// </summary>
    public MasterData.WAS_GunInfo HighLevelBeforeGun
    {
        get { return BeforeGun1.gun_level > BeforeGun2.gun_level ? BeforeGun1 : BeforeGun2; }
    }

    public MasterData.WAS_GunInfo LowLevelBeforeGun
    {
        get { return BeforeGun1.gun_level > BeforeGun2.gun_level ? BeforeGun2 : BeforeGun1; }
    }

    /// <summary>
    /// The after properties test the before levels, with the same condition as the before
    /// properties, so HighLevelAfterGun is always the same gun as HighLevelBeforeGun, whatever its
    /// level is now.
    /// </summary>
    public MasterData.WAS_GunInfo HighLevelAfterGun
    {
        get { return BeforeGun1.gun_level > BeforeGun2.gun_level ? AfterGun1 : AfterGun2; }
    }

    public MasterData.WAS_GunInfo LowLevelAfterGun
    {
        get { return BeforeGun1.gun_level > BeforeGun2.gun_level ? AfterGun2 : AfterGun1; }
    }
}

public class GunLevelSwapEffect : MonoBehaviour
{
    public GunIcon HighLevelGun;
    public GunIcon LowLevelGun;
    public UIGrid Grid;
    public PlayMakerFSM Fsm;
    public GameObject DoneSprite;

    public UILabelAnimation LeftLevelLabel;
    public UIProgressBarAnimation LeftProgress;

    public UILabelAnimation RightLevelLabel;
    public UIProgressBarAnimation RightProgress;

    public GameObject LeftObjectUpgrade;
    public GameObject RightObjectUpgrade;

    public ObjectSelector LeftLevelGaugeSelector;
    public ObjectSelector RightLevelGaugeSelector;

    public ObjectSelector GradeEffectSelector;

    public GameObject LeftLevelEffect;
    public GameObject RightLevelEffect;

    public GunSkillUI LeftSkillUI;
    public GunSkillUI RightSkillUI;

    /// <summary>
    /// Set only by InitEffect; every other method of this class reads it, so none of them may run
    /// before InitEffect.
    /// </summary>
    private GunSwapEffectData Data;

    public void InitEffect (GunSwapEffectData _data)
    {
        Data = _data;

        DoneSprite.SetActive(false);

        HighLevelGun.transform.localPosition = Vector3.zero;
        LowLevelGun.transform.localPosition = Vector3.zero;

        if (LeftLevelEffect != null && RightLevelEffect != null)
        {
            LeftLevelEffect.SetActive(false);
            RightLevelEffect.SetActive(false);
        }

        Grid.Reposition();

        HighLevelGun.UpdateGunIcon(Data.HighLevelBeforeGun);
        LowLevelGun.UpdateGunIcon(Data.LowLevelBeforeGun);

        // The skill slot shows the after skill, while UpdateSKillChange is given the after master
        // data first and the before master data second.
        LeftSkillUI.UpdateGunSkill(Data.HighLevelAfterGun.SkillID);
        LeftSkillUI.UpdateSKillChange(Data.HighLevelAfterGun.MasterGun, Data.HighLevelBeforeGun.MasterGun);

        RightSkillUI.UpdateGunSkill(Data.LowLevelAfterGun.SkillID);
        RightSkillUI.UpdateSKillChange(Data.LowLevelAfterGun.MasterGun, Data.LowLevelBeforeGun.MasterGun);

        // The grade is one-based here: the grade cast to int, minus one, is the selector index, so
        // grade 1 picks entry 0. Only the low gun's grade is used, because the swap picker in
        // GunSelectPopup lists only guns of the base gun's grade.
        GradeEffectSelector.Select(((int)Data.LowLevelBeforeGun.GunGrade) - 1);

        // The event goes out only after the icons, skills and grade effect are set, so the state
        // machine starts from a complete view.
        Fsm.SendEvent("NextAction");
    }

    public void ActionLeftUI ()
    {
        LeftObjectUpgrade.SetActive(false);
        LeftLevelGaugeSelector.Select(0);
        // The bar maximum is the larger of the stored maximum and the current count, so a count
        // above the maximum still fits on the bar: max 10 with count 12 gives 12.
        uint _before_max = Data.HighLevelBeforeGun.gun_max_count >= Data.HighLevelBeforeGun.gun_count ? Data.HighLevelBeforeGun.gun_max_count : Data.HighLevelBeforeGun.gun_count;
        // The level effect object is optional, and it is switched on only once the label has
        // finished moving to the after level.
        LeftLevelLabel.SetValue(Data.HighLevelBeforeGun.gun_level, Data.HighLevelAfterGun.gun_level, true, () =>
        {
            if (LeftLevelEffect != null)
            {
                LeftLevelEffect.SetActive(true);
            }
        });

        // The bar animates in two stages: first from the before count down to 0 on the before
        // maximum, then, in the completion callback, from 0 up to the after count on the after
        // maximum.
        LeftProgress.SetValue(Data.HighLevelBeforeGun.gun_count, 0, _before_max, true, () =>
        {
            uint _after_max = Data.HighLevelAfterGun.gun_max_count >= Data.HighLevelAfterGun.gun_count ? Data.HighLevelAfterGun.gun_max_count : Data.HighLevelAfterGun.gun_count;
            LeftProgress.SetValue(0, Data.HighLevelAfterGun.gun_count, _after_max, true);
        });
    }

    public void ActionRightUI ()
    {
        RightObjectUpgrade.SetActive(false);
        RightLevelGaugeSelector.Select(0);
        // Same rule as the left side: max 10 with count 12 gives 12.
        uint _before_max = Data.LowLevelBeforeGun.gun_max_count >= Data.LowLevelBeforeGun.gun_count ? Data.LowLevelBeforeGun.gun_max_count : Data.LowLevelBeforeGun.gun_count;
        RightLevelLabel.SetValue(Data.LowLevelBeforeGun.gun_level, Data.LowLevelAfterGun.gun_level, true, () =>
        {
            if (RightLevelEffect != null)
            {
                RightLevelEffect.SetActive(true);
            }
        });

        RightProgress.SetValue(Data.LowLevelBeforeGun.gun_count, 0, _before_max, true, () =>
        {
            uint _after_max = Data.LowLevelAfterGun.gun_max_count >= Data.LowLevelAfterGun.gun_count ? Data.LowLevelAfterGun.gun_max_count : Data.LowLevelAfterGun.gun_count;
            RightProgress.SetValue(0, Data.LowLevelAfterGun.gun_count, _after_max, true);
        });
    }

    /// <summary>
    /// Calls the label and bar animations' OnDisable directly before switching the icon to the high
    /// gun's after record.
    /// </summary>
    public void ApplySwapDataLeft ()
    {
        LeftLevelLabel.OnDisable();
        LeftProgress.OnDisable();

        HighLevelGun.UpdateGunIcon(Data.HighLevelAfterGun);
    }

    /// <summary>
    /// Mirror of ApplySwapDataLeft for the low gun.
    /// </summary>
    public void ApplySwapDataRight ()
    {
        RightLevelLabel.OnDisable();
        RightProgress.OnDisable();

        LowLevelGun.UpdateGunIcon(Data.LowLevelAfterGun);
    }
}
