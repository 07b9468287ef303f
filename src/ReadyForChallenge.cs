/*
 * Drives the pre-battle stage for a challenge: the player's stand, the opponent's stand, a camera
 * shake, the stage's PlayMaker state machine and a background texture taken from the challenge's
 * master data. While enabled, it listens for RadioStation.OnEnemyDataLoaded. When enemy data
 * arrives, the opponent stand is filled from EnemyUserData, both sides play their ready
 * animations, and the camera shakes 0.2 seconds later.
 */
using MafiaDebug;
using Singleton;
using System;

public class ReadyForChallenge : CameraRenderObject
{
	public PlayMakerFSM FSM;

	public ReadyForChallengeStand myStand;

	public ReadyForChallengeStand opponentStand;

	public UITweener cameraShakerTween;

	public UnityEngine.Renderer targetRenderer;

	public void OnEnable()
	{
		RadioStation.OnEnemyDataLoaded += new RadioStation.DefaultVoid(this.LoadOpponentStand);
	}

	public void OnDisable()
	{
		// Removing a new delegate for the same instance method works because delegates compare by
		// target and method, so the handler added in OnEnable is removed.
		RadioStation.OnEnemyDataLoaded -= new RadioStation.DefaultVoid(this.LoadOpponentStand);
	}

	public void PlayIdle()
	{
		this.myStand.PlayAdle();
	}

	public void PlaySearching()
	{
		this.myStand.PlaySearching();
	}

	/// <summary>
	/// Step names are FSM event names; without an FSM the call does nothing.
	/// </summary>
	public void SetStep(string stepName)
	{
		if (null != this.FSM)
		{
			this.FSM.SendEvent(stepName);
		}
	}

	public void UpdateMyStand(MasterData.WASObject_CharacterInfo charInfo, MasterData.WAS_CarInfo carInfo)
	{
		this.myStand.UpdateCar(carInfo);
		this.myStand.UpdateCharacter(charInfo);
	}

	public void UpdateMyGun(MasterData.WASObject_CharacterInfo charInfo, MasterData.WAS_GunInfo info)
	{
		this.myStand.UpdateGun(charInfo, info, false);
	}

	public void LoadOpponentStand()
	{
		this.myStand.PlayReady(false);
		// The opponent character is set through UpdateGun, which applies the character info before
		// attaching the gun.
		this.opponentStand.UpdateCar(Singleton<EnemyUserData>.Instance.selectedCar);
		this.opponentStand.UpdateGun(Singleton<EnemyUserData>.Instance.selectedShooter, Singleton<EnemyUserData>.Instance.selectedShooterGun1, true);
		this.opponentStand.PlayReady(true);
		// ShakeCamera is called by name after 0.2 seconds.
		base.Invoke("ShakeCamera", 0.2f);
	}

	public void ShakeCamera()
	{
		if (this.cameraShakerTween != null)
		{
			this.cameraShakerTween.enabled = true;
			// The tween is reset before playing, so each shake starts from the beginning even if a
			// previous one was part-way through.
			this.cameraShakerTween.ResetToBeginning();
			this.cameraShakerTween.PlayForward();
		}
	}

	public void SetChallengeIndex(uint challengeIdx)
	{
		string assetBundle;
		string textureName;
		if (this._OutBackGroundTextureName(challengeIdx, out assetBundle, out textureName))
		{
			this._UpdateBackGroundTexture(assetBundle, textureName);
		}
		else
		{
			Debug.LogErrorFormat("ReadyForChallenge - BackGround Texture is Empty, Challenge Index : {0}", new object[]
			{
				challengeIdx
			});
		}
	}

	/// <summary>
	/// Returns false and logs an error when the challenge index or its master entry is unknown. On
	/// success the outputs may still be empty, which _UpdateBackGroundTexture ignores.
	/// </summary>
	private bool _OutBackGroundTextureName(uint challengeIdx, out string assetBundle, out string textureName)
	{
		assetBundle = string.Empty;
		textureName = string.Empty;
		MasterData.WASObject_ChellengeInfo challengeInfo = Singleton<LocalUserData>.Instance.GetChallengeInfo(challengeIdx);
		if (challengeInfo == null)
		{
			Debug.LogErrorFormat("ReadyForChallenge - Invalid Challenge Index : {0}", new object[]
			{
				challengeIdx
			});
			return false;
		}
		if (challengeInfo.IsEvent)
		{
			MasterData.MasterChallengeEvent masterChallengeEvent = MasterTable.Instance.GetMasterChallengeEvent(challengeInfo.challenge_master_id);
			if (masterChallengeEvent == null)
			{
				Debug.LogErrorFormat("ReadyForChallenge - Invalid MasterChallengeEvent master_id : {0}", new object[]
				{
					challengeInfo.challenge_master_id
				});
				return false;
			}
			assetBundle = masterChallengeEvent.BackGround_AssetBundleName;
			textureName = masterChallengeEvent.BackGround_TextureName;
		}
		else
		{
			MasterData.MasterChallengeNormal masterChallengeNormal = MasterTable.Instance.GetMasterChallengeNormal(challengeInfo.challenge_master_id);
			if (masterChallengeNormal == null)
			{
				Debug.LogErrorFormat("ReadyForChallenge - Invalid MasterChallengeEvent master_id : {0}", new object[]
				{
					challengeInfo.challenge_master_id
				});
				return false;
			}
			assetBundle = masterChallengeNormal.BackGround_AssetBundleName;
			textureName = masterChallengeNormal.BackGround_TextureName;
		}
		return true;
	}

	private void _UpdateBackGroundTexture(string assetBundle, string textureName)
	{
		// An empty texture name or a failed load keeps the current background.
		if (string.IsNullOrEmpty(textureName))
		{
			return;
		}
		UnityEngine.Texture texture = Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.Texture>(assetBundle, textureName, LoadedAssetType.Texture);
		if (texture == null)
		{
			return;
		}
		// Renderer.material gives this renderer its own material instance, so other renderers
		// sharing the material keep their texture.
		this.targetRenderer.material.mainTexture = texture;
	}
}
