/// <summary>
/// Runs ResultElementBaseUI steps in order. OnEnable hides every step and sets each one's
/// nextElement to ChangeNextStep. UpdateUI shows the current step with the battle data. Each
/// ChangeNextStep call shows the next step with the same data, and calls EndResult once it passes
/// the last step.
/// </summary>
public class ResultUIController : GameResultBaseUI
{
	public ResultElementBaseUI[] elements;
	
	private int _curIndex = 0;
	private GameResultPopupData _result;
	private MafiaPacket.BattleType _type;

	public void OnEnable()
	{
		// 요소 초기화
		// 보상 확인 창에서 나갔다가 다시 들어왔을경우 하는 처리..
		for (int i = 0, iMax = elements.Length; i < iMax; ++i)
		{
			elements[i].gameObject.SetActive(false);
			elements[i].nextElement = ChangeNextStep;
		}
	}

	public override void UpdateUI (GameResultPopupData result, MafiaPacket.BattleType type)
	{
		_result = result;
		_type = type;

		elements[_curIndex].gameObject.SetActive(true);
		elements[_curIndex].UpdateUI(_result, _type);
	}

	// 다음에 진행 될 오브젝트 UI
	public void ChangeNextStep()
	{
		++_curIndex;

		if (_curIndex < elements.Length)
		{
			elements[_curIndex].gameObject.SetActive(true);
			elements[_curIndex].UpdateUI(_result, _type);
		}
		else
		{
			EndResult();
		}
	}
}
