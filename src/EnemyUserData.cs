/// <summary>
/// 적캐릭터 설정 클래스.
/// </summary>
public class EnemyUserData : UserData {
	public static EnemyUserData Instance { get { return Singleton.Singleton<EnemyUserData>.Instance; } }

}
