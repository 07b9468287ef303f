/*
 * Fills one gun card from either an owned gun record or a master-table row, and keeps it current
 * while enabled. The owned path (the public UpdateGunIcon overloads into _UpdateGunIcon) shows
 * level, card count, upgrade progress, grade colors, DPS and, for MyEquip or SponsorEquip, an
 * equip-slot badge. The master path hides the widgets that only an owned record can fill. Equip
 * events and per-gun update events from RadioStation refresh the badge or redraw the owned path,
 * using the check type and variable stored by the last public call. SetAddCount previews extra
 * cards on top of the shown record, so an owned record must be set first.
 */
using UnityEngine;
using DefsInterface;

public class GunIcon : MonoBehaviour, ICardObject
{
	/// <summary>
	/// Lets a caller replace the DPS text; it receives the owned record passed to UpdateGunIcon.
	/// </summary>
	public delegate string ReturnString( MasterData.WAS_GunInfo gunInfo );

	public enum GunSlotCheckType
	{
		None,
		MyEquip,
		SponsorEquip,
		ChallengeEquip
	}

	public GunSlotIcon		prefabGunSlot;
	public UITexture		textureGunImage;
	public UISprite			spriteCompanyIcon;
	public UITexture		textureSkillIcon;		// 성향 스킬 아이콘???

	public SpriteGrade		skillTier;
	public UILabel			labelGunName;
	public UILabel			labelGunLevel;

	public UILabel			labelGunCount;
	public UIProgressBar	progressGunUpgrade;
	public UIProgressBar	progressGunUpgradeAddCount;

	// 조건에 따라 Show/Hide 처리. Slot과 Grade의 조합으로 결정
	public GunSpriteGrade	gunSpriteGradeBackGround;		// 건 배경
	public GunLabelGrade	gunLabelGradeGunName;			// 건 이름
	public GunLabelGrade	gunLabelGradeGunLevel;			// 건 레벨

	public Transform		pivotGunSlot;

	public GameObject		objectUpgrade;
	public UILabel			labelDPS;
	public GameObject		objectGauge;
	public ObjectSelector	objectLevelSelector;

	MasterData.WAS_GunInfo		_curWASGunInfo;
	MasterData.MasterGunInfo	_curMasterGunInfo;

	GunSlotIcon					gunSlotIcon;
	/// <summary>
	/// Set by the last owned-record UpdateGunIcon call; it decides whether the slot badge is shown
	/// and which source UpdateGunSlot reads.
	/// </summary>
	GunSlotCheckType			_currentGunSlotCheckType = GunSlotCheckType.None;
	/// <summary>
	/// Extra key for the slot check: for SponsorEquip it is the id passed to
	/// LocalUserData.GetSponsorInfo, and the other types ignore it.
	/// </summary>
	uint						_slotCheckVar = 0;

	public MasterData.WAS_GunInfo	CurrentWASGunInfo { get { return _curWASGunInfo; } }
	public MasterData.MasterGunInfo CurrentMasterGunInfo { get { return _curMasterGunInfo; } }
	/// <summary>
	/// The owned record wins when both have been set, because neither update path clears the other
	/// field; 0 means no gun is shown.
	/// </summary>
	public uint						GunMasterID
	{
		get
		{
			if ( _curWASGunInfo != null )
				return _curWASGunInfo.gun_master_id;
			else if ( _curMasterGunInfo != null )
				return _curMasterGunInfo.GunID;
			else
				return 0;
		}
	}

	/// <summary>
	/// Subscribing here and removing the handlers in OnDisable keeps hidden cards from reacting to
	/// events and drops the handlers before the object goes away.
	/// </summary>
	void	OnEnable()
	{
		RadioStation.OnGunEquipped				+= UpdateGunSlot;
		RadioStation.OnSpecifiedGunUpdate		+= SpecifiedGunUpdate;
	}

	void	OnDisable()
	{
		RadioStation.OnGunEquipped				-= UpdateGunSlot;
		RadioStation.OnSpecifiedGunUpdate		-= SpecifiedGunUpdate;
	}

