/*
 * Keeps one instance of every game data table inside a Singleton, loaded either from bundled CSV
 * files or from server master data. LoadTables must run first: it creates every table, reading its
 * CSV only when clinetMode is true. In server mode the tables start empty and LoadFromServer fills
 * each one from MasterTable; in client mode LoadFromServer does nothing. Tables reach their
 * siblings through this instance, as CarTable does for skins and skills.
 */
using UnityEngine;
using Singleton;

/// <summary>
/// Table 로딩 공용관리용 매니저.
/// </summary>
public class CSVManager : Singleton<CSVManager>
{
	/// <summary>
	/// Every table field stays null until LoadTables assigns it (or LoadStoryDialogue, for this
	/// one), so LoadTables must run before LoadFromServer.
	/// </summary>
	public DialogueTable	dialogueTable = null;

	public SkillTable		skillTable	= null;
	public Skill_ChargingTable	skill_ChargingTable = null;
	public Skill_ConditionTable	skill_ConditionTable = null;
	public Skill_Status_EffectTable	skill_Status_EffectTable = null;
	public PlayerTable				playerTable 		= null;
	public CharacterTable			characterTable 		= null;
	public CharacterNPCTable		characterNpcTable 	= null;
	public CarSkinTable				carSkinTable 		= null;
	public CarTable					carTable 			= null;
	public CarNPCTable				carNpcTable 		= null;
	public GunTable					gunTable 			= null;
	public GunNPCTable				gunNpcTable 		= null;
	public AI_PoolTable				aiTable 			= null;
	public SpawnTypeTable			spawnTypeTable 		= null;
	public MapTable					mapTable 			= null;
	public StoryDialogueTable		storyDialogueTable 	= null;
	public GunAITable				gunAITable = null;
	public TutorialTable			tutorialTable = null;
	public Battle_WaveTable			battleWaveTable = null;
	public SpawnTable				spawnTable = null;
	public EmojiTable				emojiTable = null;
	public BGMTable					bgmTable = null;
	public CostumeTable				costumeTable = null;
	public LocalPushTable			localPushTable = null;
	public ContentsGuideTable		contentsGuideTable = null;

	/// <summary>
	/// 개발 편의성을 위해 초기 세팅을 클라이언트 모드로 함.
	/// </summary>
	public bool clinetMode = true;

	//게임에서 사용하는 테이블임.
	//등록된 Singleton으로 table을 관리하여 다른 오브젝트에 죽지 않도록만 유지

	public void OnDisable()
	{
	}

	public override void OnDestroy()
	{
		base.OnDestroy ();
	}

	public void Update()
	{
	}

	/// <summary>
	/// Loads only the dialogue table, always from CSV whatever clinetMode says, and replaces any
	/// dialogue table set before.
	/// </summary>
	public void LoadStoryDialogue()
	{
		dialogueTable				= DialogueTable.CreateTable(true);
	}

	/// <summary>
	/// Each call builds new table objects, so references taken from the old fields keep pointing at
	/// the previous tables. With clinetMode false every table is created empty and stays empty
	/// until LoadFromServer runs.
	/// </summary>
	public void LoadTables()
	{
		dialogueTable				= DialogueTable.CreateTable(clinetMode);
		skillTable					= SkillTable.CreateTable(clinetMode);
		skill_ChargingTable			= Skill_ChargingTable.CreateTable(clinetMode);
		skill_ConditionTable		= Skill_ConditionTable.CreateTable(clinetMode);
		skill_Status_EffectTable	= Skill_Status_EffectTable.CreateTable(clinetMode);
		playerTable					= PlayerTable.CreateTable(clinetMode);
		characterTable				= CharacterTable.CreateTable(clinetMode);
		characterNpcTable			= CharacterNPCTable.CreateTable(clinetMode);
		carSkinTable				= CarSkinTable.CreateTable(clinetMode);
		carTable					= CarTable.CreateTable(clinetMode);
		carNpcTable					= CarNPCTable.CreateTable(clinetMode);
		gunTable					= GunTable.CreateTable(clinetMode);
		gunNpcTable					= GunNPCTable.CreateTable(clinetMode);
		aiTable						= AI_PoolTable.CreateTable(clinetMode);
		spawnTypeTable				= SpawnTypeTable.CreateTable(clinetMode);
		mapTable					= MapTable.CreateTable(clinetMode);
		storyDialogueTable			= StoryDialogueTable.CreateTable(clinetMode);
		gunAITable					= GunAITable.CreateTable(clinetMode);
		tutorialTable				= TutorialTable.CreateTable(clinetMode);
		battleWaveTable				= Battle_WaveTable.CreateTable(clinetMode);
		spawnTable					= SpawnTable.CreateTable(clinetMode);
		emojiTable					= EmojiTable.CreateTable(clinetMode);
		bgmTable					= BGMTable.CreateTable(clinetMode);
		costumeTable				= CostumeTable.CreateTable(clinetMode);
		localPushTable				= LocalPushTable.CreateTable(clinetMode);
		contentsGuideTable			= ContentsGuideTable.CreateTable(clinetMode);
	}

	/// <summary>
	/// 마스터테이블을 로딩
	/// </summary>
	public void LoadFromServer()
	{
		// In client mode the CSV data loaded by LoadTables is kept as is. The BGM, wave, car and
		// skin tables return early when their MasterTable array is null, so such a table keeps its
		// previous contents.
		if(clinetMode == true) return;
		// dialogueTable is not refreshed here, so in server mode it keeps whatever LoadTables or
		// LoadStoryDialogue produced.
		skillTable.SetFromMasterTable();
		skill_ChargingTable.SetFromMasterTable();
		skill_ConditionTable.SetFromMasterTable();
		skill_Status_EffectTable.SetFromMasterTable();
		playerTable.SetFromMasterTable();
		characterTable.SetFromMasterTable();
		characterNpcTable.SetFromMasterTable();
		carSkinTable.SetFromMasterTable();
		carTable.SetFromMasterTable();
		carNpcTable.SetFromMasterTable();
		gunTable.SetFromMasterTable();
		gunNpcTable.SetFromMasterTable();
		aiTable.SetFromMasterTable();
		spawnTypeTable.SetFromMasterTable();
		mapTable.SetFromMasterTable();
		storyDialogueTable.SetFromMasterTable();
		gunAITable.SetFromMasterTable();
		tutorialTable.SetFromMasterTable();
		battleWaveTable.SetFromMasterTable();
		spawnTable.SetFromMasterTable();
		emojiTable.SetFromMasterTable();
		bgmTable.SetFromMasterTable();
		costumeTable.SetFromMasterTable();
		localPushTable.SetFromMasterTable ();
		contentsGuideTable.SetFromMasterTable ();
	}
}
