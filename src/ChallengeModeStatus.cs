/// <summary>
/// Base for challenge panel states that render a challenge info with a shared click button.
/// </summary>
public abstract class ChallengeModeStatus : UnityEngine.MonoBehaviour
{
	public GrayScaleButton clickButton;

	protected MasterData.WASObject_ChellengeInfo cut;

	public abstract void UpdateUI(MasterData.WASObject_ChellengeInfo info);
}
