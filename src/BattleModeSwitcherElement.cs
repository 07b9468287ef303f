/*
 * One button of the mode switcher. When its selection changes, it swaps its sprite grade and
 * selector child at once. It then animates its scale from wherever it is to the selected or
 * unselected size over the set duration.
 */
using UnityEngine;
using System.Collections;

public class BattleModeSwitcherElement : MonoBehaviour
{
	public enum BattleModeSelect
	{
		Idle = 0,
		Seleted,
	}

	public ObjectSelector selector;
	public SpriteGradeArray spriteGrade;

	private bool _isSelected;
	private Vector3 _scaleSelect;
	private Vector3 _scaleUnselect;
	private float _scaleDuration;

	public void Init(Vector2 scaleSelect, Vector2 scaleUnselect, float scaleDuration)
	{
		_scaleSelect = new Vector3(scaleSelect.x, scaleSelect.y, 1);
		_scaleUnselect = new Vector3(scaleUnselect.x, scaleUnselect.y, 1);
		_scaleDuration = scaleDuration;
	}

	public void SetSelect(bool select)
	{
		_isSelected = select;

		// Stopping the earlier run keeps two scale tweens from fighting; the new one starts from
		// whatever scale the stopped one had reached.
		StopAllCoroutines();
		StartCoroutine(_UpdateScale());
	}

	IEnumerator _UpdateScale()
	{
		var scaleStart = transform.localScale;
		var timeE = PluginUtil.TimeEnumerator(_scaleDuration);
		Vector3 scaleEnd;
		if (_isSelected)
		{
			scaleEnd = _scaleSelect;
			spriteGrade.SetGrade((uint)BattleModeSelect.Seleted);
			selector.Select((int)BattleModeSelect.Seleted);
		}
		else
		{
			scaleEnd = _scaleUnselect;
			spriteGrade.SetGrade((uint)BattleModeSelect.Idle);
			selector.Select((int)BattleModeSelect.Idle);
		}
		while (timeE.MoveNext())
		{
			float t = (float)timeE.Current;
			// Linear blend: t of 0 gives the start scale and t of 1 the target.
			transform.localScale = scaleStart * (1 - t) + scaleEnd * t;
			yield return null;
		}
	}
}
