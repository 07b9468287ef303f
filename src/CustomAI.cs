/// <summary>
/// One custom behaviour of a shooter AI. It is ready once its data's event FSM has set OnceValue,
/// and ResetData takes it back after the behaviour ran.
/// </summary>
public class CustomAI
{
	public ShooterBase OwnerShooter;
	public CustomAIDataSet personalData;

	public CustomAI(ShooterBase owner)
	{
		OwnerShooter = owner;
	}

	public bool IsReady()
	{
		return personalData != null && personalData.OnceValue > 0f;
	}

	public void ResetData()
	{
		if (personalData != null) {
			personalData.OnceValue = 0f;
		}
	}
}
