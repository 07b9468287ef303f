/*
 * Replays a pooled reward popup: restarts each child tweener with a shared delay, shows the
 * amount, then despawns after the longest tween.
 */
using UnityEngine;

public class DonationReward : MonoBehaviour
{
	public UILabel amount;
	public GameObject rewardPivot;
	public float offestY;
	private UITweener[] _tweens;

	
	private void Awake()
	{
		_tweens = GetComponentsInChildren<UITweener>();
	}
	public void FlyAway(int rewardAmount, float delay)
	{
		float max = 0;
		for (int i = 0, cnt = _tweens.Length; i < cnt; ++i)
		{
			_tweens[i].delay = delay;
			max = Mathf.Max(max, _tweens[i].duration);
			_tweens[i].ResetToBeginning();
		}

		rewardPivot.transform.localPosition = new Vector3(0.0f, offestY, 0.0f);
		rewardPivot.transform.localScale = Vector3.one;
		amount.text = rewardAmount.ToString();

		var p = GetComponent<mfObjectPoolElement>();
		if (null != p)
		{
			// With tweens of 0.5 and 0.8 s and a delay of 0.2, despawn comes at 1.0 s.
			p.Despawn(max + delay);
		}
	}
}
