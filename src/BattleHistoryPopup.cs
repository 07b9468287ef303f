/*
 * Shows a battle result screen comparing the local user with the opponent. Opening stores the
 * BattleHistoryPopupData and resets the grid, gauge and win/lose selector; the two history records
 * are read only once the open has finished, filling labels, animating the damage gauge and
 * building paired damage rows. Records are matched to sides by comparing the first record's user
 * id with the local account. BuildString formats level-and-name text without a level for PVP
 * challenge battles and with a localized level format otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MafiaPacket;
using System.Linq;

public class BattleHistoryPopup : PopupBase
{
    public UISlider damageGauge;

    public UILabel playTime;

    public ObjectSelector resultSelector;

    public BattleHistoryUserInfo myInfo;

    public UILabel myTotalDamageLabel;

    public UILabel myCharacterLabel;

    public UILabel myCarLabel;

    public BattleHistoryUserInfo opponentInfo;

    public UILabel opponentTotalDamageLabel;

    public UILabel opponentCharacterLabel;

    public UILabel opponentCarLabel;

    public GridBase grid;

    private BattleHistoryPopupData _curData;

    /// <summary>
    /// Per-side damage rows, emptied in Init and filled by AddDamageInfoCells.
    /// </summary>
    private List<Damageinfo> myDamageInfos = new List<Damageinfo>();

    private List<Damageinfo> opponentDamageInfos = new List<Damageinfo>();

    public override void OnOpenEnter(object data, Action callback)
    {
        _curData = (data as BattleHistoryPopupData);
        // Init reads _curData, so data must be a BattleHistoryPopupData; any other type leaves it
        // null.
        Init();
        base.OnOpenEnter(data, callback);
    }

    public override void OnOpenEnd()
    {
        // Fills the grid only after opening ends; Init has already emptied it.
        _UpdateGrid();
    }

    public void Init()
    {
        grid.ClearChilds();
        grid.ResetPosition();
        // 0.5 is the midpoint the gauge animation starts from.
        damageGauge.value = 0.5f;
        myDamageInfos.Clear();
        opponentDamageInfos.Clear();
        // Selector index 0 shows the win state, 1 the loss state.
        resultSelector.Select(_curData.isMyWin ? 0 : 1);
    }

    private void _UpdateGrid()
    {
        _UpdateCellData(_curData.histories);
    }

    private void _UpdateCellData(List<MafiaPacket.BattleHistory> histories)
    {
        // Exactly two records, one per player, are required; otherwise nothing is filled in.
        if (histories.Count != 2)
        {
            MafiaDebug.Debug.LogError("Not match battle history!!");
            return;
        }
        playTime.text = "0:00";
        // Play time comes from the first record: 125 seconds gives 2:05, while zero or less keeps
        // 0:00.
        if (0 < histories[0].nPlaytimeSec)
        {
            int minutes = histories[0].nPlaytimeSec / 60;
            int seconds = histories[0].nPlaytimeSec % 60;
            playTime.text = $"{minutes}:{seconds.ToString("D2")}";
        }
        myInfo.Init(BuildString((int)Singleton<LocalUserData>.Instance.user_level, Singleton<LocalUserData>.Instance.user_nickname), Singleton<LocalUserData>.Instance.family);
        opponentInfo.Init(BuildString((int)Singleton<EnemyUserData>.Instance.user_level, Singleton<EnemyUserData>.Instance.user_nickname), Singleton<EnemyUserData>.Instance.family);
        // Sum of both sides, used as the denominator of the gauge ratio.
        float totalDamage = histories[0].nTotalDmg + histories[1].nTotalDmg;
        // If the first record belongs to the local account it is mine; otherwise the second record
        // is taken as mine.
        if (Singleton<LocalUserData>.Instance.account_idx == histories[0].nUserId)
        {
            myTotalDamageLabel.text = histories[0].nTotalDmg.ToString("N0");
            opponentTotalDamageLabel.text = histories[1].nTotalDmg.ToString("N0");
            myCharacterLabel.text = BuildString(histories[0].nShooterLevel, Singleton<LocalUserData>.Instance.selectedShooter.Master.Local_Name);
            myCarLabel.text = BuildString(histories[0].nCarLevel, Singleton<LocalUserData>.Instance.selectedCar.MasterCar.GetCarName());
            opponentCharacterLabel.text = BuildString(histories[1].nShooterLevel, Singleton<EnemyUserData>.Instance.selectedShooter.Master.Local_Name);
            opponentCarLabel.text = BuildString(histories[1].nCarLevel, Singleton<EnemyUserData>.Instance.selectedCar.MasterCar.GetCarName());
            AddDamageInfoCells(histories, 0, 1, totalDamage);
        }
        else
        {
            myTotalDamageLabel.text = histories[1].nTotalDmg.ToString("N0");
            opponentTotalDamageLabel.text = histories[0].nTotalDmg.ToString("N0");
            myCharacterLabel.text = BuildString(histories[1].nShooterLevel, Singleton<LocalUserData>.Instance.selectedShooter.Master.Local_Name);
            myCarLabel.text = BuildString(histories[1].nCarLevel, Singleton<LocalUserData>.Instance.selectedCar.MasterCar.GetCarName());
            opponentCharacterLabel.text = BuildString(histories[0].nShooterLevel, Singleton<EnemyUserData>.Instance.selectedShooter.Master.Local_Name);
            opponentCarLabel.text = BuildString(histories[0].nCarLevel, Singleton<EnemyUserData>.Instance.selectedCar.MasterCar.GetCarName());
            AddDamageInfoCells(histories, 1, 0, totalDamage);
        }
    }

    /// <summary>
    /// Eases from 0.5 to the target over 0.8 seconds of unscaled time, so time-scale changes don't
    /// affect it; the clamp keeps the ease input within 0 to 1 and the last line pins the exact
    /// target.
    /// </summary>
    private IEnumerator _UpdateUserDamageGauge(float to)
    {
        float from = 0.5f;
        float time = 0f;
        float duration = 0.8f;
        while (time <= duration)
        {
            time += UnityEngine.Time.unscaledDeltaTime;
            damageGauge.value = LeanTween.easeOutQuart(from, to, UnityEngine.Mathf.Clamp01(time / duration));
            yield return null;
        }
        damageGauge.value = to;
    }

    private void AddDamageInfoCells(List<MafiaPacket.BattleHistory> histories, int myIndex, int opponentIndex, float totalDamage)
    {
        List<DamageInfoGridCellData> list = new List<DamageInfoGridCellData>();
        // Gauge target is my share of total damage: 300 of 1000 gives 0.3.
        StartCoroutine(_UpdateUserDamageGauge(histories[myIndex].nTotalDmg / totalDamage));
        float myTotalDamage = histories[myIndex].nTotalDmg;
        float opponentTotalDamage = histories[opponentIndex].nTotalDmg;
        // Each row adds shooter and car damage for one source; six rows per side are built: gun 1,
        // skill 1, gun 2, skill 2, grenade and driver.
        float myDamage = histories[myIndex].nTotalDmg_Shooter_1 + histories[myIndex].nTotalDmg_Car_1;
        string myTitle = BuildString(histories[myIndex].nGunLevel_1, MasterTable.Instance.GetMasterGunInfo((uint)histories[myIndex].nGunId_1).GetLocalName(), Localization.Format("CODE_AVG_HEAD", histories[myIndex].fAccuracy_rate_1, histories[myIndex].fHeadAccuracy_rate_1));
        float opponentDamage = histories[opponentIndex].nTotalDmg_Shooter_1 + histories[opponentIndex].nTotalDmg_Car_1;
        string opponentTitle = BuildString(histories[opponentIndex].nGunLevel_1, MasterTable.Instance.GetMasterGunInfo((uint)histories[opponentIndex].nGunId_1).GetLocalName(), Localization.Format("CODE_AVG_HEAD", histories[opponentIndex].fAccuracy_rate_1, histories[opponentIndex].fHeadAccuracy_rate_1));
        myDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_ShooterGun1, (uint)histories[myIndex].nGunId_1, myTitle, myDamage, myTotalDamage, histories[myIndex].nTotalDmg_Car_1));
        opponentDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_ShooterGun1, (uint)histories[opponentIndex].nGunId_1, opponentTitle, opponentDamage, opponentTotalDamage, histories[opponentIndex].nTotalDmg_Car_1));
        // Skill rows reuse the title of the gun built just before them, and the grenade and driver
        // rows reuse gun 2's title.
        myDamage = histories[myIndex].nTotal_Skill_dmg_Shooter_1 + histories[myIndex].nTotal_Skill_dmg_Car_1;
        opponentDamage = histories[opponentIndex].nTotal_Skill_dmg_Shooter_1 + histories[opponentIndex].nTotal_Skill_dmg_Car_1;
        myDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_Skill, (uint)histories[myIndex].nSkillId_1, myTitle, myDamage, myTotalDamage, histories[myIndex].nTotal_Skill_dmg_Car_1));
        opponentDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_Skill, (uint)histories[opponentIndex].nSkillId_1, opponentTitle, opponentDamage, opponentTotalDamage, histories[opponentIndex].nTotal_Skill_dmg_Car_1));
        myDamage = histories[myIndex].nTotalDmg_Shooter_2 + histories[myIndex].nTotalDmg_Car_2;
        myTitle = BuildString(histories[myIndex].nGunLevel_2, MasterTable.Instance.GetMasterGunInfo((uint)histories[myIndex].nGunId_2).GetLocalName(), Localization.Format("CODE_AVG_HEAD", histories[myIndex].fAccuracy_rate_2, histories[myIndex].fHeadAccuracy_rate_2));
        opponentDamage = histories[opponentIndex].nTotalDmg_Shooter_2 + histories[opponentIndex].nTotalDmg_Car_2;
        opponentTitle = BuildString(histories[opponentIndex].nGunLevel_2, MasterTable.Instance.GetMasterGunInfo((uint)histories[opponentIndex].nGunId_2).GetLocalName(), Localization.Format("CODE_AVG_HEAD", histories[opponentIndex].fAccuracy_rate_2, histories[opponentIndex].fHeadAccuracy_rate_2));
        myDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_ShooterGun2, (uint)histories[myIndex].nGunId_2, myTitle, myDamage, myTotalDamage, histories[myIndex].nTotalDmg_Car_2));
        opponentDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_ShooterGun2, (uint)histories[opponentIndex].nGunId_2, opponentTitle, opponentDamage, opponentTotalDamage, histories[opponentIndex].nTotalDmg_Car_2));
        myDamage = histories[myIndex].nTotal_Skill_dmg_Shooter_2 + histories[myIndex].nTotal_Skill_dmg_Car_2;
        opponentDamage = histories[opponentIndex].nTotal_Skill_dmg_Shooter_2 + histories[opponentIndex].nTotal_Skill_dmg_Car_2;
        myDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_Skill, (uint)histories[myIndex].nSkillId_2, myTitle, myDamage, myTotalDamage, histories[myIndex].nTotal_Skill_dmg_Car_2));
        opponentDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_Skill, (uint)histories[opponentIndex].nSkillId_2, opponentTitle, opponentDamage, opponentTotalDamage, histories[opponentIndex].nTotal_Skill_dmg_Car_2));
        myDamage = histories[myIndex].nTotal_GrenadeDmg_Shooter + histories[myIndex].nTotal_GrenadeDmg_Car;
        opponentDamage = histories[opponentIndex].nTotal_GrenadeDmg_Shooter + histories[opponentIndex].nTotal_GrenadeDmg_Car;
        myDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_Skill, BattleHistoryUI.DefsBattleHistory.grenadeSkill, myTitle, myDamage, myTotalDamage, histories[myIndex].nTotal_GrenadeDmg_Car));
        opponentDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_Skill, BattleHistoryUI.DefsBattleHistory.grenadeSkill, opponentTitle, opponentDamage, opponentTotalDamage, histories[opponentIndex].nTotal_GrenadeDmg_Car));
        myDamage = histories[myIndex].nTotal_DriverDmg_Shooter + histories[myIndex].nTotal_DriverDmg_Car;
        opponentDamage = histories[opponentIndex].nTotal_DriverDmg_Shooter + histories[opponentIndex].nTotal_DriverDmg_Car;
        myDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_Skill, BattleHistoryUI.DefsBattleHistory.driverSkill, myTitle, myDamage, myTotalDamage, histories[myIndex].nTotal_DriverDmg_Car));
        opponentDamageInfos.Add(new Damageinfo(BattleHistoryUI.BattleHistoryType.Damage_Skill, BattleHistoryUI.DefsBattleHistory.driverSkill, opponentTitle, opponentDamage, opponentTotalDamage, histories[opponentIndex].nTotal_DriverDmg_Car));
        // Rows with a zero totalRatio are dropped, then each side is sorted largest first, since
        // x2 is compared against x1.
        myDamageInfos.RemoveAll((Damageinfo x) => x.totalRatio == 0f);
        opponentDamageInfos.RemoveAll((Damageinfo x) => x.totalRatio == 0f);
        myDamageInfos.Sort((Damageinfo x1, Damageinfo x2) => x2.totalRatio.CompareTo(x1.totalRatio));
        opponentDamageInfos.Sort((Damageinfo x1, Damageinfo x2) => x2.totalRatio.CompareTo(x1.totalRatio));
        // Row count is the longer side; the shorter side gets null in the extra rows, e.g. 4 mine
        // and 2 opponent rows give 4 rows with the last two lacking an opponent cell.
        int rowCount = (myDamageInfos.Count > opponentDamageInfos.Count) ? myDamageInfos.Count : opponentDamageInfos.Count;
        for (int i = 0; i < rowCount; i++)
        {
            if (i >= myDamageInfos.Count)
            {
                list.Add(new DamageInfoGridCellData(null, opponentDamageInfos[i]));
            }
            else if (i >= opponentDamageInfos.Count)
            {
                list.Add(new DamageInfoGridCellData(myDamageInfos[i], null));
            }
            else
            {
                list.Add(new DamageInfoGridCellData(myDamageInfos[i], opponentDamageInfos[i]));
            }
        }
        grid.AddCells(list);
        grid.ResetPosition();
    }

    /// <summary>
    /// PVP challenge text leaves out the level and joins str1 and str2 with a space; other battle
    /// types use the localized level format with a thousands-grouped level.
    /// </summary>
    public string BuildString(int level, string str1, string str2 = null)
    {
        if (_curData.battleType == MafiaPacket.BattleType.PVP_Challenge)
        {
            if (string.IsNullOrEmpty(str2)) return $"{str1} {string.Empty}";
            else return $"{str1} {str2}";
        }
        else
        {
            return Localization.Format("Code_Level_Space", level.ToString("N0"), str1, str2);
        }
    }
}
/// <summary>
/// Open data for BattleHistoryPopup; histories must hold exactly two records to be shown.
/// </summary>
public class BattleHistoryPopupData
{
    public bool isMyWin;
    public List<MafiaPacket.BattleHistory> histories;
    public MafiaPacket.BattleType battleType = BattleType.NONE;

    public BattleHistoryPopupData(MafiaPacket.BattleType type, bool win, List<MafiaPacket.BattleHistory> h)
    {
        this.battleType = type;
        this.isMyWin = win;
        this.histories = h;
    }
}
