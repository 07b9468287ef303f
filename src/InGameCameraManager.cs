/*
 * Loads two camera rigs from prefabs, a main gameplay rig and a cinematic rig, and switches which
 * camera renders and which audio listener is passed to SoundManager. LoadCamera must run first
 * because almost every other method dereferences the components it caches. Intros put the
 * cinematic camera on screen according to the battle type. EndIntro hands back to the main camera
 * through a position blend that LateUpdate drives from the shared _LerpCamera fields, plus a
 * field-of-view coroutine. Shake, recoil, aim targeting, blur, grayscale and film-screen effects
 * are forwarded to components found inside the rigs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using CustomEffect;

/// <summary>
/// 인게임 카메라 제어 및 카메라 쉐이킹 담당
/// </summary>
public class InGameCameraManager : MonoBehaviour
{
	#region Properties

	/// <summary>
	/// None matches no case in SetCinematicCameraPivot, so passing it only resets the cinematic
	/// animation and leaves the following target unchanged.
	/// </summary>
	public enum CinematicCameraPivot
	{
		None = -1,
		MyMainCamera = 0,
		MyShooter,
		OpponentShooter,
		MyCar,
		OpponentCar,
	}

	/// <summary>
	/// NONE is what GetNowCameraType reports when neither cached camera is enabled, and GetCamera
	/// returns null for it.
	/// </summary>
	public enum CAMERA_TYPE
	{
		NONE = 0,
		MAIN,
		CINEMA
	}

	// 카메라 베이스는 고정, 카메라 베이스가 인트로 끝나면서 타겟에따라 따라다니기만함
	private GameObject mainGameCameraBase;
	/// <summary>
	/// Instantiated once in LoadCamera and reused afterwards, because ClearData keeps both bases.
	/// </summary>
	private GameObject cinematicCameraBase;

	public GameObject MainGameCameraBase
	{
		get
		{
			return mainGameCameraBase;
		}
	}

	public GameObject CinematicCameraBase
	{
		get
		{
			return cinematicCameraBase;
		}
	}

	private CameraTransformController mainGameCameraTransformController;
	private CameraTransformController cinematicCameraTransformController;
	private CinematicCameraController cinematicActionController;
	private UserAimControl aimControl;
	private Camera mainGameCamera;
	private Camera cinematicCamera;
	/// <summary>
	/// Both listeners are disabled and their objects deactivated in LoadCamera. They are only
	/// handed to SoundManager.SetAudioListener, which is left to act on them.
	/// </summary>
	private AudioListener mainGameCameraListner = null;
	private AudioListener cinematicCameraListner = null;

	private UserCameraController userCameraController;

	public UserCameraController UserCameraController
	{
		get
		{
			return userCameraController;
		}
	}
	
	public Camera MainGameCamera
	{
		get
		{
			return mainGameCamera;
		}
	}
	public Camera CinematicCamera
	{
		get
		{
			return cinematicCamera;
		}
	}

	public CameraTransformController MainCameraTransformController
	{
		get
		{
			return mainGameCameraTransformController;
		}
	}
	public CameraTransformController CinematicCameraTransformController
	{
		get
		{
			return cinematicCameraTransformController;
		}
	}


	public UserAimControl AimControl
	{
		get
		{
			return aimControl;
		}
	}

	/// <summary>
	/// Seconds used for the cinematic-to-main position blend, and for the FOV blend on the
	/// near-identical-pose path. ClearData restores 0.5. If it is 0, LateUpdate's first check fails
	/// at once and the cameras swap on the first frame.
	/// </summary>
	public float toMainCamTime = 0.5f;

	/// <summary>
	/// The cinematic camera wins if both are enabled. When neither is enabled, as before LoadCamera
	/// or after ClearData, this falls back to Camera.main.
	/// </summary>
	public Camera GetNowCamera
	{
		get
		{
			if (cinematicCamera != null && cinematicCamera.enabled)
				return cinematicCamera;
			if (mainGameCamera != null && mainGameCamera.enabled)
				return mainGameCamera;

			return Camera.main;
		}
	}

	/// <summary>
	/// Uses the same precedence as GetNowCamera. _SetAudioListener relies on it to pick a listener.
	/// </summary>
	public CAMERA_TYPE GetNowCameraType
	{
		get
		{
			if (cinematicCamera != null && cinematicCamera.enabled)
				return CAMERA_TYPE.CINEMA;
			if (mainGameCamera != null && mainGameCamera.enabled)
				return CAMERA_TYPE.MAIN;

			return CAMERA_TYPE.NONE;
		}
	}

	public Camera GetCamera(CAMERA_TYPE type)
	{
		if (type == CAMERA_TYPE.CINEMA)
			return cinematicCamera;
		else if (type == CAMERA_TYPE.MAIN)
			return mainGameCamera;

		return null;
	}
	
	/// <summary>
	/// True until the first aim target is applied. The first assignment does a full ResetAim, and
	/// later ones keep the current aim direction. ClearData sets it back to true.
	/// </summary>
	private bool _InitAimTarget = true;
	
	#endregion

	/// <summary>
	/// Signature of an easing curve taking start value, end value and a 0..1 ratio, matching
	/// LeanTween's ease functions.
	/// </summary>
	private delegate float delegateFuntion(float from, float to, float timeRatio);
	private delegateFuntion tweenTypeFunction;

	private MafiaFPSCamera cameraShaker;
	private RecoilingCamera recoillingCamera;

	public void Awake()
	{
		// LateUpdate and LerpCameraFov invoke this delegate, so it has to be assigned before any
		// blend starts.
		tweenTypeFunction = LeanTween.easeInOutSine;
	}
	
	/// <summary>
	/// Prefabs are instantiated only while a base is null, so a call after ClearData reuses the
	/// existing rigs and only re-fetches their components. When it finishes, the main camera is
	/// enabled and the cinematic one disabled, so _SetAudioListener picks the main listener.
	/// </summary>
	public void LoadCamera()
	{
		{
			if (null == mainGameCameraBase)
			{
				GameObject prefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__camera", "InGameMainCamera", LoadedAssetType.Prefab);
				mainGameCameraBase = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			}
		}

		{
			if (null == cinematicCameraBase)
			{
				GameObject prefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__camera", "CinematicCamera", LoadedAssetType.Prefab);
				cinematicCameraBase = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			}
		}

		// The main rig starts under this manager; SetMainCameraFollowingTarget reparents it later.
		mainGameCameraBase.transform.parent = this.transform;
		mainGameCameraTransformController = mainGameCameraBase.GetComponent<CameraTransformController>();
		mainGameCamera = mainGameCameraBase.GetComponentInChildren<Camera>(true);
		mainGameCamera.enabled = true;

		mainGameCamera.gameObject.SetActive(true);
		// The true argument lets the search include inactive objects, so the listener is still
		// found on a repeat call after its object was deactivated here.
		mainGameCameraListner = mainGameCamera.gameObject.GetComponentInChildren<AudioListener>(true);
		mainGameCameraListner.enabled = false;
		mainGameCameraListner.gameObject.SetActive(false);

		
		cameraShaker = mainGameCameraBase.GetComponentInChildren<MafiaFPSCamera>(true);
		recoillingCamera = mainGameCameraBase.GetComponentInChildren<RecoilingCamera>(true);

		userCameraController = mainGameCameraBase.GetComponentInChildren<UserCameraController>(true);

		// Searched under the main camera itself rather than under the rig base.
		_shotGunAimCollider = mainGameCamera.GetComponentInChildren<ShotGunAimCollider>(true);

		cinematicCameraBase.transform.parent = this.transform;
		cinematicCameraTransformController = cinematicCameraBase.GetComponent<CameraTransformController>();
		cinematicActionController = cinematicCameraBase.GetComponentInChildren<CinematicCameraController>(true);
		cinematicCamera = cinematicCameraBase.GetComponentInChildren<Camera>(true);
		cinematicCamera.enabled = false;
		cinematicCamera.gameObject.SetActive(false);

		cinematicCameraListner = cinematicCamera.gameObject.GetComponentInChildren<AudioListener>(true);
		cinematicCameraListner.enabled = false;
		cinematicCameraListner.gameObject.SetActive(false);

		// Only the aim component matching Option.aimType is kept and the other is destroyed, so
		// the rig ends with a single aim control. These lookups omit includeInactive and therefore
		// search active objects only.
		if (Singleton.Singleton<Option>.Instance.aimType == Option.AimType.Tilt)
		{
			aimControl = mainGameCameraBase.GetComponentInChildren<UserAimControlTiltPvd>();
			aimControl.enabled = true;

			Destroy(mainGameCameraBase.GetComponentInChildren<UserAimControlPad>());
			
		}
		else
		{
			Destroy(mainGameCameraBase.GetComponentInChildren<UserAimControlTiltPvd>());

			aimControl = mainGameCameraBase.GetComponentInChildren<UserAimControlPad>();
			aimControl.enabled = true;
		}

		if (null != userCameraController)
		{
			// The user camera controller gets the same aim component that AimControl exposes.
			userCameraController.aimControl = aimControl;
		}

		_SetAudioListener();
		
		// Set last so that _SetAimTarget keeps waiting until every reference above is assigned.
		_InitData = true;
	}

	/// <summary>
	/// Does nothing when neither camera is enabled.
	/// </summary>
	private void _SetAudioListener()
	{
		if (GetNowCameraType == CAMERA_TYPE.MAIN)
			Singleton.Singleton<SoundManager>.Instance.SetAudioListener(mainGameCameraListner);
		else if (GetNowCameraType == CAMERA_TYPE.CINEMA)
			Singleton.Singleton<SoundManager>.Instance.SetAudioListener(cinematicCameraListner);
	}

	private bool _InitData = false;

	/// <summary>
	/// Offset of the cinematic camera from the main camera. The blend start is rebuilt each frame
	/// as main position plus this offset, so both ends track a main camera that moves during the
	/// blend. Example: cinematic y=5 and main y=2 give an offset of 3, and at perTime 0.5 the sine
	/// ease gives y=3.5.
	/// </summary>
	private Vector3 _LerpCameraStartPosition = Vector3.zero;
	/// <summary>
	/// Arms the blend in LateUpdate. It is cleared when the blend completes or in ClearData.
	/// </summary>
	private bool _LerpCameraOn = false;
	private Transform _LerpCameraTramform_To;
	private Transform _LerpCameraTramform_From;
	private float _LerpCameraTramform_Duration;
	private float _LerpCameraStartTime;
	/// <summary>
	/// Makes LateUpdate recompute the offset on its first run, from positions after that frame's
	/// updates.
	/// </summary>
	private bool _LerpCameraFirstTime = false;

	/// <summary>
	/// Fetched lazily from the cinematic rig in ChangeGrayScreen and kept across ClearData.
	/// </summary>
	private CustomGrayscale _gray = null;

	private ShotGunAimCollider _shotGunAimCollider = null;

	/// <summary>
	/// Drops component references and blend state but keeps the rig objects, the camera and
	/// listener references, userCameraController and _gray. Any running blend stops because
	/// _LerpCameraOn goes false. Only cameras that are currently enabled are switched off together
	/// with their objects. Afterwards LoadCamera is needed again before anything that uses the
	/// controllers.
	/// </summary>
	public void ClearData()
	{
		_InitData = false;
		toMainCamTime = 0.5f;
		
		_InitAimTarget = true;
		_LerpCameraOn = false;
		_LerpCameraTramform_To = null;
		_LerpCameraTramform_From = null;
		_LerpCameraStartPosition = Vector3.zero;
		_LerpCameraTramform_Duration = 0;
		_LerpCameraStartTime = 0;
		_LerpCameraFirstTime = false;
		_shotGunAimCollider = null;

		mainGameCameraTransformController = null;
		cinematicCameraTransformController = null;
		cinematicActionController = null;
		aimControl = null;

		cameraShaker = null;
		recoillingCamera = null;
		
		if (null != mainGameCamera && mainGameCamera.enabled)
		{
			mainGameCamera.enabled = false;
			mainGameCamera.gameObject.SetActive(false);
		}

		if (null != cinematicCamera && cinematicCamera.enabled)
		{
			cinematicCamera.enabled = false;
			cinematicCamera.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 배틀 클리어후 강제로 카메라 리셋 필요시 콜
	/// </summary>
	public void InitCamera()
	{
		// Undoes ChangeGrayScreen by zeroing the ratio and turning the effect off.
		if (_gray != null)
		{
			_gray.grayRatio = 0.0f;
			_gray.enabled = false;
		}

		// Main on and cinematic off, so the _SetAudioListener call at the end picks the main
		// listener. A LerpCameraFov coroutine that is still running keeps writing its target's FOV
		// over this 45 until it finishes.
		if (null != mainGameCamera)
		{
			mainGameCamera.enabled = true;
			mainGameCamera.gameObject.SetActive(true);
            mainGameCamera.fieldOfView = (45);
		}

		if (null != cinematicCamera)
		{
			cinematicCamera.enabled = false;
			cinematicCamera.gameObject.SetActive(false);
            cinematicCamera.fieldOfView = (45);
        }

		if (null != _shotGunAimCollider)
		{
			_shotGunAimCollider.EnableCollider(false);
		}

		if (null != MainCameraTransformController)
		{
			// Clears the main camera's look-at target.
			MainCameraTransformController.SetLookAtTarget(null, false, 3.0f);
		}

		if (null != MainCameraTransformController)
		{
		    AimControl.ResetAim();
		}

		EnableBlurCamera(false);

		_SetAudioListener();
	}
	
	/// <summary>
	/// Resets both movement controllers, skipping any that is missing.
	/// </summary>
	private void ResetCameraController()
	{
		if (MainCameraTransformController != null && MainCameraTransformController.movementController != null)
		{
			MainCameraTransformController.movementController.Reset();
		}

		if (CinematicCameraTransformController != null && CinematicCameraTransformController.movementController != null)
		{
			CinematicCameraTransformController.movementController.Reset();
		}
	}
	
	public void StartIntro()
	{
		// Dereferences the cinematic controller, so LoadCamera must have run since the last
		// ClearData.
		cinematicActionController.Init();

		// The cinematic branches only start an animation and do not call EndIntro here.
		// PVP_AI_Test and any unlisted type go straight to EndIntro, which also calls
		// GameManager.ReadyToGo.
		switch (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetNowBattleType())
		{
			case MafiaPacket.BattleType.PVE_TableBattle:
			case MafiaPacket.BattleType.PVP_CoOp:
			case MafiaPacket.BattleType.PVE_Story:
				_StartRobberyIntro();  //RPG 습격하기
				break;
			case MafiaPacket.BattleType.Tutorial:
			case MafiaPacket.BattleType.PVP_User:
			case MafiaPacket.BattleType.PVP_AI:
			case MafiaPacket.BattleType.PVE_Test:
			case MafiaPacket.BattleType.PVE_Local_Test:
				_StartPVPIntro();   //대결 상대 시작
				break;
			case MafiaPacket.BattleType.PVP_AI_Test:
				_StartDefaultIntro();
				break;
			default:
				_StartDefaultIntro();
				break;
		}
	}
	
	public void StartEndCutScene()
	{
		cinematicActionController.Init();

		// Same routing as StartIntro, except that PVP_CoOp is not listed. It therefore falls to
		// default and goes straight to EndIntro instead of playing the robbery animation.
		switch (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetNowBattleType())
		{
			case MafiaPacket.BattleType.PVE_TableBattle:
			case MafiaPacket.BattleType.PVE_Story:
				_StartRobberyIntro();  //RPG 습격하기
				break;
			case MafiaPacket.BattleType.Tutorial:
			case MafiaPacket.BattleType.PVP_User:
			case MafiaPacket.BattleType.PVP_AI:
			case MafiaPacket.BattleType.PVE_Test:
			case MafiaPacket.BattleType.PVE_Local_Test:
				_StartPVPIntro();   //대결 상대 시작
				break;
			case MafiaPacket.BattleType.PVP_AI_Test:
				_StartDefaultIntro();
				break;
			default:
				_StartDefaultIntro();
				break;
		}
	}
	
	/// <summary>
	/// x축 반전 활성화
	/// </summary>
	public void SetXInvertCamera()
	{
		userCameraController.SetXInvert();
	}
	
	/// <summary>
	/// 기본 카메라로 배틀 시작
	/// </summary>
	private void _StartDefaultIntro()
	{
		EndIntro(); //바로 시작
	}

	/// <summary>
	/// 시네마틱 카메라의 인트로 시작 타겟 설정
	/// </summary>
	public void SetCinematicCameraPivot(CinematicCameraPivot pivot)
	{
		MAFIA.Player myPlayArea = Singleton.Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		// Both players are looked up for every pivot, including MyMainCamera. Indexing [0] expects
		// at least one opposing player.
		MAFIA.Player otherPlayArea = Singleton.Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(myPlayArea.playerInfo.playerData.team, false)[0];

		// The animation is reset before the follow target changes, so the next animation starts
		// from a clean state.
		cinematicActionController.ResetCameraAnimation();

		// All five pivots pass the same follow arguments; only the target transform differs.
		switch (pivot)
		{
			case CinematicCameraPivot.MyMainCamera:
				cinematicCameraTransformController.SetFollowingTarget(mainGameCamera.transform, true, 1, 3, 0);     // 내 메인 카메라
				break;
			case CinematicCameraPivot.MyShooter:
				ShooterBase myShooter = myPlayArea.GetMainShooter();	//내 슈터
				cinematicCameraTransformController.SetFollowingTarget(myShooter.transform, true, 1, 3, 0);     // 내 슈터
				break;
			case CinematicCameraPivot.MyCar:
				MafiaCar myCar = myPlayArea.GetCar();					//내자동차
				cinematicCameraTransformController.SetFollowingTarget(myCar.transform, true, 1, 3, 0);     // 내 자동차
				break;
			case CinematicCameraPivot.OpponentShooter:
				ShooterBase oppoShooter = otherPlayArea.GetMainShooter();   // 상대편 슈터
				cinematicCameraTransformController.SetFollowingTarget(oppoShooter.transform, true, 1, 3, 0);     // 상대편 슈터
				break;
			case CinematicCameraPivot.OpponentCar:
				MafiaCar oppoCar = otherPlayArea.GetCar();				//상대편 자동차
				cinematicCameraTransformController.SetFollowingTarget(oppoCar.transform, true, 1, 3, 0);     // 상대편 자동차
				break;
		}
	}

	/// <summary>
	/// 시네마틱 카메라의 애니메이션 실행
	/// </summary>
	public void PlayCinematicCameraAnimation(CinematicCameraController.CameraAinmationType type)
	{
		cinematicActionController.PlayCamearaAnimation(type);
	}

	/// <summary>
	/// PVP 모드 대시보드 타겟 인트로
	/// </summary>
	private void _StartPVPIntro()
	{
		// 카메라 변경
		ChangeCameraToCinematicCamera();

		// The camera is switched first, so the pivot and animation apply to the now-active
		// cinematic camera.
		SetCinematicCameraPivot(CinematicCameraPivot.OpponentShooter);

		// 타겟 셋팅 보고 애니메이션 플레이
		cinematicActionController.PlayCamearaAnimation(CinematicCameraController.CameraAinmationType.PVP_Intro);
	}

	/// <summary>
	/// 보스전 인트로
	/// </summary>
	private void _StartBossIntro(uint chapter)
	{
		// 카메라 변경
		ChangeCameraToCinematicCamera();

		SetCinematicCameraPivot(CinematicCameraPivot.OpponentShooter);

		// Chapters other than 1 to 3 switch the camera and set the pivot but play no animation.
		switch (chapter)
		{
			case 1:
				cinematicActionController.PlayCamearaAnimation(CinematicCameraController.CameraAinmationType.Event_Boss1_Intro);
				break;
			case 2:
				cinematicActionController.PlayCamearaAnimation(CinematicCameraController.CameraAinmationType.Event_Boss2_Intro);
				break;
			case 3:
				cinematicActionController.PlayCamearaAnimation(CinematicCameraController.CameraAinmationType.Event_Boss3_Intro);
				break;
		}
	}

	/// <summary>
	/// 스토리 등에서 실행하는 터렛 습격하기 인트로
	/// </summary>
	private void _StartRobberyIntro()
	{
		// 카메라 변경
		ChangeCameraToCinematicCamera();

		// Follows the main camera's transform, which stays valid as a target even though its
		// object was just deactivated.
		SetCinematicCameraPivot(CinematicCameraPivot.MyMainCamera);

		// 타겟 셋팅 보고 애니메이션 플레이
		cinematicActionController.PlayCamearaAnimation(CinematicCameraController.CameraAinmationType.Robbery_Intro);
	}

	private void _StartTruckIntro()
	{
		// 카메라 변경
		ChangeCameraToCinematicCamera();

		SetCinematicCameraPivot(CinematicCameraPivot.MyMainCamera);

		// 타겟 셋팅 보고 애니메이션 플레이
		cinematicActionController.PlayCamearaAnimation(CinematicCameraController.CameraAinmationType.Event_Truck_Intro);
	}
	
	//영상 -> 게임
	public void EndIntro()
	{
		// ReadyToGo runs straight away and does not wait for the camera blend, which continues
		// over the following frames.
		CallChangeCameraToIngameCamera();

		Singleton.Singleton<GameManager>.Instance.ReadyToGo();
	}
	
	
	public void CallChangeCameraToIngameCamera()
	{
		StartCoroutine(ChangeCameraToIngameCamera());
	}

	/// <summary>
	/// 인트로 연출용 그레이톤 변환 
	/// </summary>
	public void ChangeGrayScreen(float delay, float from, float to, float duration = 1.0f)
	{
		// The grayscale component is looked up only under the cinematic rig, once, and then
		// cached.
		if (_gray == null)
			_gray = cinematicCameraBase.GetComponentInChildren<CustomGrayscale>(true);

		_gray.enabled = true;
		// Each call starts a new fade. Overlapping fades all write grayRatio every frame until
		// each ends.
		StartCoroutine(_FadeInGray(_gray, delay, from, to, duration));
	}
	
	/// <summary>
	/// 화면 연출 모드 변경 
	/// </summary>
	public void ChangeOldScreen(bool isActive = true)
	{
		var cinematicFilmScreen = cinematicCameraBase.GetComponentInChildren<CustomFilmScreen>(true);
		var mainFilmScreen = mainGameCamera.GetComponentInChildren<CustomFilmScreen>(true);
		// Both film screens must exist; if either is missing, neither is toggled.
		if (null == cinematicFilmScreen || null == mainFilmScreen)
			return;

		if (isActive)
		{
			cinematicFilmScreen.OnScreen();
			mainFilmScreen.OnScreen();
		}
		else
		{
			cinematicFilmScreen.OffScreen();
			mainFilmScreen.OffScreen();
		}
	}

	IEnumerator _FadeInGray(CustomGrayscale scale, float delay, float from, float to, float duration)
	{
		// The delay uses scaled time, but the fade below uses unscaled time. With timeScale 0 the
		// delay stalls, while a fade already running still progresses.
		yield return new WaitForSeconds(delay);

		var passedTime = 0.0f;

		// Example: from 0 to 1 over 1s gives 0.5 after half a second. The <= test allows one step
		// past the end, and the final assignment pins the exact end value.
		while (passedTime <= duration)
		{
			scale.grayRatio = Mathf.Lerp(from, to, Mathf.Clamp01(passedTime / duration));
			passedTime += Time.unscaledDeltaTime;
			yield return null;
		}
		scale.grayRatio = to;

		yield break;
	}

	/// <summary>
	/// Swaps cameras instantly with no position or FOV blend. It does not clear _LerpCameraOn, so a
	/// blend already running still completes in LateUpdate.
	/// </summary>
	public void ForceChangeCinematicToIngameCamera()
	{
		mainGameCamera.enabled = true;
		mainGameCamera.gameObject.SetActive(true);
		cinematicCamera.enabled = false;
		cinematicCamera.gameObject.SetActive(false);
		Singleton.Singleton<SoundManager>.Instance.SetAudioListener(mainGameCameraListner);
	}

	/// <summary>
	/// 시네마틱 카메라가 타겟위치에 있도록 조정한후 카메라 위치를 옮긴다
	/// </summary>
	public void ChangeCameraToCinematicCamera(Transform target = null, float interpolationTime = 0.5f)
	{
		// The cinematic camera and the animation object return to their local origin, so the next
		// animation plays relative to the rig base.
		PluginUtil.InitLocalTransform(cinematicCamera.transform);
		PluginUtil.InitLocalTransform(cinematicActionController.transform);
		mainGameCamera.enabled = false;
		mainGameCamera.gameObject.SetActive(false);
		cinematicCamera.enabled = true;
		cinematicCamera.gameObject.SetActive(true);
		Singleton.Singleton<SoundManager>.Instance.SetAudioListener(cinematicCameraListner);
		if (null != target)
		{
			// With a target, the rig base starts at the main camera's pose before following the
			// target, so the cut has no visible jump in position.
			cinematicCameraTransformController.transform.position = mainGameCamera.transform.position;
			cinematicCameraTransformController.transform.rotation = mainGameCamera.transform.rotation;
			FollowCinematicCamera(target, 1, 8, 0);
		}
		// This blends the cinematic camera's FOV from the main camera's FOV to its own.
		StartCoroutine(LerpCameraFov(mainGameCamera, cinematicCamera, interpolationTime));
	}


	/// <summary>
	/// 카메라 바라보는 타겟 변경(카메라에 피봇 변경 없음)
	/// </summary>
	public void LookAtCamera(CAMERA_TYPE cameraType, Transform target, bool update = false, float followingRotSpeed = 3.0f)
	{
		// Any type other than CINEMA, including NONE, targets the main camera's controller.
		CameraTransformController cameraTransformController = null;

		if (cameraType == CAMERA_TYPE.CINEMA)
			cameraTransformController = cinematicCameraTransformController;
		else // default
			cameraTransformController = MainCameraTransformController;

		if (null != cameraTransformController)
		{
			cameraTransformController.SetLookAtTarget(target, update, followingRotSpeed);	
		}
	}



	/// <summary>
	/// 시네마틱 카메라가 따라가는 모델 설정
	/// </summary>
	public void FollowCinematicCamera(Transform target, float yOffset = 1.0f, float followSpeed = 8.0f, float followDistance = 0)
	{
		// The camera looks at and follows the same target, with update passed as false in both
		// calls.
		cinematicCameraTransformController.SetLookAtTarget(target, false, 3.0f);
		cinematicCameraTransformController.SetFollowingTarget(target, false, yOffset, followSpeed, followDistance);
	}

	/// <summary>
	/// 메인 카메라가 바라보는 타겟 해제, 타겟에서 발사된 이벤트등에 쓰이는거로 보면됨, 배틀이 시작되면 베이스의 parent 가 플레이어 루트 하위가 됨
	/// </summary>
	public void ReleaseMainCameraFollowingTarget(Transform targetParents)
	{
        // Reparents only if the rig is still under the given parent, so a stale call cannot detach
        // it from a newer target. It moves to playersRoot.
        if (mainGameCameraBase.transform.parent == targetParents)
        {
            mainGameCameraBase.transform.parent = Singleton.Singleton<GameManager>.Instance.inGameFolders.playersRoot;
        }
	}
	

	/// <summary>
	/// 메인 카메라가 바라보는 타겟 설정
	/// </summary>
	public void SetMainCameraFollowingTarget(Transform target)
	{
		// The base is reparented first so that InitLocalTransform acts relative to the new target.
		// A null target moves the base to the scene root.
		mainGameCameraBase.transform.parent = target;	
		PluginUtil.InitLocalTransform(mainGameCameraBase.transform);
		
		_SetAudioListener();
	}
	
	/// <summary>
	/// 메인 카메라 포지션 타겟만 조작(컨트롤 기능은 없음)
	/// </summary>
	public void ChangeMainCameraLookAtTarget(Transform target, bool update = false)
	{
		// The target is applied by a coroutine that may wait several frames, so the listener
		// update below can run before the target is set.
		SetAimTarget(target, update);
		_SetAudioListener();
	}
	
	public IEnumerator ChangeCameraToIngameCamera()
	{
		{
			// This offset is only used for the early-exit test; LateUpdate recomputes it on its
			// first run.
			_LerpCameraStartPosition = cinematicCamera.transform.position - mainGameCamera.transform.position;
			_LerpCameraTramform_To = mainGameCamera.transform;
			_LerpCameraTramform_From = cinematicCamera.transform;

			// Skip the blend when the cinematic camera is already within 0.01 units and 1 degree
			// of the main camera; LateUpdate never runs for this case, so both cameras and the
			// listener are switched here directly.
			if ( (0.01f >= _LerpCameraStartPosition.magnitude)
				&& (1.0f >= Quaternion.Angle(_LerpCameraTramform_To.rotation, _LerpCameraTramform_From.rotation)))
			{
				mainGameCamera.enabled = true;
				mainGameCamera.gameObject.SetActive(true);
				cinematicCamera.enabled = false;
				cinematicCamera.gameObject.SetActive(false);
				Singleton.Singleton<SoundManager>.Instance.SetAudioListener(mainGameCameraListner);
				StartCoroutine(LerpCameraFov(cinematicCamera, mainGameCamera, toMainCamTime));
				yield break;
			}
			
			// Timing uses realtimeSinceStartup, so the position blend ignores timeScale.
			_LerpCameraTramform_Duration = toMainCamTime;
			_LerpCameraFirstTime = true;
			_LerpCameraStartTime = Time.realtimeSinceStartup;
			_LerpCameraOn = true;
			
			// The coroutine resumes next frame while the cinematic camera is normally still
			// enabled, so _SetAudioListener keeps the cinematic listener. LateUpdate switches to
			// the main listener when the blend ends.
			yield return null;
			
			_SetAudioListener();
		}
	}

    /// <summary>
    /// Reads both FOVs once at the start and exits at once if they are equal. Example: 60 to 45
    /// over 0.5s gives 52.5 at 0.25s, and the last line pins 45.
    /// </summary>
    IEnumerator LerpCameraFov(Camera from, Camera to, float duration)
    {
        var startTime = Time.time;
        var toFov = to.fieldOfView;
        var fromFov = from.fieldOfView;
        var timeRatio = 0.0f;

        if (toFov == fromFov)
            yield break;

        // The FOV blend uses scaled Time.time, unlike the position blend, so with timeScale 0 it
        // never finishes. The loop writes only the target camera's field of view, starting from
        // the source camera's value; the source camera keeps its own.
        while (Time.time - startTime < duration)
        {
            timeRatio = Mathf.Clamp01((Time.time - startTime) / duration);

            to.fieldOfView	= tweenTypeFunction.Invoke(fromFov, toFov, timeRatio);
	        MafiaDebug.Debug.Log($"[CAMERA]", $" Cinematic fov :" + to.fieldOfView);
            yield return null;
        }

        to.fieldOfView = toFov;
    }

	/// <summary>
	/// Runs after the frame's Update calls, so each blend step uses the main camera's latest
	/// position.
	/// </summary>
	void LateUpdate()
	{
		if (_LerpCameraOn)
		{
			if (_LerpCameraFirstTime)
			{
				_LerpCameraFirstTime = false;
				// This recomputed offset is what the blend actually starts from.
				_LerpCameraStartPosition = cinematicCamera.transform.position - mainGameCamera.transform.position;
			}
			
			var perTime = 0.0f;
			var x = 0.0f;
			var y = 0.0f;
			var z = 0.0f;
			var lerpTime = Time.realtimeSinceStartup - _LerpCameraStartTime;
			
			if (Time.realtimeSinceStartup - _LerpCameraStartTime < _LerpCameraTramform_Duration)
			{
				// Example: a duration of 0.5 and 0.25s elapsed give perTime 0.5, placing the
				// camera at the eased midpoint between main position plus offset and main
				// position.
				perTime = Mathf.Clamp01(lerpTime / _LerpCameraTramform_Duration);
				x = tweenTypeFunction.Invoke(_LerpCameraStartPosition.x + _LerpCameraTramform_To.position.x, _LerpCameraTramform_To.position.x, perTime);
				y = tweenTypeFunction.Invoke(_LerpCameraStartPosition.y + _LerpCameraTramform_To.position.y, _LerpCameraTramform_To.position.y, perTime);
				z = tweenTypeFunction.Invoke(_LerpCameraStartPosition.z + _LerpCameraTramform_To.position.z, _LerpCameraTramform_To.position.z, perTime);

				_LerpCameraTramform_From.position = new Vector3(x, y, z);
				// The slerp starts from the rotation written on the previous frame. The turn
				// therefore compounds and closes faster than perTime alone suggests.
				_LerpCameraTramform_From.rotation = Quaternion.Slerp(_LerpCameraTramform_From.rotation, _LerpCameraTramform_To.rotation, perTime);
			}
			else
			{
				// Once time is up, the cinematic camera snaps exactly onto the main pose before
				// the cameras are swapped.
				_LerpCameraTramform_From.position = _LerpCameraTramform_To.position;
				_LerpCameraTramform_From.rotation = _LerpCameraTramform_To.rotation;

                // Because of the early return in ChangeCameraToIngameCamera, the main camera can
                // only be enabled here if another path enabled it. Otherwise its FOV blend starts
                // here, as it is switched on.
                if (!mainGameCamera.enabled)
                {
                    StartCoroutine(LerpCameraFov(cinematicCamera, mainGameCamera, 0.5f));
                }

				mainGameCamera.enabled = true;
				mainGameCamera.gameObject.SetActive(true);
				cinematicCamera.enabled = false;
				cinematicCamera.gameObject.SetActive(false);
				Singleton.Singleton<SoundManager>.Instance.SetAudioListener(mainGameCameraListner);
				
				_LerpCameraOn = false;
			}
		}
	}
	
	/// <summary>
	/// 카메라 포지션 변경 코루틴
	/// </summary>
	IEnumerator LerpCameraTramform(Transform from, Transform to, float duration)
	{
		MafiaDebug.Debug.Log($"[Camera]", "  Coroutine - Tranform lerping Start");
		
		// Uses scaled Time.time, so it stalls under timeScale 0. Each step eases from the
		// transform's own updated position, so the movement compounds toward the target rather
		// than following the curve exactly.
		var startTime = Time.time;
		var timeRatio = 0.0f;

		while (Time.time - startTime < duration)
		{
			timeRatio = Mathf.Clamp01((Time.time - startTime) / duration);

			var x = tweenTypeFunction.Invoke(from.position.x, to.position.x, timeRatio);
			var y = tweenTypeFunction.Invoke(from.position.y, to.position.y, timeRatio);
			var z = tweenTypeFunction.Invoke(from.position.z, to.position.z, timeRatio);

			from.position = new Vector3(x, y, z);
			from.rotation = Quaternion.Slerp(from.rotation, to.rotation, timeRatio);

			yield return new WaitForEndOfFrame();
		}

		from.position = to.position;
		from.rotation = to.rotation;

		yield break;
	}
	
	public void PlayCameraAnimation(CameraAnimation type)
	{
		// Intensity is fixed at 1.0, and nothing happens if the rig has no shaker.
		if (null != cameraShaker)
		{
			cameraShaker.PlayCameraAnimation(type, 1.0f);
		}
	}

	
	public void SetGunRecoil(GunRecoil recoil)
	{
		if (null != recoillingCamera)
		{
			recoillingCamera.SetGunRecoil(recoil);
		}
	}
	
	public void SetFireAnimParam(float rotationX, float rotationZ, float movementX, float movementY, float movementZ, float amplitudeX, float amplitudeZ, float decrementRotation, float decrementPosition)
	{
		if (null != cameraShaker)
		{
			cameraShaker.SetFireAnimParam(rotationX, rotationZ, movementX, movementY, movementZ, amplitudeX, amplitudeZ, decrementRotation, decrementPosition);
		}
	}

	public void OnStart_Battle()
	{
		// Recoil updates are enabled here and disabled again in OnEnd_Battle. The shaker gets
		// OnStart but no matching stop call in this class.
		if (null != recoillingCamera)
		{
			recoillingCamera.DisableUpdate = false;
		}

		if (null != cameraShaker)
		{
			cameraShaker.OnStart();
		}
	}

	public void OnEnd_Battle()
	{
		EnableShotGunAimCollider(false);
		EnableBlurCamera(false);

		if (null != recoillingCamera)
		{
			recoillingCamera.DisableUpdate = true;
		}
	}

	public void EnableOldFilmEffect(bool enable)
	{
		// Acts on whichever camera is current at call time, and a later camera switch does not
		// carry the setting over.
		var oldFilm = GetNowCamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>();

		if (null != oldFilm)
		{
			oldFilm.enabled = enable;
		}
	}

	/// <summary>
	/// 카메라 포지션 타겟만 조작(컨트롤 기능은 없음)
	/// </summary>
	public void SetAimTarget(Transform targetTransform, bool autoTarget = false)
	{
		StartCoroutine(_SetAimTarget(targetTransform, autoTarget));
	}

	/// <summary>
	/// The real work is deferred to this coroutine so that calls made before LoadCamera still apply
	/// once it runs.
	/// </summary>
	IEnumerator _SetAimTarget(Transform targetTransform, bool autoTarget = false)
	{
		// Wait until LoadCamera has run and the movement controller exists. Assigning the target
		// that is already the look-at target does nothing.
		while (!_InitData || null == MainCameraTransformController || null == MainCameraTransformController.movementController)
		{
			// Logged once per frame for as long as the wait lasts.
			MafiaDebug.Debug.Log($"[AIM ERROR]" ,$"김민수에게 바로 전달 바랍니다.!! (aim) SetAimTarget MainCameraTransformController is null! ");
			yield return null;
		}

		if (MainCameraTransformController.movementController.lookAtTarget == targetTransform)
			yield break;

		// A null target is only logged and is still passed on, unless the current look-at target
		// is already null.
		if (null == targetTransform)
		{
			MafiaDebug.Debug.Log($"[AIM ERROR]","(aim) targetTransform is null!!");
		}
		
		// The update argument is !autoTarget, so an auto target is set with update false. The
		// first assignment fully resets the aim.
		if (_InitAimTarget)
		{
			var now_vec = Singleton.Singleton<GameManager>.Instance.cameraManager.AimControl.transform.forward;
			Singleton.Singleton<GameManager>.Instance.cameraManager.MainCameraTransformController.SetLookAtTarget(targetTransform, !autoTarget, 3.0f);
			Singleton.Singleton<GameManager>.Instance.cameraManager.AimControl.ResetAim();
			_InitAimTarget = false;
			
			MafiaDebug.Debug.Log($"[AIM ERROR]", $"(aim) ResetAim");
		}
		else
		{
			// Later assignments remember the aim's forward vector and turn the aim control back to
			// it after the new target is set. ResetAimFromLocalRot then keeps the player's aim
			// direction.
			var now_vec = Singleton.Singleton<GameManager>.Instance.cameraManager.AimControl.transform.forward;
			Singleton.Singleton<GameManager>.Instance.cameraManager.MainCameraTransformController.SetLookAtTarget(targetTransform, !autoTarget, 3.0f);
			Singleton.Singleton<GameManager>.Instance.cameraManager.AimControl.transform.LookAt(now_vec + Singleton.Singleton<GameManager>.Instance.cameraManager.AimControl.transform.position);
			Singleton.Singleton<GameManager>.Instance.cameraManager.AimControl.ResetAimFromLocalRot();
			
			MafiaDebug.Debug.Log($"[AIM ERROR]",$"(aim) ResetAimFromLocalRot");
		}
	}

	/// <summary>
	/// Both shotgun collider methods do nothing when the main camera had no ShotGunAimCollider at
	/// load.
	/// </summary>
	public void ResetShotGunAimCollider(Vector3 colliderScale, System.Action<bool> onCollider)
	{
		if (null != _shotGunAimCollider)
		{
			_shotGunAimCollider.ResetCollider(colliderScale, onCollider);
		}
	}

	public void EnableShotGunAimCollider(bool enable)
	{
		if (null != _shotGunAimCollider)
		{
			_shotGunAimCollider.EnableCollider(enable);
		}
	}

	public void EnableBlurCamera(bool enable)
	{
		// Blur is toggled on both cameras whichever one is active, so both camera references must
		// exist.
		BlurOptimized blur = cinematicCamera.GetComponent<BlurOptimized>();
		
		if (null != blur)
		{
			blur.enabled = enable;
		}

		blur = mainGameCamera.GetComponent<BlurOptimized>();

		if (null != blur)
		{
			blur.enabled = enable;
		}
	}
}
