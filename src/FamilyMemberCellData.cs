/// <summary>
/// Carries one member row for a family list: rank, member record, whether to animate, and an online
/// state that stays NotMyFamily unless the constructor sets another.
/// </summary>
public class FamilyMemberCellData {
	public int rank;
	public MasterData.WASObject_FamilyMember memberInfo;
	public bool animation = false;
	public onlineType type = onlineType.NotMyFamily;

	public enum onlineType : int {
		NotMyFamily = 0,
		Online,
		Offline,
	}

	public FamilyMemberCellData(int r, MasterData.WASObject_FamilyMember info, onlineType online, bool animating = false) {
		rank = r;
		memberInfo = info;
		animation = animating;
		type = online;
	}
}
