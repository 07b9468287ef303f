/*
 * Holds a car's battle movement state and delegates motion to a swappable track behaviour chosen
 * by movement type. CreateTracker and InitTracker register the owner with the game's car path
 * manager, then pick PATH for a controlled target or SQUID otherwise. OnStartBattle then
 * initializes and enables that behaviour. Disabling turns off boid collisions, ends path tracking
 * and swaps in a NONE behaviour. FrameMove must be called from outside, since this class does not
 * call it from Update.
 */
using UnityEngine;
using Singleton;

[RequireComponent (typeof(Rigidbody))]
public class Tracker : MonoBehaviour {
	public MAFIA.BATTLE_TEAM team;

	public bool collisionWithBoid = true;

	public CarPathRunner runner;
	
	public Vector3 [] bodyPositions = new Vector3[3]; 
	public Vector3 bodyFowardPosition = new Vector3(0, 0, 0);
	
	public bool isFirstMove = true;
	
	public Vector3 oldAngle;
	public Vector3 angularVel;
	public float targetInclineAngle = 0;
	public float currentInclineAngle = 0;
	public float inclineAngleVelocity = 0;
	
	public float collisionRadius = 1.0f;
	
	public MAFIA.BATTLE_TRACK_MOVEMENT_TYPE trackMoveType = MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.SQUID;
	
	public int collisionGrade = 10;
	
	public float headAngle = 0;
	
	public TrackBehaviourBase trackBehaviour;
	
	public Rigidbody trackerRigidbody;

	public MAFIA.Player	owner;

	// Use this for initialization
	void Awake () {
		// CreateTracker and InitTracker read owner directly, so it must exist on this object.
		owner = GetComponent<MAFIA.Player> ();
		isFirstMove = true;
		for(int i = 0; i < bodyPositions.Length; i++) {
			bodyPositions[i] = Vector3.zero;
		}
		
		trackerRigidbody = GetComponent<Rigidbody>();
	}

	public void Disable() {
		SetEnable(false);
	}

	public void SetEnable(bool value) {
		if(value == false) {
			CollideWithBoids(false);
			if(Singleton<GameManager>.Instance.carPathManager != null) {
				Singleton<GameManager>.Instance.carPathManager.EndTracker(this);
			}
			// After this swap, the StartFight(false) call reaches the NONE behaviour rather than
			// the one just replaced.
			SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.NONE);
			StartFight(false);
		}
		else if(value == true) {
			// Enabling assumes a behaviour was already set, for example by InitTracker.
			trackBehaviour.InitBehaviour();
			StartFight(true);
		}
	}
	
	public void StartFight(bool value) {
		trackBehaviour.EnableCarRotate(value);
	}

	public void CollideWithBoids(bool collide) {
		collisionWithBoid = collide;
	}

	public void FrameMove(float dt) {
		if(trackBehaviour != null) {
			trackBehaviour.FrameMove(dt);
		}
	}
	
	public void CreateTracker() {
		// A runner is created only once, and only when player info exists. The rename call runs
		// every time.
		if (runner == null && owner.playerInfo != null)
		{
			runner = Singleton<GameManager>.Instance.carPathManager.CreatePathRunner(owner);
		}
		Singleton<GameManager>.Instance.carPathManager.ChangeNamePathRunner(owner);
	}
	
	//이름에 따른 graphpath 셋팅
	public void InitTracker() {
		Singleton<GameManager>.Instance.carPathManager.InitPathRunner(owner);
		if (owner.playerInfo.playerData.controlledTarget) {
			SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.PATH);
		}
		else {
			SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.SQUID);
		}
	}
	
	// 배틀 때
	public void OnStartBattle() {
		SetEnable(true);
	}
		
	public void SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE type) {
		// Here GetType is the behaviour's own method returning the enum. Requesting the current
		// type therefore keeps the existing instance and its state.
		if(trackBehaviour != null && trackBehaviour.GetType() == type) {
			return;
		}
		
		trackMoveType = type;
		
		switch(type) {
			case MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.BOID:
				TrackBoidBehaviour boidBehaviour = new TrackBoidBehaviour();
				boidBehaviour.SetOwnerTracker(this);
				boidBehaviour.InitPos();
				trackBehaviour = boidBehaviour;
				break;
			case MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.GRAPH_PATH:
				trackBehaviour = new TrackGraphPathBehaviour();
				trackBehaviour.SetOwnerTracker(this);
				break;
			case MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.SQUID:
				trackBehaviour = new TrackSquidBehaviour();
				trackBehaviour.SetOwnerTracker(this);
				break;
			case MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.PVP_END:
				trackBehaviour = new TrackPVPEndBehavior();
				trackBehaviour.SetOwnerTracker(this);
				break;
			case MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.PATH:
				trackBehaviour = new TrackPathBehaviour();
				trackBehaviour.SetOwnerTracker(this);
				break;
			case MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.WAVE_IN:
				TrackWaveBehaviour waveBehaviour = new TrackWaveBehaviour ();
				waveBehaviour.SetOwnerTracker (this);
				waveBehaviour.InitSpawnPos ();
				trackBehaviour = waveBehaviour;
				break;
			case MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.NONE:
				trackBehaviour = new TrackBehaviourNone ();
				break;
			default:
				// Unlisted types leave no behaviour. FrameMove and OnDrawGizmos both skip a null
				// one.
				trackBehaviour = null;
				break;
		}
	}
	
	void OnDrawGizmos() {
		if(trackBehaviour == null) {
			return;
		}
		
		trackBehaviour.OnDrawGizmos();
	}
}
