using UnityEngine;

/// <summary>
/// Cut scene actor button enabler.
/// </summary>
public class CutSceneActorButtonEnabler : CutSceneActor
{
	public bool onOff = false;

	/// <summary>
	/// target의 연기를 시작한다. (snippet.objClip에 명시된 스크립트 참조)
	/// </summary>
	public override void Play(GameObject target)
	{
		if(target != null)
		{
			// Needs a UIButton on the target.
			UIButton btn = target.GetComponent<UIButton>();
			btn.isEnabled = onOff;
		}
	}
}
