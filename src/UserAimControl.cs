using UnityEngine;

/// <summary>
/// Base aim control: aim holds the yaw in x and the pitch in y in degrees, and subclasses apply it.
/// </summary>
public class UserAimControl : MonoBehaviour 
{

    /// <summary>
    /// 에임 초기화 함수
    /// </summary>
    virtual public void ResetPin() { }

	public Vector3 aim;										                    // 에임
	public Transform Target;								                    // 에임의 각도 조정을 위한 플레이어의 몸
	[HideInInspector]
	public Ray ray;
	public Vector3 rotLimit;								                    // 상하 좌우로 돌릴 수 있는 제한을 걸기 위한 변수값
	public Transform rotSlave;								                    // 카메라 회전에 의한 보정 행렬
	public Camera cam;
	public UserCameraController cameraController;

	float _duration;										                    // 줌 처리
	float _targetFov;										                    //
	Camera fpsCamera;									                        //카메라 sway를 위한 본 카메라 변수
	float _startUpdateFov;                                                      // 시작할 카메라 Fov 갱신을 위한 변수


	/// <summary>
	/// The rotation limit scales with the camera controller's ratio when one is set.
	/// </summary>
	protected Vector3 GetRotLimit()
    {
        if (cameraController != null)
        {
            return rotLimit * cameraController.GetRotLimitRatio();
        }

        return rotLimit;
    }

	void Awake() 
    {
		aim = new Vector3(0.0f, 0.0f, 0.0f);
		_targetFov = 0.0f;
		_duration = 0.0f;

		// Takes the first Camera found in the children, including on this object, for zoom and
		// sway.
		fpsCamera = GetComponentInChildren<Camera>();
    }

    /// <summary>
    /// Throws if Awake found no child camera.
    /// </summary>
    public void SetFov(float fov)
    {
        fpsCamera.fieldOfView = fov;
    }


	virtual public void Aim(Vector3 pos)
    {
        
    }

    virtual public void Aim(Quaternion aimLocalForward)
    { 
        
    }

	public void ResetAim () 
    {
		aim = new Vector3(0.0f, 0.0f, 0.0f);
		_targetFov = 0.0f;
		_duration = 0.0f;
		
		transform.localRotation = Quaternion.identity;
	}

    public void ResetAimFromLocalRot()
    {
        Vector3 angle = transform.localRotation.eulerAngles;
        angle.z = 0.0f;

        // Converts Euler angles from 0 to 360 into -180 to 180, for example 350 becomes -10.
        if (angle.x > 180.0f)
        {
            angle.x -= 360.0f;
        }

        if (angle.y > 180.0f)
        {
            angle.y -= 360.0f;
        }

        aim.x = angle.y;
        // Pitch is negated because a positive x rotation tilts the view down.
        aim.y = -angle.x;
    }
}
