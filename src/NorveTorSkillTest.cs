using UnityEngine;
using Singleton;

/// <summary>
/// Test switches for battle setup, kept on a singleton so they can be reached from anywhere.
/// </summary>
public class NorveTorSkillTest : Singleton.Singleton<NorveTorSkillTest>
{
    //방 리스트에 나옴.
    //단 해당 BattleManager고유 param을 변경하지 않음.
    //단 해당 BattleManager고유 param을 변경하지 않음.
    public int customMapId = 100;
    public bool useCustomMapId;

    public string customPathName;

    public int TestShooterSkillId = 2;
    public string TestAIBattleNPCId = "1";

    public bool stupidAI;
    public bool TestSkill;

    public int[] userAIPoolIds;
}
