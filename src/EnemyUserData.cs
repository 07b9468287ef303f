/// <summary>
/// 적캐릭터 설정 클래스.
/// </summary>
public class EnemyUserData : UserData {

}
