using UnityEngine;

/// <summary>
/// 실제 타겟이 되는 카메라든 카메라 부모든 실제 움직임을 제어할 transform을 갖도록 (TransformMoveFollowBase.cs)
/// 단순히 카메라가 target을 따라갈지 묶는 object의 룰을 따라갈지 정하는 mono의 역할임
/// </summary>
public class CameraTransformController : MonoBehaviour {

	//	수옵적 으로 따로 GameObject가 있어도된다..... 대부분의 경우엔 this.gameObject로 된다고 생각하면됨. 
	GameObject _movementControllerObj 	= 	null;
	/// <summary>
	/// The active movement component; SetMoveType replaces it on the holder object.
	/// </summary>
	public	TransformMoveBase 	movementController = null;

	void	Awake()
	{
		// A controller set in the inspector decides which object holds the movement components.
		if(_movementControllerObj == null && movementController != null)
		{
			_movementControllerObj = movementController.gameObject;
		}

		// With no controller set, the camera starts on world-axis following.
		if(movementController == null)
		{
			//	카메라 초기는 월드 매핑
			SetMoveType(TransformMoveBase.MOVETYPE.WORLD_AXIS_TYPE);
		}

		if(movementController != null)
			movementController.Init(this.transform);

	}

	/// <summary>
	/// Only one movement component on the holder stays enabled: the previous one is disabled before
	/// a new one is added or an existing one is re-enabled.
	/// </summary>
	public	void	SetMoveType(TransformMoveBase.MOVETYPE moveType)
	{
		if(_movementControllerObj == null)
		{
			if(movementController == null)
			{
				// With neither a holder nor a controller, an empty child of this transform becomes
				// the holder.
				_movementControllerObj = new GameObject();
				_movementControllerObj.transform.parent = this.transform;
			}
			else
			{
				_movementControllerObj = movementController.gameObject;
			}
		}

		switch(moveType)
		{
			//	front or 옆을 보고 따라간다. front는 field에 y값에 대한 정보만 이용한다. z와 xz는 아님이게가므로 noting.
			case TransformMoveBase.MOVETYPE.LOCAL_AXIS_TYPE:
			{
				TransformMoveBase move = _movementControllerObj.GetComponent<TransformMoveFollowLocalType>();

				if(move == null)
				{
					if(movementController != null)
					{
						movementController.enabled = false;
					}
					
					movementController		=	_movementControllerObj.AddComponent<TransformMoveFollowLocalType>();
				}
				else
				{
					if(movementController != null)
					{
						movementController.enabled = false;
					}
					movementController = _movementControllerObj.GetComponent<TransformMoveFollowLocalType>();
					movementController.enabled = true;
				}

				// The holder object is renamed after the active movement type, so the hierarchy
				// shows the current mode.
				movementController.gameObject.name = typeof(TransformMoveFollowLocalType).ToString();
			}
			break;
			//	월드 평면순으로 follow 한다.
			case TransformMoveBase.MOVETYPE.WORLD_AXIS_TYPE:
			{
				TransformMoveBase move = _movementControllerObj.GetComponent<TransformMoveFollow>();

				if(move == null)
				{
					if(movementController != null)
					{
						movementController.enabled = false;
					}

					movementController		=	_movementControllerObj.AddComponent<TransformMoveFollow>();
				}
				else
				{
					if(movementController != null)
					{
						movementController.enabled = false;
					}
					movementController = _movementControllerObj.GetComponent<TransformMoveFollow>();
					movementController.enabled = true;
				}

				movementController.gameObject.name = typeof(TransformMoveFollow).ToString();
			}
			break;
			//	mme 용. 
			case TransformMoveBase.MOVETYPE.INGAME_TYPE:
			{
				TransformMoveBase move = _movementControllerObj.GetComponent<TransformMoveInGameCameraType>();

				if(move == null)
				{
					if(movementController != null)
					{
						movementController.enabled = false;
					}

					movementController		=	_movementControllerObj.AddComponent<TransformMoveInGameCameraType>();
				}
				else
				{
					if(movementController != null)
					{
						movementController.enabled = false;
					}
					movementController = _movementControllerObj.GetComponent<TransformMoveInGameCameraType>();
					movementController.enabled = true;
				}

				movementController.gameObject.name = typeof(TransformMoveInGameCameraType).ToString();
			}
			break;
		}

		// Every switch resets the controller and binds it to this transform again; unknown move
		// types keep the old controller and still go through this.
		if(movementController != null)
		{
			movementController.Reset();
			movementController.Init(this.transform);
		}
	}

	/// <summary>
	/// [setter 개념만 정의함.]
	/// 이동하는오브젝트에 카메라를 따라가도록 할 것인가? 대상 카메라에 묶어 줄것인가?
	/// </summary>
	/// <param name="attachingCamera">If set to <c>true</c> attaching camera.</param>
	public	void	SetFollowingTarget(	Transform 	target
	                                  , bool 		attachingCamera = false
	                                  , float 		yOffset			= 1.0F
	                                  , float 		followSpeed		= 3.0F			//默认追随速度  速度越小跟随越快
	                                  , float 		followDistance	= 0.0F  		//最大的弹簧缓动距离		
	                                  )
	{
		// Nothing happens while no controller exists; unlike SetLookAtTarget, no error is logged.
		if(movementController != null)
		{
			movementController.SetFollowingTarget(target, yOffset, followSpeed, followDistance, attachingCamera);
		}
	}

	/// <summary>
	/// [setter 개념만 정의함.]
	/// 따라가는 타겟 - target 트렌스폼 변경 및 업데이트 
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="update">If set to <c>true</c> update.</param>
	/// <param name="followingRotSpeed">Following rot speed.</param>
	public	void	SetLookAtTarget(	Transform 	target
	                                , bool 		update 				= false		
	                                , float 	followingRotSpeed 	= 3.0F
	                                )
	{
		if(movementController != null)
		{
			movementController.SetLookAtTarget(target, update, followingRotSpeed);
		}
		else
		{
			Debug.LogError("홍길동 호출 바랍니다.! SetLookAtTarget / _movementController is null!");
		}
	}
}