	/// <summary>
	/// Refreshes only the badge, and does nothing until _UpdateGunIcon has created gunSlotIcon.
	/// MyEquip asks the owned record which slot the local user has it in. SponsorEquip looks up the
	/// sponsor by _slotCheckVar and skips when none is found. For None or ChallengeEquip no branch
	/// runs.
	/// </summary>
	void	UpdateGunSlot()
	{
		if ( gunSlotIcon != null )
		{
			if ( _currentGunSlotCheckType == GunSlotCheckType.MyEquip )
			{
				gunSlotIcon.UpdateSlot( CurrentWASGunInfo.GetEquippedSlot( LocalUserData.Instance ) );
			}
			else if ( _currentGunSlotCheckType == GunSlotCheckType.SponsorEquip )
			{
				MasterData.WASObject_SponsorInfo sponsorInfo = LocalUserData.Instance.GetSponsorInfo( _slotCheckVar );
				if ( sponsorInfo != null )
				{
					gunSlotIcon.UpdateSlot( sponsorInfo.GetEquippedSlot( CurrentWASGunInfo.gun_master_id ) );
				}
			}
		}
	}

	/// <summary>
	/// Stores the slot check settings before drawing, because _UpdateGunIcon and later event
	/// callbacks read them from the fields.
	/// </summary>
	public void		UpdateGunIcon( MasterData.WAS_GunInfo gunInfo, GunSlotCheckType slotCheck = GunSlotCheckType.None, uint slotCheckVar = 0, ReturnString customDPS = null )
	{
		_currentGunSlotCheckType = slotCheck;
		_slotCheckVar = slotCheckVar;
		_UpdateGunIcon( gunInfo, customDPS );
	}

	/// <summary>
	/// Same as the overload above with customDPS moved forward, for callers that pass a DPS
	/// formatter but no slot check.
	/// </summary>
	public void		UpdateGunIcon( MasterData.WAS_GunInfo gunInfo, ReturnString customDPS, GunSlotCheckType slotCheck = GunSlotCheckType.None, uint slotCheckVar = 0 )
	{
		UpdateGunIcon( gunInfo, slotCheck, slotCheckVar, customDPS );
	}


	/// <summary>
	/// Ignores the event when no owned record is set, as on a card filled only from a master row.
	/// </summary>
	void			SpecifiedGunUpdate( uint id )
	{
		if ( CurrentWASGunInfo != null && CurrentWASGunInfo.gun_master_id == id )
		{
			// ChallengeEquip cards keep the record they were given instead of reloading the local
			// user's copy.
			if ( _currentGunSlotCheckType != GunSlotCheckType.ChallengeEquip )
				_UpdateGunIcon( LocalUserData.Instance.GetGunInfo( id ) );
		}
	}

