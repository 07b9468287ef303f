/// <summary>
/// How a damage number is shown over a shooter.
/// </summary>
public enum ShooterDamageUIType
{
	Normal,
	Head,
	Critical,
	CriticalHead,
	Dot,
}
