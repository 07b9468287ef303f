/*
 * Keeps player rows keyed by ID. They are filled by reading the "Player" CSV through CreateTable
 * and _LoadInfo, or by copying the master player list in SetFromMasterTable. TocPlayerInfo turns
 * one row into a cPlayerInfo for an AI-controlled player, pulling car, driver and shooter data
 * from other CSVManager tables. Those tables must be filled before any conversion runs.
 */
using UnityEngine;
using System;
using System.Linq;

public class PlayerTable : CSVTableBase<uint, MasterData.MasterPlayerInfo> 
{
	// Table file name
	private const string fileName = "Player";

	public PlayerTable() {}
	
	public static PlayerTable CreateTable (bool load)
	{
        PlayerTable vtable = new PlayerTable();
        if(load) vtable.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return vtable;
	}
	
	protected override void _LoadInfo()
	{
		int i=0;
		// Row 0 is skipped, so the first row of the file is never read as a player; each later row
		// becomes one entry.
		for(int readCnt=1;readCnt<tableHeight;++readCnt)
		{
			i=0;
			MasterData.MasterPlayerInfo newInfo = new MasterData.MasterPlayerInfo();
			
            // The column index i rises by one per call, so these reads must stay in CSV column
            // order; adding a field anywhere shifts every later column.
            ReadNext(ref newInfo.ID,					i++,	readCnt);  
            ReadNext(ref newInfo.Name,					i++,	readCnt);  
            ReadNext(ref newInfo.PlayerType,			i++,	readCnt);  
            ReadNext(ref newInfo.Desc,	        		i++,	readCnt);
            ReadNext(ref newInfo.CarID,					i++,	readCnt);
            ReadNext(ref newInfo.Driver,					i++,	readCnt);
            ReadNext(ref newInfo.Passenger1,				i++,	readCnt);              //탑승 사수 1
            ReadNext(ref newInfo.Passenger2,				i++,	readCnt);              //탑승 사수 2
            ReadNext(ref newInfo.Passenger3,				i++,	readCnt);              //탑승 사수 3
            ReadNext(ref newInfo.Passenger4,				i++,	readCnt);              //탑승 사수 4
            ReadNext(ref newInfo.PlayerCutsceneName,		i++,	readCnt);
			
			// Dictionary.Add throws on a repeated ID, so two rows sharing an ID stop the load.
			tableData.Add(newInfo.ID, newInfo);
		}
	}
	
	public override void SetFromMasterTable()
	{
		// With no master list the data already loaded is kept as it is.
		if (null == MasterTable.Instance.master_player) return;
		tableData.Clear();
		tableData = MasterTable.Instance.master_player.ToDictionary(v => v.ID, v => v);
	}

    public cPlayerInfo TocPlayerInfo(uint id)
    {
        if (!tableData.ContainsKey(id))
        {
            // ID 0 counts as "no player" and returns null without logging; any other unknown ID is
            // logged as an error.
            if(id > 0) Debug.LogError(string.Format("Cant find PlayerTableID!! : ID:{0}", id));
            return null;
        }

        return TocPlayerInfo(tableData[id]);
    }

    public static cPlayerInfo TocPlayerInfo(MasterData.MasterPlayerInfo info)
    {
        cPlayerInfo playerInfo = new cPlayerInfo();

        playerInfo.playerData = new cPlayerData();
        playerInfo.playerData.player_id = (int)info.ID;
        playerInfo.playerData.playerTableId = (int)info.ID;
        playerInfo.playerData.localUser = false;
        playerInfo.playerData.controlledTarget = false;
        playerInfo.playerData.teamNum = 0;
        playerInfo.playerData.team = MAFIA.BATTLE_TEAM.NONE;
        playerInfo.playerData.userType = MAFIA.BATTLE_USER_TYPE.AI;

        // Enum.Parse matches PlayerType against SpawnTypeEnum member names, case-sensitively, or
        // numeric text, and throws if nothing matches.
        playerInfo.playerData.spawnType = (MafiaPacket.SpawnTypeEnum)Enum.Parse(typeof(MafiaPacket.SpawnTypeEnum), info.PlayerType);

        playerInfo.playerData.user_pvp_reward_gold = 0;
        var locName = Localization.Get(info.Name);
        // Falls back to the raw Name key when localization returns null or empty text.
        playerInfo.playerData.playerName = string.IsNullOrEmpty(locName) ? info.Name : locName;
        playerInfo.playerData.playerCutsceneName = info.PlayerCutsceneName;

        playerInfo.carInfo = CSVManager.Instance.carNpcTable.TocCarInfo(info.CarID);
        playerInfo.driver = CSVManager.Instance.characterNpcTable.TocDriverInfo(info.Driver);

        playerInfo.shooters = new System.Collections.Generic.List<cShooterInfo>();
        // Only passenger IDs above zero add a shooter, in slot order, so the list holds zero to
        // four entries; for example Passenger1 0 and Passenger2 7 give one shooter built from ID
        // 7.
        if (info.Passenger1 > 0)
            playerInfo.shooters.Add(CSVManager.Instance.characterNpcTable.TocShooterInfo(info.Passenger1));
        if (info.Passenger2 > 0)
            playerInfo.shooters.Add(CSVManager.Instance.characterNpcTable.TocShooterInfo(info.Passenger2));
        if (info.Passenger3 > 0)
            playerInfo.shooters.Add(CSVManager.Instance.characterNpcTable.TocShooterInfo(info.Passenger3));
        if (info.Passenger4 > 0)
            playerInfo.shooters.Add(CSVManager.Instance.characterNpcTable.TocShooterInfo(info.Passenger4));

        return playerInfo;
    }
}
