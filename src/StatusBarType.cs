/// <summary>
/// Index into the challenge status bar selector, so the order follows its children.
/// </summary>
public enum StatusBarType
{
	Ready = 0,
	Disable,
	Next,
	NextDisable,
	Reward,
}
