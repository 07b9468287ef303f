using UnityEngine;

/// <summary>
/// A stand that shows one opponent character before a PVE battle. The index is the stand's place
/// in the line-up (1 left, 2 middle, 3 right).
/// </summary>
public class NPCStand : MonoBehaviour
{
	public GameObject characterModel;

	public void PlayReadyAnimation(int index)
	{
		if (characterModel == null)
		{
			return;
		}

		MafiaCharacterAnimator animator = characterModel.GetComponent<MafiaCharacterAnimator>();
		if (animator != null)
		{
			animator.PlayBattleReady(true);
		}
	}
}
