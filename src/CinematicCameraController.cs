/*
 * Drives a camera Animator through named triggers for intro, cutscene and win/lose shots, and
 * provides handlers that animation events call while those clips play. Awake hashes every trigger
 * name once, Init resolves the local player, one opposing player and their main shooters, and
 * PlayCamearaAnimation enables the Animator and fires the trigger matching an enum value. The
 * event handlers share state: _shooterActor picks whose animator receives parameter writes,
 * _parameterName names the parameter being written, and _targetTransform, found by
 * FindNodeNameCallbackFromAnimation, is where AttachObjectCallbackFromAnimation parents spawned
 * prefabs. ResetCameraAnimation disables the Animator and returns the camera to its parent's
 * origin.
 */
using UnityEngine;
using Singleton;

public class CinematicCameraController : MonoBehaviour
{
    /// <summary>
    /// Shot selector for the enum overload of PlayCamearaAnimation; every member except None has
    /// its own case there, mapped to the hash of the same-named trigger.
    /// </summary>
    public enum CameraAinmationType
    {
        /// <summary>
        /// None has no case of its own, so passing it reaches the default branch and fires the PVP
        /// intro trigger.
        /// </summary>
        None = -1,
        PVP_Intro = 0,              // PVP모드
        Robbery_Intro = 1,          // 털기
        Event_Truck_Intro = 2,      // 골드트럭
        Event_Boss1_Intro = 3,
        Event_Boss2_Intro = 4,
        Event_Boss3_Intro = 5,
        Claus_Cut01_Cam = 6,
        Claus_Cut02_Cam = 7,
        Claus_Cut03_Cam = 8,
        GoldFinger_Cut01_Cam = 9,
        GoldFinger_Cut02_Cam = 10,
        GoldFinger_Cut03_Cam = 11,
        Cut01_Cam = 12,
        Cut02_Cam = 13,
        Claus_Cut04_Cam = 14,
        Cut03_Cam = 15,
        Cut04_Cam = 16,
        Cut05_Cam = 17,
        Cut06_Cam = 18,
        Cut07_Cam = 19,
        Defeat_OppAction_Cam = 20,
        Event_Jack_Intro = 21,
        Event_ACDC_Boss_1_Intro = 22,
        Event_NW_Boss_1_Intro = 23,
        Event_CRA_Boss_1_Intro = 24,
        Event_SV_Boss_1_Intro = 25,
        Event_MiddleBoss_1_Intro = 26,
        Event_MiddleBoss_2_Intro = 27,
        Event_MiddleBoss_3_Intro = 28,
        Event_MiddleBoss_4_Intro = 29,
        Event_MiddleBoss_5_Intro = 30,
        Event_MiddleBoss_6_Intro = 31,
        Event_GoldTruck_Intro = 32,
        Event_Win = 33,
        Event_Lose = 34,
        PVE_Intro = 35,
    }

    // 카메라 애니메이션 컨트롤러
    public Animator cameraAnimator;

    /// <summary>
    /// Trigger hashes filled in Awake, so SetTrigger takes an int instead of hashing a string on
    /// every call; they stay zero until Awake has run.
    /// </summary>
    int PVP_ID;
    int Robbery_ID;
    int Event_Truck_ID;
    int Event_Boss1_ID;
    int Event_Boss2_ID;
    int Event_Boss3_ID;
    int Claus_Cut01_Cam;
    int Claus_Cut02_Cam;
    int Claus_Cut03_Cam;
    int Claus_Cut04_Cam;
    int GoldFinger_Cut01_Cam;
    int GoldFinger_Cut02_Cam;
    int GoldFinger_Cut03_Cam;
    int Cut01_Cam;
    int Cut02_Cam;
    int Cut03_Cam;
    int Cut04_Cam;
    int Cut05_Cam;
    int Cut06_Cam;
    int Cut07_Cam;
    int Defeat_OppAction_Cam;
    int Event_Jack_Intro;
    int Event_ACDC_Boss_1_Intro;
    int Event_NW_Boss_1_Intro;
    int Event_CRA_Boss_1_Intro;
    int Event_SV_Boss_1_Intro;
    int Event_MiddleBoss_1_Intro;
    int Event_MiddleBoss_2_Intro;
    int Event_MiddleBoss_3_Intro;
    int Event_MiddleBoss_4_Intro;
    int Event_MiddleBoss_5_Intro;
    int Event_MiddleBoss_6_Intro;
    int Event_GoldTruck_Intro;
    int Event_Win;
    int Event_Lose;
    int PVE_Intro;

