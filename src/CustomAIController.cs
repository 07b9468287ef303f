using UnityEngine;

/// <summary>
/// Makes a shooter AI's custom AIs. CheckCustomAI makes one per tree node and selects it while it
/// runs; ResetCustomAI resets the selected one.
/// </summary>
public class CustomAIController : MonoBehaviour
{
	public CustomAI selectedCustomAI;

	public CustomAI CreateCustomAI(ShooterBase shooter)
	{
		return new CustomAI(shooter);
	}
}
