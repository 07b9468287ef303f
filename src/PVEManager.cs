using Singleton;
using MafiaDebug;

/// <summary>
/// Singleton holding the current PVE battle's state in public fields; it has no methods.
/// </summary>
public class PVEManager : Singleton<PVEManager>
{
    public MasterData.MatchData match;//현재 진행중인 PVE전투레벨.

    //AI정리용.
    MasterData.AIData shooterAI;
    MasterData.AIData driverAI;

    public int pveAreaID;
    public int pveSpotID;
    public int pveMatchID;
    public bool resultWin;
    public int pveGrenadeType = 0;
    public int pveConsumableItemType = 0;

    /// <summary>
    /// 테스트를 위한 Tutorial 시작 Step 지정 기능, -1이면 실제로 플레이 한것과 같다.
    /// </summary>
    public int forceTutorialStep = -1;
}
