/// <summary>
/// Ready status variant whose UpdateUI defers entirely to ChallengeReadyStatus.
/// </summary>
public class GFChallengeReadyStatus : ChallengeReadyStatus
{
	public UITexture mapTexture;

	public override void UpdateUI(MasterData.WASObject_ChellengeInfo info)
	{
		base.UpdateUI(info);
	}
}
