using System;
using UnityEngine;
using MAFIA;
using Singleton;

namespace MasterData {
/// <summary>
/// 맵 정보.
/// </summary>
[Serializable]
public class MasterMapInfo {
    /// <summary>ID.</summary>
    public uint ID;
	/// <summary>맵 PathGroup ID.</summary>
	public uint MapPathGroupID;
	/// <summary>배틀 타입.</summary>
	public string BattleType;
	/// <summary>이름.</summary>
	public string Name;
	/// <summary>설명</summary>
	public string Desc;
	/// <summary>경로 이름.</summary>
	public string PathName;
	/// <summary>Scene 이름.</summary>
	public string SceneName;
	/// <summary>승리 조건 ID.</summary>
	public uint Win_TWinCondition_ID;
	/// <summary>플레이 'Wave' 목록.</summary>
	public string Spawn_TBattleWave_ID;
	/// <summary>렌더링 시작 방향.</summary>
	public string StartDirection;
	/// <summary>특수 전용 플레이어 1.</summary>
	public uint Special_TPlayer_ID;
	/// <summary>BGM 이름.</summary>
	public string BGM_TBGM_Name;
	/// <summary>연출 Asset Bundle 이름.</summary>
	public string Cutscene_AssetBundleName;
	/// <summary>출발 신 연출 Prefab 이름.</summary>
	public string StartCutsceneName;
	/// <summary>중간 신 연출 Prefab 이름.</summary>
	public string PlayCutsceneName;
	/// <summary>마지막 신 연출 Prefab 이름.</summary>
	public string EndCutsceneName;
    /// <summary>친선 대전 리스트 배틀 로비에서 플랏 이미지.</summary>
    public string FriendBattlePlate;
    /// <summary>SE Target.</summary>
    public string SE1_Target;
    /// <summary>SE ID.</summary>
    public uint SE1_ID;
    /// <summary>SE Target.</summary>
    public string SE2_Target;
    /// <summary>SE ID.</summary>
    public uint SE2_ID;
    /// <summary>SE Target.</summary>
    public string SE3_Target;
    /// <summary>SE ID.</summary>
    public uint SE3_ID;
    /// <summary>
    /// [AdditionalData]
    /// 1.MAP_START_DIRECTION 타입.
    /// </summary>
    MAP_START_DIRECTION _StartDirection;
	/// <summary>
	/// [AdditionalData]
	/// 1.맵 시작 방향 타입을 반환한다.
	/// </summary>
	public MAP_START_DIRECTION StartDirectionType {
		get {
			// NONE marks the cache as empty. The field is parsed lazily and throws on a name
			// outside the enum.
			if (_StartDirection == MAP_START_DIRECTION.NONE) {
				_StartDirection = (MAP_START_DIRECTION)Enum.Parse(typeof(MAP_START_DIRECTION), StartDirection);
			}
			return _StartDirection;
		}
    }
    /// <summary>
    /// [AdditionalData]
    /// 1. 대전 방 입장시 표시되는 이미지 가져오기
    /// 2. 이미지가 로드되었는지에 상관없이 텍스처값 바로를 반환한다.
    /// </summary>
    /// <returns>The map thumbnail texture.</returns>
    public Texture GetMapThumbnail() {
		// Always loads from the ui__texture bundle as a local asset.
		return Singleton<ResourceManager>.Instance.LoadAsset<Texture>("ui__texture", FriendBattlePlate, LoadedAssetType.Local);
    }
    /// <summary>
    /// 사운드 ID 3개
    /// </summary>
    public uint[] GetAllSeIds()
    {
        // The order is SE1, SE2, SE3. Zero IDs are still included.
        return new uint[] { SE1_ID, SE2_ID, SE3_ID };
    }
}
}
