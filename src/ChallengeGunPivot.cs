/*
 * Shows one challenge gun slot as a card. UpdateChallengeGun reuses or creates a GunIcon under
 * gunCardPivot, fills it from the challenge's gun data, or from the user's own gun data in
 * "UserData" mode, and greys out or locks it. Shuffle plays a flip: the card turns edge-on, a
 * blank card turns in, and the card is then redrawn with the new gun while the effect replays.
 * SetSlot chooses the slot used by ShowGunSelectPopup and OnSelectChangeGun. OnSelectChangeGun
 * sends an equip request and, on success, fires the RadioStation notifications.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ChallengeGunPivot : MonoBehaviour
{
    public GunIcon gunCardPrefab;
    public GameObject gunCardPivot;
	public GameObject infoObject;
	public GameObject lockObject;
	public ObjectSelector slotSelector;

	public GameObject blanckCard;
	public GameObject effectPivot;
	
	public float shuffleTime = 0.3f;
	
	/// <summary>
	/// Handle of the running flip, kept so a new Shuffle or OnDisiable can stop it.
	/// </summary>
	private Coroutine _shuffleCoroutine;
	
	private GunSlot _selectedGunSlot;
	private GunIcon _gunCard;
	private uint _challengeGunID;
	private bool _disabled;
	private bool _locked;
	private MasterData.WAS_ChallengeGunInfo _curGunInfo;
	private uint _challengeID;

	public GunSlot GetSelectedSlot
	{
		get{ return _selectedGunSlot; }
	}

    public uint ChallengeGunID
    {
        get { return _challengeGunID; }
    }

	public bool Disabled
	{
		get { return _disabled; }
	}

	public bool Locked
	{
		get { return _locked; }
	}
	
	/// <summary>
	/// Stops a pending flip so it cannot later redraw the card.
	/// </summary>
	public void OnDisiable()
	{
		if( null != _shuffleCoroutine )
		{
			StopCoroutine( _shuffleCoroutine );
			_shuffleCoroutine = null;
		}
	}
	
    public void UpdateChallengeGun( uint challengeID, uint challengeGunID, bool disable = false, bool locked = false )
    {
        // A gun id of 0 leaves the card and all cached state untouched.
        if( 0 != challengeGunID )
        {
            _challengeGunID = challengeGunID;
			_challengeID = challengeID;
			// Searches inactive children too, so a card hidden earlier is reused rather than
			// duplicated.
			_gunCard = gunCardPivot.GetComponentInChildren<GunIcon>(true);
			
			if( null == _gunCard )
			{
				_gunCard = Instantiate(gunCardPrefab) as GunIcon;
				_gunCard.transform.parent = gunCardPivot.transform;
				PluginUtil.InitLocalTransform(_gunCard.transform);
			}
			
			gunCardPivot.SetActive( true );
			// Undoes the 90-degree turn left on the pivot by PlayShuffle.
			gunCardPivot.transform.localEulerAngles = Vector3.zero;
			
			if( null != blanckCard)
				blanckCard.SetActive(false);
			
			if( null != effectPivot)
				effectPivot.SetActive(false);


            _curGunInfo = Singleton.Singleton<LocalUserData>.Instance.GetChallengeGunInfo(challengeID, _challengeGunID);
            if (null != _curGunInfo)
            {
                _gunCard.gameObject.SetActive(true);

                // The playing challenge's mode_type picks the data source: "UserData" shows the
                // user's own gun record for this id, and anything else shows the challenge's copy.
                MasterData.WASObject_ChellengeInfo curInfo = Singleton.Singleton<LocalUserData>.Instance.GetPlayingChallengeInfo();
                if (curInfo.mode_type == "UserData")
                    _gunCard.UpdateGunIcon(Singleton.Singleton<LocalUserData>.Instance.GetGunInfo(_challengeGunID), GunIcon.GunSlotCheckType.ChallengeEquip, challengeID);
                else
    				_gunCard.UpdateGunIcon( _curGunInfo, GunIcon.GunSlotCheckType.ChallengeEquip, challengeID);
                // The grey and lock flags are only updated when the gun info is found; otherwise
                // the previous values remain.
                _disabled = disable;

                _gunCard.textureGunImage.SetGrayScale(disable);
                _gunCard.spriteCompanyIcon.GrayScale(disable);
                _gunCard.gunSpriteGradeBackGround.Sprite.GrayScale(disable);
                _gunCard.gunLabelGradeGunName.SetDisable(disable);

                _locked = locked;
                if (null != lockObject)
                {
                    lockObject.SetActive(locked);
                }
            }
            else
            {
                MafiaDebug.Debug.LogError("Can't find gun info in challenge info !!");
            }
        }
    }

	public void Shuffle( uint challengeIndex, uint challengeGunID, float delay = 0.0f)
	{
		// Stops any earlier flip so two sequences never drive the same cards at once.
		if( null != _shuffleCoroutine )
		{
			StopCoroutine( _shuffleCoroutine );
		}
		
		_shuffleCoroutine = StartCoroutine(PlayShuffle(challengeIndex, challengeGunID, delay));
	}
	
	/// <summary>
	/// Timeline with shuffleTime 0.3 and delay 0: the card turns 0 to 90 degrees by 0.3 s, the
	/// blank card turns 90 to 0 by about 0.6 s, and the new card appears at 1.3 s.
	/// </summary>
	private IEnumerator PlayShuffle( uint index, uint challengeGunID, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		Hashtable optional = new Hashtable();
		optional.Add("ease", LeanTweenType.easeInBack);
		
		blanckCard.SetActive(true);
		// The blank card starts edge-on so turning it back to 0 looks like the second half of the
		// flip.
		blanckCard.transform.localEulerAngles = new Vector3(0, 90, 0);
		
		// Cancels tweens already on the pivot so they cannot fight the new rotation.
		LeanTween.cancel(gunCardPivot);
		LeanTween.rotateY(gunCardPivot, 90.0f, shuffleTime, optional);
		
		yield return new WaitForSeconds(shuffleTime);

		gunCardPivot.SetActive(false);
		optional = new Hashtable();
		optional.Add("ease", LeanTweenType.easeOutBack);
		
		LeanTween.cancel(blanckCard);
		LeanTween.rotateY(blanckCard, 0.0f, shuffleTime, optional);

		yield return new WaitForSeconds(1.0f);
		
		// Uses the default arguments, so the redrawn card is never greyed or locked. This call
		// also resets the pivot rotation and hides the blank card.
		UpdateChallengeGun(index, challengeGunID);

		if(null != effectPivot)
		{
			// Off then on restarts the effect from its beginning.
			effectPivot.SetActive(false);
			effectPivot.SetActive(true);
		}
	}
	
	public void ShowGunInfoPopup()
	{
        if (null != _curGunInfo)
        {
            PopupManager.Open<ChallengeGunInfoPopup>(_curGunInfo);
        }
    }

	public void ShowGunSelectPopup()
	{
		PopupManager.Open< GunSelectPopup >(new GunSelectPopupData(GUN_SELECT_POPUP_TYPE.CHANGE_GUN, _selectedGunSlot, OnSelectChangeGun));
	}

	/// <summary>
	/// Only the first selected gun is used. Nothing changes locally until the server confirms.
	/// </summary>
	protected void OnSelectChangeGun( List< GunSelectInfo > selectList )
	{
		// 건 중복 장착 방지
		uint challengeGun = selectList[0].gun_master_id;
		// The loop treats index i as slot (GunSlot)(i + 1), so this order must match those slot
		// values.
		uint[] curChallengeGunMasterIds =
		{
			Singleton.Singleton<LocalUserData>.Instance.gun_master_id1,
			Singleton.Singleton<LocalUserData>.Instance.gun_master_id2,
			Singleton.Singleton<LocalUserData>.Instance.driver_gun_master_id
		};
		
		// Rejects a gun already equipped in another slot: with guns {A, B, C} and slot 2 selected,
		// choosing A returns with no request, while choosing B is allowed.
		for( int index = 0, count = curChallengeGunMasterIds.Length; index < count; ++index )
		{
			if( _selectedGunSlot == (GunSlot)(index + 1) )
				continue;
				
			if( challengeGun == curChallengeGunMasterIds[index] )
				return;
		}

		WAS_CHANGE_GODFATHER_CHALLENGE_GUN instance = new WAS_CHANGE_GODFATHER_CHALLENGE_GUN();
		instance.reqData.challenge_idx = _challengeID;

		// Only the selected slot takes the new gun; the other two keep their current ids so the
		// request always carries all three.
		instance.reqData.gun_master_id1 = ( GunSlot.Slot1 == _selectedGunSlot )
		? selectList[0].gun_master_id
		: Singleton.Singleton<LocalUserData>.Instance.gun_master_id1;
	
		instance.reqData.gun_master_id2 = ( GunSlot.Slot2 == _selectedGunSlot )
		? selectList[0].gun_master_id
		: Singleton.Singleton<LocalUserData>.Instance.gun_master_id2;
	
		instance.reqData.driver_gun_master_id = ( GunSlot.SlotDriver == _selectedGunSlot )
		? selectList[0].gun_master_id
		: Singleton.Singleton<LocalUserData>.Instance.driver_gun_master_id;

		instance.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			RadioStation.UserDataUpdated();
			RadioStation.GunEquipped();
			RadioStation.ChallengeGunChange();
		};
		
		instance.Send();
	}

	public void SetSlot( GunSlot slot )
	{
		_selectedGunSlot = slot;
		// The selector index is the slot's enum value.
		slotSelector.Select((int)slot);
	}
}