    // 파라미터 이름
    string _parameterName;

    /// <summary>
    /// Bone under _shooterActor found by FindNodeNameCallbackFromAnimation;
    /// AttachObjectCallbackFromAnimation parents new objects here and logs an error while it is
    /// null.
    /// </summary>
    Transform _targetTransform;
    MAFIA.Player _localPlayer;
    MAFIA.Player _opponentPlayer;
    /// <summary>
    /// Shooter whose animator receives the SetBool, SetInteger and SetFloat calls; Init sets it to
    /// the local shooter and SetPlayerCallbackFromAnimation can switch it to the opponent's.
    /// </summary>
    ShooterBase _shooterActor;
    ShooterBase _localShooter;
    ShooterBase _opponenetShooter;

	// Use this for initialization
	public void Awake ()
    {
        // Each string must match a trigger parameter in the camera's Animator controller exactly;
        // a mismatched name hashes fine but its SetTrigger sets no trigger.
        PVP_ID      = Animator.StringToHash("PVP_Intro");
        Robbery_ID  = Animator.StringToHash("Robbery_Intro");
        Event_Truck_ID = Animator.StringToHash("Event_Truck_Intro");
        Event_Boss1_ID = Animator.StringToHash("Event_Boss1_Intro");
        Event_Boss2_ID = Animator.StringToHash("Event_Boss2_Intro");
        Event_Boss3_ID = Animator.StringToHash("Event_Boss3_Intro");
        Claus_Cut01_Cam = Animator.StringToHash("Claus_Cut01_Cam");
        Claus_Cut02_Cam = Animator.StringToHash("Claus_Cut02_Cam");
        Claus_Cut03_Cam = Animator.StringToHash("Claus_Cut03_Cam");
        Claus_Cut04_Cam = Animator.StringToHash("Claus_Cut04_Cam");
        GoldFinger_Cut01_Cam = Animator.StringToHash("GoldFinger_Cut01_Cam");
        GoldFinger_Cut02_Cam = Animator.StringToHash("GoldFinger_Cut02_Cam");
        GoldFinger_Cut03_Cam = Animator.StringToHash("GoldFinger_Cut03_Cam");
        Cut01_Cam = Animator.StringToHash("Cut01_Cam");
        Cut02_Cam = Animator.StringToHash("Cut02_Cam");
        Cut03_Cam = Animator.StringToHash("Cut03_Cam");
        Cut04_Cam = Animator.StringToHash("Cut04_Cam");
        Cut05_Cam = Animator.StringToHash("Cut05_Cam");
        Cut06_Cam = Animator.StringToHash("Cut06_Cam");
        Cut07_Cam = Animator.StringToHash("Cut07_Cam");
        Defeat_OppAction_Cam = Animator.StringToHash("Defeat_OppAction_Cam");
        Event_Jack_Intro = Animator.StringToHash("Event_Jack_Intro");
        Event_ACDC_Boss_1_Intro = Animator.StringToHash("Event_ACDC_Boss_1_Intro");
        Event_NW_Boss_1_Intro = Animator.StringToHash("Event_NW_Boss_1_Intro");
        Event_CRA_Boss_1_Intro = Animator.StringToHash("Event_CRA_Boss_1_Intro");
        Event_SV_Boss_1_Intro = Animator.StringToHash("Event_SV_Boss_1_Intro");
        Event_MiddleBoss_1_Intro = Animator.StringToHash("Event_MiddleBoss_1_Intro");
        Event_MiddleBoss_2_Intro = Animator.StringToHash("Event_MiddleBoss_2_Intro");
        Event_MiddleBoss_3_Intro = Animator.StringToHash("Event_MiddleBoss_3_Intro");
        Event_MiddleBoss_4_Intro = Animator.StringToHash("Event_MiddleBoss_4_Intro");
        Event_MiddleBoss_5_Intro = Animator.StringToHash("Event_MiddleBoss_5_Intro");
        Event_MiddleBoss_6_Intro = Animator.StringToHash("Event_MiddleBoss_6_Intro");
        Event_GoldTruck_Intro = Animator.StringToHash("Event_GoldTruck_Intro");
        Event_Win = Animator.StringToHash("Event_Win");
        Event_Lose = Animator.StringToHash("Event_Lose");
        PVE_Intro = Animator.StringToHash("PVE_Intro");
    }

