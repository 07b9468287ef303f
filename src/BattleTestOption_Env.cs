/*
 * Panel for bullet tracing, enemy track zone, track speed and spawning. Start lists
 * TRACK_POSITION_ZONE values -10 through 9 by name, and SetCarDist parses the chosen name back to
 * the enum. SpawnPlayer spawns a minion by id onto the team of any enemy player.
 */
using UnityEngine;
using MAFIA;
using Singleton;

public class BattleTestOption_Env : MonoBehaviour
{
    public UIToggle traceBullet;
    public UIPopupList carDist;
    public UIInput trackSpeed;
    public UIInput spawnId;

    void Start()
    {
        traceBullet.value = false;
        carDist.Clear();
        // Casting an int that no member defines yields a numeric name, and Enum.Parse still
        // accepts that name on the way back.
        for (int i = -10; i < 10; i++)
        {
            TRACK_POSITION_ZONE enCarPosition = (TRACK_POSITION_ZONE)i;
            carDist.AddItem(enCarPosition.ToString());
        }
        trackSpeed.value = BattleTestOptionManager.Instance.trackSpeed.ToString();
    }

    public void SetTraceBullet()
    {
        BattleTestOptionManager.Instance.traceBullet = traceBullet.value;
    }

    public void SetCarDist()
    {
        TRACK_POSITION_ZONE dist = (TRACK_POSITION_ZONE)System.Enum.Parse(typeof(TRACK_POSITION_ZONE), carDist.value);
        BattleTestOptionManager.Instance.dist = dist;
    }

    public void SetTrackSpeed()
    {
        BattleTestOptionManager.Instance.trackSpeed = System.Convert.ToSingle(trackSpeed.value);
    }

    public void SpawnPlayer()
    {
        var id = System.Convert.ToInt32(spawnId.value);
        // Zero and negative ids are ignored; non-numeric text throws in Convert.ToInt32 before
        // this check.
        if (id <= 0)
            return;

        var spawnInfo = new SpawnInfoId();
        spawnInfo.spawn_id = id;
        spawnInfo.spawn_type = MafiaPacket.SpawnTypeEnum.Minion;

        BattlePlayerManager.Instance.Spawn(spawnInfo, BattlePlayerManager.Instance.GetAnyEnemyPlayer().playerInfo.playerData.teamNum);
    }
}
