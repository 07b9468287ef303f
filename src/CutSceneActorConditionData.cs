using UnityEngine;

/// <summary>
/// The condition a cutscene is played under (for a league promotion, the new league): snippets
/// that name a condition key play only when it is this one.
/// </summary>
public class CutSceneActorConditionData : MonoBehaviour
{
	public string conditionKey;
}
