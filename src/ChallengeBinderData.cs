/// <summary>
/// Per-cell data for a challenge grid entry: the challenge index plus an optional slide-in
/// direction, ease and delay. NONE, the default, means the cell appears without a tween.
/// </summary>
public class ChallengeBinderData
{
	public enum fromDirection
	{
		NONE = -1,
		FROM_TOP,
		FROM_RIGHT,
		FROM_BOTTOM,
		FROM_LEFT
	}

	public uint challengeIndex;

	public float tweenDelay;

	public ChallengeBinderData.fromDirection direction = ChallengeBinderData.fromDirection.NONE;

	public LeanTweenType tweenType = LeanTweenType.linear;

	public ChallengeBinderData(uint index, ChallengeBinderData.fromDirection dir = ChallengeBinderData.fromDirection.NONE, LeanTweenType type = LeanTweenType.linear, float deley = 0f)
	{
		this.challengeIndex = index;
		this.direction = dir;
		this.tweenType = type;
		this.tweenDelay = deley;
	}
}
