using UnityEngine;

/// <summary>
/// Data of one custom AI, loaded from the "battle__ai" bundle. Its event FSM watches the battle and
/// sets OnceValue when the custom behaviour should run once.
/// </summary>
public class CustomAIDataSet : MonoBehaviour
{
	public float OnceValue = 0f;

	public MAFIA.Player player;

	public void SetPlayer(MAFIA.Player owner)
	{
		player = owner;
	}
}
