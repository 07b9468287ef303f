using UnityEngine;

/// <summary>
/// One act of a cutscene: the CutSceneManager calls Play with the snippet's target when the
/// snippet's time comes.
/// </summary>
public abstract class CutSceneActor : MonoBehaviour
{
	public abstract void Play(GameObject target);
}