	void			_UpdateGunIcon( MasterData.WAS_GunInfo gunInfo, ReturnString customDPS = null )
	{
		// Assigned before the null check, so passing null clears the record that events and
		// SetAddCount read while leaving the widgets as they were.
		_curWASGunInfo = gunInfo;

		if ( _curWASGunInfo == null )
			return;

		if ( labelGunName != null )
		{
			labelGunName.gameObject.SetActive( true );
			labelGunName.text = _curWASGunInfo.GetGunName();
		}

		if ( labelGunLevel != null )
		{
			labelGunLevel.gameObject.SetActive( true );
			labelGunLevel.text = _curWASGunInfo.gun_level.ToString();
		}

		if ( labelGunCount != null )
		{
			labelGunCount.gameObject.SetActive( true );
			// At max level the count is shown alone with thousands separators; otherwise it is
			// shown as count over max through a localized format.
			if ( _curWASGunInfo.IsMaxLevel )
			{
				labelGunCount.text = _curWASGunInfo.gun_count.ToString( "N0" );
			}
			else
			{
				labelGunCount.text = Localization.Format( "CODE_VALUE_PER_MAXVALUE",
															_curWASGunInfo.gun_count,
															_curWASGunInfo.gun_max_count );
			}
		}

		if ( objectLevelSelector != null )
		{
			objectLevelSelector.gameObject.SetActive( true );
			// Index 1 selects the max-level variant, 0 the normal one.
			objectLevelSelector.Select( _curWASGunInfo.IsMaxLevel ? 1 : 0 );
		}


		// Gun Upgrade ProgressBar
		if ( progressGunUpgrade != null )
		{
			progressGunUpgrade.gameObject.SetActive( true );
			// Ratio of collected cards to needed cards, e.g. 3 of 10 gives 0.3; the float cast
			// keeps integer division from truncating it to 0.
			progressGunUpgrade.value = _curWASGunInfo.gun_count / (float) _curWASGunInfo.gun_max_count;
		}
		// Gun Upgrade AddCount ProgressBar
		if ( progressGunUpgradeAddCount != null )
		{
			progressGunUpgradeAddCount.gameObject.SetActive( true );
			// Reset so a preview left by SetAddCount does not carry over to a newly shown gun.
			progressGunUpgradeAddCount.value = 0.0f;
		}
		// Gun 등급별 BackGround
		if ( gunSpriteGradeBackGround != null )
			gunSpriteGradeBackGround.SetGrade( _curWASGunInfo.GunGrade );
		// Gun 등급별 Label
		if ( gunLabelGradeGunName != null )
			gunLabelGradeGunName.SetGrade( _curWASGunInfo.GunGrade );

		if ( gunLabelGradeGunLevel != null )
		{
			gunLabelGradeGunLevel.gameObject.SetActive( true );
			gunLabelGradeGunLevel.SetGrade( _curWASGunInfo.GunGrade );
		}


		if ( _currentGunSlotCheckType == GunSlotCheckType.None )
		{
			if ( gunSlotIcon != null )
				gunSlotIcon.gameObject.SetActive( false );
		}
		else if ( _currentGunSlotCheckType == GunSlotCheckType.ChallengeEquip )
		{
			if ( gunSlotIcon != null )
				gunSlotIcon.gameObject.SetActive( false );
		}
		else
		{
			// The badge is created once under pivotGunSlot and reused; later calls only refresh
			// it.
			if ( gunSlotIcon == null && prefabGunSlot != null )
				gunSlotIcon = PluginUtil.Instantiate<GunSlotIcon>( prefabGunSlot, pivotGunSlot );
			UpdateGunSlot();
		}

		if ( objectUpgrade != null )
			objectUpgrade.SetActive( _curWASGunInfo.EnoughCards() );


		// textureGunImage is required: unlike the other widgets it has no null check.
		textureGunImage.mainTexture = ResourceManager.Instance.LoadAsset< Texture >( _curWASGunInfo.MasterGun.Icon_AssetBundleName, _curWASGunInfo.MasterGun.Icon );


		MasterData.MasterGunCompany masterCompany = MasterTable.Instance.GetMasterGunCompany( _curWASGunInfo.gun_company_master_id );
		if ( masterCompany != null &&
			 null != spriteCompanyIcon )
			spriteCompanyIcon.spriteName = masterCompany.IconNameSmall_RSprite;


		MasterData.MasterSkill masterSkill = MasterTable.Instance.GetMasterSkill( _curWASGunInfo.MasterGun.SkillID_TSkill_ID );
		if ( masterSkill != null )
		{
			if ( null != textureSkillIcon )
				textureSkillIcon.mainTexture = ResourceManager.Instance.LoadAsset< Texture >( masterSkill.Icon_AssetBundleName, masterSkill.Icon );

			if ( null != skillTier )
				skillTier.SetGrade( masterSkill.Tier );
		}

		// Without a formatter, the DPS is the score from GetGunScore(0) shown with no decimals.
		if ( null != labelDPS && customDPS == null )
			labelDPS.text = _curWASGunInfo.GetGunScore( 0 ).ToString( "F0" );
		else if ( null != labelDPS && customDPS != null )
			labelDPS.text = customDPS( gunInfo );
	}

