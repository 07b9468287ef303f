using UnityEngine;

using MasterData;

/// <summary>
/// 캐릭터 스탠드.
/// </summary>
public class CharacterStand : MonoBehaviour 
{
	public uint masterID = 1;

	/// <summary>
	/// 캐릭터 정보.
	/// </summary>
	public MasterData.WASObject_CharacterInfo	characterInfo;

	/// <summary>
	/// When true, Start does not build the character; OnStart must be called or the data-loaded
	/// event must fire.
	/// </summary>
	public bool manualLoad;	//수동으로 할지

	/// <summary>
	/// 캐릭터 인스턴스.
	/// </summary>
	public GameObject						characterModel;

	/// <summary>
	/// 아바타.
	/// </summary>
	private MafiaCharacterAvatar			mafiaAvatar;

	/// <summary>
	/// 로딩되었는지 여부.
	/// </summary>
	private bool							isLoaded;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
        // If user data is already loaded, build now; otherwise the OnUserDataLoaded subscription
        // in OnEnable triggers it later.
        if(Singleton.Singleton<LocalUserData>.Instance.Loaded && manualLoad == false )
        {
            OnStart();
        }
	}

    void OnEnable()
    {
        RadioStation.OnUserDataLoaded += OnStart;
    }

    void OnDisable()
    {
        RadioStation.OnUserDataLoaded -= OnStart;
    }

    /// <summary>
    /// Runs once: isLoaded blocks repeat builds from both Start and the data-loaded event.
    /// </summary>
    public void OnStart()
    {
        if (isLoaded)
        {
            return;
        }

        // Always shows the selected shooter, replacing any masterID set in the inspector.
        masterID = Singleton.Singleton<LocalUserData>.Instance.selectedShooter.character_master_id;
        this.SetAgitCharacter(Singleton.Singleton<LocalUserData>.Instance.selectedShooter);
        isLoaded = true;
    }

	/// <summary>
	/// 캐릭터 정보로부터 새 캐릭을 생성한다.
	/// </summary>
	/// <returns><c>true</c> if this instance create character; otherwise, <c>false</c>.</returns>
	private bool CreateCharacter()
	{
        if(characterInfo == null)
		{
			return false;
		}

        masterID = characterInfo.character_master_id;
		characterModel = Singleton.Singleton<ItemManager>.Instance.CreateCharacter(characterInfo);

		// A failed build clears isLoaded so a later OnStart can try again.
		if(characterModel == null)
		{
			isLoaded = false;

			return false;
		}

		InitTransform();

		return true;
	}

	/// <summary>
	/// 지정된 ID의 코스튬으로 캐릭터를 생성한다.
	/// </summary>
	/// <param name="mid">Identifier.</param>
	public void SetCostumeCharacter(uint mid)
	{
		// The old model is destroyed before a new one is built, so only one model stays under the
		// stand.
		if(characterModel != null)
		{
			GameObject.Destroy(characterModel);
		}

        masterID = mid;
		// Clears characterInfo, since this model is built from master data, not from user data.
		characterInfo = null;

        // The second argument is passed as 1, so the master data for that value is used.
        var master = MasterTable.Instance.GetMasterCharacterInfo(masterID, 1);
		characterModel = Singleton.Singleton<ItemManager>.Instance.CreateCharacter(master);

		if(characterModel == null)
		{
			isLoaded = false;
		
			return;
		}

		InitTransform();

		var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
		animator.PlayCostume();
	}

	    /// <summary>
	/// 지정된 ID의 코스튬으로 캐릭터를 생성한다.
	/// </summary>
	/// <param name="mid">Identifier.</param>
	public void SetCostumeCharacter(uint mid, uint headCostume, uint bodyCostume)
	{
		if(characterModel != null)
		{
			GameObject.Destroy(characterModel);
		}

        masterID = mid;
		characterInfo = null;

        var master = MasterTable.Instance.GetMasterCharacterInfo(masterID, 1);
		// master is not checked for null; an unknown ID fails here.
		characterModel = Singleton.Singleton<ItemManager>.Instance.CreateCharacterWithCostume(master.AssetBundle, master.Prefab, headCostume, bodyCostume);

		if(characterModel == null)
		{
			MafiaDebug.Debug.LogErrorFormat("Invalid Character Model {0} {1}", master.AssetBundle, master.Prefab);
			isLoaded = false;
		
			return;
		}

		InitTransform();

		var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
		animator.PlayCostume();
	}

	/// <summary>
	/// 지정된 캐릭터 정보로 캐릭터를 생성한다.
	/// </summary>
	/// <param name="info">Character data.</param>
	public void SetCostumeCharacter(MasterData.WASObject_CharacterInfo info)
	{
		if(characterModel != null)
		{
			GameObject.Destroy(characterModel);
		}

		characterInfo = info;

		if(CreateCharacter() == true)
		{
			var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
			animator.PlayCostume();
		}
	}

	/// <summary>
	/// 지정된 캐릭터 정보로 캐릭터를 생성한다.
	/// </summary>
	/// <param name="info">Character data.</param>
	public void SetAgitCharacter(MasterData.WASObject_CharacterInfo info)
	{
		if(characterModel != null)
		{
			GameObject.Destroy(characterModel);
		}

		characterInfo = info;

		if(CreateCharacter() == true)
		{
			var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
			animator.PlayAgitIdle(true);
		}
	}

	private void CreateJackCharacter(uint id)
	{
		characterModel = Singleton.Singleton<ItemManager>.Instance.CreateJackCharacter(id);
		if(characterModel == null)
		{
			isLoaded = false;

			return;
		}

		InitTransform();
	}

	/// <summary>
	/// 지정된 잭 id로 캐릭터를 생성하고 준비 애니메이션을 벌인다.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetBattleJackCharacter(uint id)
	{
		if(characterModel != null)
		{
			GameObject.Destroy(characterModel);
		}
		
		// If creation fails characterModel is null and the animator lookup below fails.
		CreateJackCharacter(id);

		var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
		animator.PlayBattleReady(true);
	}

	/// <summary>
	/// 지정된 캐릭터 정보로 캐릭터를 생성한다.
	/// </summary>
	/// <param name="info">Character data.</param>
	public void SetBattleCharacterInfo(MasterData.WASObject_CharacterInfo info)
	{
		if(characterModel != null)
		{
			GameObject.Destroy(characterModel);
		}
		
		characterInfo = info;
		// The result is not checked and no animation is started; the caller decides what plays.
		CreateCharacter();
	}

	private void InitTransform()
	{
		// Parented under the stand with a reset local transform, so the stand's placement sets the
		// model's.
		characterModel.transform.parent = transform;
		PluginUtil.InitLocalTransform(characterModel.transform);
		// Moved to the CharacterStand layer so the cameras that render that layer show it.
		PluginUtil.SetLayerRecursive(characterModel, LayerMask.NameToLayer("CharacterStand"));
		mafiaAvatar = characterModel.GetComponent<MafiaCharacterAvatar>();
	}

	/// <summary>
	/// 전투 준비 애니메이션을 재생한다.
	/// </summary>
	public void PlayReadyAnimation(bool isEnemy)
	{
		// Without a model nothing plays, and isLoaded is cleared so OnStart can build again.
		if(characterModel == null)
		{
			isLoaded = false;

			return;
		}

		var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
		animator.PlayBattleReady(isEnemy);

		MafiaDebug.Debug.Log("[Animation]", " PlayBattleReady ");
	}

	public void PlayCostumeAnimation()
	{
		if(characterModel == null)
		{
			isLoaded = false;

			return;
		}
		
		var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
		animator.PlayCostume();
		
		MafiaDebug.Debug.Log("[Animation]", " PlayCostumeAnimation ");
	}

	/// <summary>
	/// 아지트 걷기 애니메이션을 재생한다.
	/// </summary>
	public void PlayWalkAgitAnimation()
	{
		if(characterModel == null)
		{
			isLoaded = false;

			return;
		}
		
		var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
		animator.PlayWalkAgit();

		MafiaDebug.Debug.Log("[Animation]", " PlayWalkAgit ");
	}

	/// <summary>
	/// 레벨 업 애니메이션 재생
	/// </summary>
	public void PlayLevelUpAnimation()
	{
		if(characterModel == null)
		{
			isLoaded = false;

			return;
		}

		var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
		animator.PlayLevelUp();
	}

	/// <summary>
	/// 한눈팔기 애니메이션 재생
	/// </summary>
	public void TrigSearchAnimation()
	{
		if(characterModel == null)
		{
			isLoaded = false;

			return;
		}

		var animator = characterModel.GetComponent<MafiaCharacterAnimator>();
		animator.TrigSearch();
	}
}
