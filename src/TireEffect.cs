/*
 * Drives a car tire's ground particles and tire sound from the owner car's ground material and
 * from drift calls. When the surface changes, TireEffectObject fetches a run effect and a drift
 * smoke effect, chosen by tire side and material. It keeps one instance per prefab name and plays
 * only the current one. Drift resets a timer, shows the smoke and spawns a pooled trail. Update
 * removes both once the timer passes the show time, so Drift must keep being called to hold them.
 * Sound switches between a looping run clip and a skid sequence played by a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MafiaDebug;
using Singleton;

public class TireEffect : MonoBehaviour {
	public bool frontTire = true;
	public UnitCar Owner;
		
	private TireEffectObject runEff_ = new TireEffectObject();
	private TireEffectObject driftSmokeEff_ = new TireEffectObject();
	/// <summary>
	/// This is how many seconds drift visuals survive after the last Drift call. Update compares
	/// the running timer against it.
	/// </summary>
	private float driftEffectShowTime = 0.5f;
	public GameObject driftTrailEffPrefab;
	mfObjectPoolElement driftTrailEff;
	
	float curDriftEffectShowTime;
	bool showRunEff;
	/// <summary>
	/// This is half the renderer's height, set in Start. Effects are placed this far below the
	/// tire's center so they sit at the ground contact point.
	/// </summary>
	float tireSize;
	MAFIA.MATERIAL_TYPE groundMaterialTypeOld;
	
	Renderer meshRenderer;

	AudioSource audioSource;
	bool _isDrift;
	Coroutine skidmarkSoundCoroutine;

	enum STATE_TIRE {
		RUN,
		DRIFT,
	};

	void Awake() {
		// The audio source is taken from the parent, not from this object.
		audioSource = this.transform.parent.GetComponent<AudioSource>();
		if(null != audioSource) {
			Singleton<SoundManager>.Instance.SetGroup(MAFIA.SOUND_CATEGORY.effect_vol,ref audioSource);
		}
	}

	/// <summary>
	/// Reparents the chosen instance to the tire's parent with identity rotation and puts it at the
	/// contact point. A null result from GetNowEff leaves nothing to place.
	/// </summary>
	void _CreateEffect(ParticleObject obj,TireEffectObject target) {
		ParticleObject particle = target.GetNowEff(obj);
		if(null == particle) {
			return;	
		}
		particle.particle.transform.parent		= this.transform.parent;
		particle.particle.transform.localRotation = Quaternion.identity;
		particle.particle.transform.position	= this.transform.position + 
													Vector3.down * tireSize;
		particle.particle.SetActive(true);	
	}

	void ResetRunEffect() {
		MAFIA.EFFECT_ACTION_TYPE type = MAFIA.EFFECT_ACTION_TYPE.RUN_TIRE_F;
		if (!frontTire) {
			type = MAFIA.EFFECT_ACTION_TYPE.RUN_TIRE_B;
		}
		
		// Picks a random effect for this tire side and the last concrete ground material.
		ParticleObject particleRun = Singleton<BattleParticleManager>.Instance.GetRandom(type, groundMaterialTypeOld);
		_CreateEffect(particleRun, runEff_);
	}

	void ResetDriftEffect() {
		MAFIA.EFFECT_ACTION_TYPE type = MAFIA.EFFECT_ACTION_TYPE.DRITF_TIRE_F;
		if (!frontTire) {
			type = MAFIA.EFFECT_ACTION_TYPE.DRITF_TIRE_B;
		}
		
		ParticleObject particleDrift = Singleton<BattleParticleManager>.Instance.GetRandom(type, groundMaterialTypeOld);
		_CreateEffect(particleDrift, driftSmokeEff_);
	}


	
	void UpdateEffect() {
		if(null ==Owner) {
			return;	
		}
		
		// NONE is ignored, so the last concrete surface stays in use. Effects and run sound reset
		// only when the surface actually changes.
		if(MAFIA.MATERIAL_TYPE.NONE != Owner.groundMaterial
			&& Owner.groundMaterial != groundMaterialTypeOld) {
			groundMaterialTypeOld = Owner.groundMaterial;
			ResetRunEffect();		
			ResetDriftEffect();	
			_PlaySound(false);
		}
	}
	
	// Use this for initialization
	void Start () {
		meshRenderer = GetComponent<Renderer>();
		if(null == meshRenderer) {
			meshRenderer = GetComponentInChildren<Renderer>();	
		}
		
		// For example, a wheel mesh 0.6 units tall gives a tireSize of 0.3.
		tireSize = meshRenderer.bounds.size.y * 0.5f;
		curDriftEffectShowTime = 0;
		
		// The pool is created once per prefab with 32 objects and no growth, and every tire using
		// that prefab shares it. Drift checks Spawn's result for null before using it.
		if(null != driftTrailEffPrefab && !Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool(driftTrailEffPrefab)) {
			ObjectPoolData poolData = new ObjectPoolData();
			poolData.initSize = 32;
			poolData.increasement = false;
			Singleton<mfObjectPoolManager>.Instance.CreatePool(driftTrailEffPrefab, poolData);
		}
	}
	
	void Update() {
		// Drift resets this timer to zero and DriftEnd sets it to the limit. Because deltaTime is
		// added before the strict comparison, the very next Update after DriftEnd cleans up.
		curDriftEffectShowTime += Time.deltaTime;
		UpdateEffect();
		if(curDriftEffectShowTime > driftEffectShowTime) {
			if(driftTrailEff) {
				driftTrailEff.Despawn();
				driftTrailEff = null;
			}
			// The smoke is hidden only while its object is still active. DeactivateAll then stops
			// every cached smoke particle system.
			if(null != driftSmokeEff_.nowEff && null != driftSmokeEff_.nowEff.particle
				&& driftSmokeEff_.nowEff.particle.activeSelf) {
					driftSmokeEff_.nowEff.particle.SetActive(false);
					driftSmokeEff_.DeactivateAll();
			}
		}
	}
	
	public void ShowRunEffect(bool show) {
		showRunEff = show;	
	}
	
	public void Drift() {
		// Each call pushes the timeout back, so Drift is expected every frame the car slides.
		curDriftEffectShowTime = 0;
		if(null != driftSmokeEff_.nowEff && null != driftSmokeEff_.nowEff.particle 
			&& !driftSmokeEff_.nowEff.particle.activeSelf) {
			driftSmokeEff_.nowEff.particle.SetActive(true);
			driftSmokeEff_.nowEff.particle.transform.position = this.transform.position + 
				Vector3.down * tireSize;
		}
		if (driftTrailEffPrefab != null) {
			// The first call in a drift spawns the trail and starts the skid sound. Later calls
			// only move the existing trail.
			if (driftTrailEff == null) {
				driftTrailEff = Singleton<mfObjectPoolManager>.Instance.Spawn(driftTrailEffPrefab);
				if (driftTrailEff != null) {
					driftTrailEff.transform.position = this.transform.position + Vector3.down * tireSize;
				}
				_PlaySound(true);
			}
			else {
				driftTrailEff.transform.position = this.transform.position + Vector3.down * tireSize;
				if(null != driftSmokeEff_.nowEff && null != driftSmokeEff_.nowEff.particle 
					&& !driftSmokeEff_.nowEff.particle.activeSelf) {
					driftTrailEff.transform.localPosition = driftSmokeEff_.nowEff.particle.transform.localPosition;
					driftTrailEff.transform.localRotation = driftSmokeEff_.nowEff.particle.transform.localRotation;
				}
			}
		}
	}

	public void DriftEnd() {
		// Jumping to the limit lets the next Update remove the trail and smoke without waiting.
		curDriftEffectShowTime = driftEffectShowTime;
	}

	public void DriftSoundOff() {
		_PlaySound(false);
	}

	public void UpdateEffPosition() {
		Vector3 effPosition = this.transform.position + Vector3.down * tireSize;
		if (runEff_.nowEff != null && runEff_.nowEff.particle != null) {
			runEff_.nowEff.particle.transform.position = effPosition;
		}
		
		if(null != driftSmokeEff_.nowEff && null != driftSmokeEff_.nowEff.particle) {
			driftSmokeEff_.nowEff.particle.transform.position = effPosition;
		}
		if (driftTrailEff != null) {
			driftTrailEff.transform.position = effPosition;
		}
	}

	/// <summary>
	/// Passing true restarts the skid coroutine for the current smoke effect. Passing false stops
	/// that coroutine and loops the run effect's clip, or stops the audio if that clip is null.
	/// </summary>
	void _PlaySound(bool drift) {
		if(null == audioSource) {
			return;
		}

		// This is stored before the null checks so the coroutine can see, after its start clip,
		// whether drifting is still wanted.
		_isDrift = drift;

		AudioClip clip = null;
		if (drift) {
			if (null == driftSmokeEff_ || null == driftSmokeEff_.nowEff) {
				return;
			}

			if(null != skidmarkSoundCoroutine) {
				StopCoroutine(skidmarkSoundCoroutine);
				skidmarkSoundCoroutine = null;
			}
			skidmarkSoundCoroutine =	StartCoroutine(_PlaySkidmarkSound(driftSmokeEff_.nowEff));
		} 
		else {
			if (null == runEff_ || null == runEff_.nowEff) {
				return;
			}
			
			if(null != skidmarkSoundCoroutine) {
				StopCoroutine(skidmarkSoundCoroutine);
				skidmarkSoundCoroutine = null;
			}
			
			clip = runEff_.nowEff.soundClip;
			audioSource.loop = true;
			if(null == clip) {
				audioSource.Stop();
				return;
			}

			audioSource.clip = clip;
			audioSource.Play();
		}

		
	}

	/// <summary>
	/// Plays the optional one-shot start clip and waits its length. If _isDrift is still set, it
	/// then plays soundClip on loop. Without a soundClip, the clip variable keeps the start clip,
	/// or null, and the loop setting is left as it was.
	/// </summary>
	IEnumerator _PlaySkidmarkSound(ParticleObject data) {
		AudioClip clip = null;
		if(null != data.startClip) {
			clip			= data.startClip;
			audioSource.loop= false;
			audioSource.clip= clip;
			audioSource.Play();
			yield return new WaitForSeconds(data.startClip.length);
		}
		
		if (_isDrift) {
			if(null != data.soundClip) {
				clip = data.soundClip;
				audioSource.loop = true;
			}

			audioSource.clip = clip;
			audioSource.Play();
		}
	}
}

/// <summary>
/// Caches one instantiated ParticleObject per prefab name. Because keys are unique, at most the
/// matching one is started and all others are stopped.
/// </summary>
public class TireEffectObject {
	public ParticleObject nowEff;
	public Dictionary<string, ParticleObject> effs = new Dictionary<string, ParticleObject>();
	
	public ParticleObject GetNowEff(ParticleObject prefab) {
		ParticleObject effTemp = null;	
		// A known name reuses its cached instance. A null prefab goes to _CreateEff.
		if(null != prefab && effs.ContainsKey(prefab.particle.name)) {
			effTemp = DeactivateAll(prefab.particle.name);
		}	
		else {
			effTemp = _CreateEff(prefab);
		}
		
		nowEff = effTemp;
		return nowEff;
	}
	
	ParticleObject _CreateEff(ParticleObject prefab) {
		if(null == prefab) {
			// A null prefab stops the cached effects instead of creating a new instance.
			return DeactivateAll(string.Empty);	
		}
		GameObject gO = (GameObject)GameObject.Instantiate(prefab.particle);
		// The clone is renamed to the prefab's name, dropping Unity's "(Clone)" suffix. That way
		// the cache key matches prefab.particle.name on later lookups.
		gO.name = prefab.particle.name;
		
		ParticleObject particleObject = new ParticleObject(gO, prefab.soundClip, prefab.startClip);
		effs.Add(gO.name, particleObject);
		
		return DeactivateAll(gO.name);
	}
	
	public void DeactivateAll() {
		Dictionary<string, ParticleObject>.Enumerator enm = effs.GetEnumerator();
		while(enm.MoveNext()) {
			_StopParticle(enm.Current.Value.particle.transform);
		}
	}

	public ParticleObject DeactivateAll(string exceptEff) {
		ParticleObject eff	= null;
		
		Dictionary<string, ParticleObject>.Enumerator enm = effs.GetEnumerator();
		while(enm.MoveNext()) {
			if(exceptEff == enm.Current.Key) {
				_StartParticle(enm.Current.Value.particle.transform);
				eff	= enm.Current.Value;
			}
			else {
				_StopParticle(enm.Current.Value.particle.transform);
			}
		}
		return eff;
	}
	
	/// <summary>
	/// Recursively stops every ParticleSystem in the hierarchy. _StartParticle does the same with
	/// Play.
	/// </summary>
	void _StopParticle(Transform tRoot) {
		ParticleSystem particle = tRoot.gameObject.GetComponent<ParticleSystem>();
		if(null != particle) {
			particle.Stop();
		}
		for(int i=0;i < tRoot.childCount;++i) {
			Transform tChild = tRoot.GetChild(i);
			_StopParticle(tChild);
		}
	}
	
	void _StartParticle(Transform tRoot) {
		ParticleSystem particle = tRoot.gameObject.GetComponent<ParticleSystem>();
		if(null != particle) {
			particle.Play();
		}
		for(int i=0;i < tRoot.childCount;++i) {
			Transform tChild = tRoot.GetChild(i);
			_StartParticle(tChild);
		}
	}
}