	/// <summary>
	/// Keeps the master row even when it is null, but only redraws for a non-null row.
	/// </summary>
	public void		UpdateGunIcon( MasterData.MasterGunInfo gunInfo )
	{
		_curMasterGunInfo = gunInfo;

		if ( _curMasterGunInfo != null )
		{
			_UpdateGunIcon( _curMasterGunInfo );
		}
	}

	/// <summary>
	/// Draws what a master row can supply: the name, rarity colors, icons and base score. Level,
	/// count, progress, level selector and upgrade marker are hidden. The name label's active state
	/// is left as it is, and skillTier is not touched.
	/// </summary>
	void			_UpdateGunIcon( MasterData.MasterGunInfo gunInfo )
	{
		if ( labelGunName != null )
		{
			labelGunName.text = gunInfo.GetLocalName();
		}

		if ( labelGunLevel != null )
			labelGunLevel.gameObject.SetActive( false );

		if ( labelGunCount != null )
			labelGunCount.gameObject.SetActive( false );

		if ( progressGunUpgrade != null )
			progressGunUpgrade.gameObject.SetActive( false );


		if ( progressGunUpgradeAddCount != null )
			progressGunUpgradeAddCount.gameObject.SetActive( false );


		// The rarity id is used directly as a GunGrade value.
		if ( gunSpriteGradeBackGround != null )
			gunSpriteGradeBackGround.SetGrade( (GunGrade) gunInfo.Rarity_TGunRarity_ID );

		if ( gunLabelGradeGunName != null )
			gunLabelGradeGunName.SetGrade( (GunGrade) gunInfo.Rarity_TGunRarity_ID );

		if ( gunLabelGradeGunLevel != null )
			gunLabelGradeGunLevel.gameObject.SetActive( false );


		if ( objectLevelSelector != null )
			objectLevelSelector.gameObject.SetActive( false );


		if ( progressGunUpgrade != null )
			progressGunUpgrade.gameObject.SetActive( false );

		if ( objectUpgrade != null )
			objectUpgrade.SetActive( false );


		textureGunImage.mainTexture = ResourceManager.Instance.LoadAsset< Texture >( gunInfo.Icon_AssetBundleName, gunInfo.Icon );

		MasterData.MasterGunCompany masterCompany = MasterTable.Instance.GetMasterGunCompany( gunInfo.Company_TGunCompany_ID );
		if ( masterCompany != null &&
			 null != spriteCompanyIcon )
			spriteCompanyIcon.spriteName = masterCompany.IconNameSmall_RSprite;


		MasterData.MasterSkill masterSkill = MasterTable.Instance.GetMasterSkill( gunInfo.SkillID_TSkill_ID );
		if ( masterSkill != null &&
			 null != textureSkillIcon )
			textureSkillIcon.mainTexture = ResourceManager.Instance.LoadAsset< Texture >( masterSkill.Icon_AssetBundleName, masterSkill.Icon );

		if ( null != labelDPS )
			labelDPS.text = _curMasterGunInfo.GetBaseGunScore().ToString( "F0" );
	}


	/// <summary>
	/// Previews adding count cards without changing the record. For example, 3 of 10 with count 4
	/// moves the second bar to 0.7 and shows 7 over 10. The upgrade marker stays off because 7 &lt;
	/// 10.
	/// </summary>
	public void		SetAddCount( int count )
	{
		if ( progressGunUpgradeAddCount != null )
			progressGunUpgradeAddCount.value = (CurrentWASGunInfo.gun_count + count) / (float) CurrentWASGunInfo.gun_max_count;

		if ( objectUpgrade != null )
			objectUpgrade.SetActive( CurrentWASGunInfo.gun_count + count >= CurrentWASGunInfo.gun_max_count );

		if ( labelGunCount != null )
			labelGunCount.text = Localization.Format( "CODE_VALUE_PER_MAXVALUE",
														CurrentWASGunInfo.gun_count + count,
														CurrentWASGunInfo.gun_max_count );
		
	}

	/// <summary>
	/// Does nothing when the gauge object is not assigned.
	/// </summary>
	public void EnableGauge( bool enable )
	{
		if ( objectGauge == null )
			return;

		objectGauge.SetActive( enable);
	}
}
