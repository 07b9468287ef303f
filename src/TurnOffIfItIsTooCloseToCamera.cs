/*
 * Hides this object's renderer each frame while the chosen camera is too close to it. The camera
 * comes from the game's camera manager or from Camera.main, depending on applyCameraType. When
 * only controlled units apply and this unit is not controlled, the component disables itself.
 */
using UnityEngine;
using Singleton;

public class TurnOffIfItIsTooCloseToCamera : MonoBehaviour {
	public enum APPLY_CAMERA_TYPE {
		INGAME_ALLTYPE_CAMERA	= 0,
		INGMAE_CINEMATIC_CAMERA	= 1,
		INGAME_MAIN_CAMERA		= 2,
		MAINTYPE_CAMERA			= 3,
	};

	public enum APPLY_UNIT_TYPE {
		CONTROLLED_UNIT	= 0,
		ALL_UNIT		= 1,
	};

	public APPLY_CAMERA_TYPE 	applyCameraType = APPLY_CAMERA_TYPE.MAINTYPE_CAMERA;
	public APPLY_UNIT_TYPE		applyUnitType = APPLY_UNIT_TYPE.CONTROLLED_UNIT;
	public float minDist = 0.2f;

	Camera	cam;

	Renderer ren;

	bool _contolledUnit = true;

	public bool SetControlletUnit {
		set { _contolledUnit = value;}
	}

	void Awake() {
		ren = GetComponent<Renderer>();
	}

	void Update() {
		_GetCamera();
		if(cam && ren) {
			// minDist is compared with the squared distance, so the default of 0.2 hides the
			// renderer within about 0.45 units of the bounds center.
			ren.enabled = (cam.transform.position - ren.bounds.center).sqrMagnitude > minDist;
		}
	}

	void _GetCamera() {
		// Once the component is disabled here, Update stops running. Setting SetControlletUnit
		// back to true therefore does not re-enable it on its own.
		if(APPLY_UNIT_TYPE.CONTROLLED_UNIT == applyUnitType && !_contolledUnit) {
			cam = null;
			enabled = false;
			return;
		}

		switch(applyCameraType) {
			case APPLY_CAMERA_TYPE.INGAME_ALLTYPE_CAMERA:
				if(Singleton<GameManager>.Instance.cameraManager != null) {
					cam = Singleton<GameManager>.Instance.cameraManager.GetNowCamera;
				}
				break;
			case APPLY_CAMERA_TYPE.INGMAE_CINEMATIC_CAMERA:
				// For the cinematic and main cases, a disabled camera leaves cam at its previous
				// value.
				if(Singleton<GameManager>.Instance.cameraManager != null && 
				   Singleton<GameManager>.Instance.cameraManager.CinematicCamera.enabled) {
					cam = Singleton<GameManager>.Instance.cameraManager.CinematicCamera;
				}
				break;
			case APPLY_CAMERA_TYPE.INGAME_MAIN_CAMERA:
				if(Singleton<GameManager>.Instance.cameraManager != null && 
				   Singleton<GameManager>.Instance.cameraManager.MainGameCamera.enabled) {
					cam = Singleton<GameManager>.Instance.cameraManager.MainGameCamera;
				}
				break;
			case APPLY_CAMERA_TYPE.MAINTYPE_CAMERA:
				cam = Camera.main;
				break;
			default:
				break;
		}
		
		if(null == cam) {
			enabled = true;
		}
	}
}
