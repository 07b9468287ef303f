/*
 * Turns an object each frame to face a target, which becomes the main game camera once a duel
 * loads; it listens for that load only while enabled.
 */
using UnityEngine;

/**
 *  이미지 바라보기.
 */
public class BulletBoard : MonoBehaviour
{
	/// <summary>
	/// When set, Update skips rotating entirely.
	/// </summary>
	public bool userBulletBoard;
	
    Transform targetTransform;

    public virtual void OnEnable()
    {
        RadioStation.OnDuelLoaded += OnLoaded_Battle;
    }

    public virtual void OnDisable()
    {
        RadioStation.OnDuelLoaded -= OnLoaded_Battle;
    }

    public void OnLoaded_Battle()
    {
        targetTransform = GameManager.Instance.cameraManager.MainGameCameraBase.transform;
    }

    public void LookAt(Transform target)
    {
        targetTransform = target;
        // Turns toward the new target now rather than on the next frame.
        Update();
    }

    public void Update()
    {
        if (null == targetTransform || userBulletBoard)
        {
            return;
        }

        transform.LookAt(targetTransform.position);
    }
}
