/// <summary>
/// The value is the 0-based grade index that SpriteGradeDifficulty.SetGrade receives.
/// </summary>
public enum DifficultyLevel
{
	Easy = 0,
	Normal,
	Hard,
	Master,
	Devil,
}