    public void Init()
    {
        // Must run after BattlePlayerManager holds the battle's players, because the later
        // handlers read the players and shooters cached here.
        _localPlayer = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
        if(null != _localPlayer)
        {
            _shooterActor = _localShooter = _localPlayer.GetMainShooter();
        }

        // Takes the first player from the collection returned for teams other than the local
        // player's, so it needs a local player and at least one opposing player.
        _opponentPlayer = Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(
            _localPlayer.playerInfo.playerData.team, false)[0];
        if(null != _opponentPlayer)
        {
            _opponenetShooter = _opponentPlayer.GetMainShooter();
        }
    }

    // 연출 시작.
    public void PlayCamearaAnimation( CameraAinmationType type )
    {
        // ResetCameraAnimation disables the Animator, so it is re-enabled here before the trigger
        // is set; otherwise the shot would not play.
        cameraAnimator.enabled = true;

        // Adding a shot takes four matching edits: an enum member, a field, its hash in Awake and
        // a case here.
        switch (type)
        {
            case CameraAinmationType.PVP_Intro:
                cameraAnimator.SetTrigger(PVP_ID);
                break;
            case CameraAinmationType.Robbery_Intro:
                cameraAnimator.SetTrigger(Robbery_ID);
                break;
            case CameraAinmationType.Event_Truck_Intro:
                cameraAnimator.SetTrigger(Event_Truck_ID);
                break;
            case CameraAinmationType.Event_Boss1_Intro:
                cameraAnimator.SetTrigger(Event_Boss1_ID);
                break;
            case CameraAinmationType.Event_Boss2_Intro:
                cameraAnimator.SetTrigger(Event_Boss2_ID);
                break;
            case CameraAinmationType.Event_Boss3_Intro:
                cameraAnimator.SetTrigger(Event_Boss3_ID);
                break;
            case CameraAinmationType.Claus_Cut01_Cam:
                cameraAnimator.SetTrigger(Claus_Cut01_Cam);
                break;
            case CameraAinmationType.Claus_Cut02_Cam:
                cameraAnimator.SetTrigger(Claus_Cut02_Cam);
                break;
            case CameraAinmationType.Claus_Cut03_Cam:
                cameraAnimator.SetTrigger(Claus_Cut03_Cam);
                break;
            case CameraAinmationType.Claus_Cut04_Cam:
                cameraAnimator.SetTrigger(Claus_Cut04_Cam);
                break;
            case CameraAinmationType.GoldFinger_Cut01_Cam:
                cameraAnimator.SetTrigger(GoldFinger_Cut01_Cam);
                break;
            case CameraAinmationType.GoldFinger_Cut02_Cam:
                cameraAnimator.SetTrigger(GoldFinger_Cut02_Cam);
                break;
            case CameraAinmationType.GoldFinger_Cut03_Cam:
                cameraAnimator.SetTrigger(GoldFinger_Cut03_Cam);
                break;
            case CameraAinmationType.Cut01_Cam:
                cameraAnimator.SetTrigger(Cut01_Cam);
                break;
            case CameraAinmationType.Cut02_Cam:
                cameraAnimator.SetTrigger(Cut02_Cam);
                break;
            case CameraAinmationType.Cut03_Cam:
                cameraAnimator.SetTrigger(Cut03_Cam);
                break;
            case CameraAinmationType.Cut04_Cam:
                cameraAnimator.SetTrigger(Cut04_Cam);
                break;
            case CameraAinmationType.Cut05_Cam:
                cameraAnimator.SetTrigger(Cut05_Cam);
                break;
            case CameraAinmationType.Cut06_Cam:
                cameraAnimator.SetTrigger(Cut06_Cam);
                break;
            case CameraAinmationType.Cut07_Cam:
                cameraAnimator.SetTrigger(Cut07_Cam);
                break;
            case CameraAinmationType.Defeat_OppAction_Cam:
                cameraAnimator.SetTrigger(Defeat_OppAction_Cam);
                break;
            case CameraAinmationType.Event_Jack_Intro:
                cameraAnimator.SetTrigger(Event_Jack_Intro);
                break;
            case CameraAinmationType.Event_ACDC_Boss_1_Intro:
                cameraAnimator.SetTrigger(Event_ACDC_Boss_1_Intro);
                break;
            case CameraAinmationType.Event_NW_Boss_1_Intro:
                cameraAnimator.SetTrigger(Event_NW_Boss_1_Intro);
                break;
            case CameraAinmationType.Event_CRA_Boss_1_Intro:
                cameraAnimator.SetTrigger(Event_CRA_Boss_1_Intro);
                break;
            case CameraAinmationType.Event_SV_Boss_1_Intro:
                cameraAnimator.SetTrigger(Event_SV_Boss_1_Intro);
                break;
            case CameraAinmationType.Event_MiddleBoss_1_Intro:
                cameraAnimator.SetTrigger(Event_MiddleBoss_1_Intro);
                break;
            case CameraAinmationType.Event_MiddleBoss_2_Intro:
                cameraAnimator.SetTrigger(Event_MiddleBoss_2_Intro);
                break;
            case CameraAinmationType.Event_MiddleBoss_3_Intro:
                cameraAnimator.SetTrigger(Event_MiddleBoss_3_Intro);
                break;
            case CameraAinmationType.Event_MiddleBoss_4_Intro:
                cameraAnimator.SetTrigger(Event_MiddleBoss_4_Intro);
                break;
            case CameraAinmationType.Event_MiddleBoss_5_Intro:
                cameraAnimator.SetTrigger(Event_MiddleBoss_5_Intro);
                break;
            case CameraAinmationType.Event_MiddleBoss_6_Intro:
                cameraAnimator.SetTrigger(Event_MiddleBoss_6_Intro);
                break;
            case CameraAinmationType.Event_GoldTruck_Intro:
                cameraAnimator.SetTrigger(Event_GoldTruck_Intro);
                break;
            case CameraAinmationType.Event_Win:
                cameraAnimator.SetTrigger(Event_Win);
                break;
            case CameraAinmationType.Event_Lose:
                cameraAnimator.SetTrigger(Event_Lose);
				break;
			case CameraAinmationType.PVE_Intro:
				cameraAnimator.SetTrigger(PVE_Intro);
				break;

			// Reached by None and by any int cast to the enum that has no case, so those values
			// play the PVP intro.
			default:
                cameraAnimator.SetTrigger(PVP_ID);
                break;
        }
        
    }

