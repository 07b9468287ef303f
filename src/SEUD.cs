using UnityEngine;

/// <summary>
/// 게임에서 사용하는 적 유저 데이터.
/// </summary>
public class SEUD : Singleton.Singleton<EnemyUserData> {
}