    /// <summary>
    /// Disabling the Animator first stops it from writing the camera transform, so the zeroed local
    /// rotation and position are not overwritten by the clip; the next enum-based play re-enables
    /// it.
    /// </summary>
    public void ResetCameraAnimation()
    {
        cameraAnimator.enabled = false;
        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Unlike the enum overload, this hashes the name on each call and does not enable the
    /// Animator, so after ResetCameraAnimation it relies on the Animator being enabled elsewhere.
    /// </summary>
    public void PlayCamearaAnimation( string trigName )
    {
        cameraAnimator.SetTrigger(trigName);
    }

    #region animation Callback Functions
    /// <summary>
    /// An animation event passes 0 to make later parameter writes target the opponent's shooter;
    /// any other value leaves _shooterActor as it is, and only Init sets it back to the local
    /// shooter.
    /// </summary>
    public void SetPlayerCallbackFromAnimation(int value)
    {
		if (value == 0)
        {
            _shooterActor = _opponenetShooter;
        }
	}

    /// <summary>
    /// Passes the event's index as the first argument to the BossModePopup;
    /// CloseBackgroundCallbackFromAnimation closes the same popup type.
    /// </summary>
    public void OpenBackgroundCallbackFromAnimation(int index)
    {
        PopupManager.Open<BossModePopup>(index, null, null, true);
    }

    public void CloseBackgroundCallbackFromAnimation()
    {
        PopupManager.Close<BossModePopup>();
    }

    /// <summary>
    /// Scale comes from the animation event's float, so a clip can slow or speed play during a
    /// shot; ResetTimeScaleCallbackFromAnimation undoes it.
    /// </summary>
    public void SetTimeScaleCallbackFromAnimation( float scale )
    {
        Singleton<TimeManager>.Instance.SetTimeScale(scale, 0f);
    }

    public void ResetTimeScaleCallbackFromAnimation()
    {
        Singleton<TimeManager>.Instance.ResetTimeScale();
    }

    /// <summary>
    /// Event value 0 sets the named bool parameter to false and any other value sets it to true.
    /// </summary>
    public void SetParameterBoolCallbackFromAnimation( int value )
    {
        if(null != _parameterName)
        {
            if(value == 0)
            {
                _shooterActor.mafiaAnimator.animator.SetBool(_parameterName, false);
            }
            else
            {
                _shooterActor.mafiaAnimator.animator.SetBool(_parameterName, true);
            }
            // The name is cleared after the write so each parameter name is used for a single
            // event.
            _parameterName = string.Empty;
        }
    }

    /// <summary>
    /// Writes the event's int straight to the named integer parameter, only when both a name and a
    /// target shooter are present.
    /// </summary>
    public void SetParameterIntCallbackFromAnimation(int value)
    {
        if (null != _parameterName && null != _shooterActor)
        {
            _shooterActor.mafiaAnimator.animator.SetInteger(_parameterName, value);
            // Cleared after the write, as in the bool and float setters.
            _parameterName = string.Empty;
        }
    }

    /// <summary>
    /// Same pattern as the int setter, for float parameters.
    /// </summary>
    public void SetParameterFloatCallbackFromAnimation( float value )
    {
        if(null != _parameterName && null != _shooterActor)
        {
            _shooterActor.mafiaAnimator.animator.SetFloat(_parameterName, value);
            _parameterName = string.Empty;
        }
    }

    /// <summary>
    /// An empty or null name, or no shooter, leaves the previous _targetTransform untouched.
    /// </summary>
    public void FindNodeNameCallbackFromAnimation(string name)
    {
        if(!string.IsNullOrEmpty(name) && null != _shooterActor)
        {
            // Searches the whole hierarchy below the shooter's transform, so the node can be a
            // nested bone; a miss stores null and logs the name.
            _targetTransform = PluginUtil.FindRecursive(_shooterActor.transform, name);

            if(null == _targetTransform)
            {
                MafiaDebug.Debug.LogError("Can't find node( " + name + " )");
            }
        }
    }

    /// <summary>
    /// The path names a prefab in the "battle__camera" bundle; it is loaded before the target
    /// check, so it loads even when no target is set.
    /// </summary>
    public void AttachObjectCallbackFromAnimation(string path)
    {
        GameObject objTemplate = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(
            "battle__camera", path, LoadedAssetType.Prefab);
        
        if (null != _targetTransform)
        {            
            if (null != objTemplate)
            {
                GameObject temp = GameObject.Instantiate(objTemplate) as GameObject;
                // Assigning Transform.parent keeps the object's world pose, which is why
                // InitLocalTransform is applied to it right after.
                temp.transform.parent = _targetTransform;
                PluginUtil.InitLocalTransform(temp.transform);
            }
            else
            {
                // Reached when the prefab at path could not be loaded, although the message speaks
                // of a node.
                MafiaDebug.Debug.LogError("Can't find node( " + path + " )");
            }
        }
        else
        {
            MafiaDebug.Debug.LogError("not set target node");
        }
    }

    /// <summary>
    /// Ends car-path tracking for both players and sets their movement to NONE, so both cars stop;
    /// it reads the players cached by Init, which must have run first.
    /// </summary>
    public void StopCarFromAnimaition()
    {
        Singleton<GameManager>.Instance.carPathManager.EndTracker(_localPlayer.tracker);
        _localPlayer.tracker.SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.NONE);

        Singleton<GameManager>.Instance.carPathManager.EndTracker(_opponentPlayer.tracker);
        _opponentPlayer.tracker.SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.NONE);
    }
	#endregion
}
