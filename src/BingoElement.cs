/*
 * Drives one bingo card cell and a flying copy of it. Init looks up the card's icon by master id.
 * SetStatus sets the icon's alpha and grayscale. The shuffle coroutine moves the cell to a pivot,
 * swaps in the new card id there, then moves it back to its slot. CheckCollectable shows a fixed
 * or random reward mark; the random mark blinks through a coroutine gated by _isBlinking.
 * BingoFlyEffect reuses the sprite, drifts on a random velocity, then homes in on a target. On
 * arrival it plays the target's scale animation, runs its callback and leaves the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MAFIA.Bingo;

public class BingoElement : MonoBehaviour
{
	public UISprite bingoSprite;
	public GameObject collectableCheck;
	public GameObject fixedCheck;

	private uint _masterBingoID;
	private uint _toMasterBingoID;
	private BingoElementStatus _status;
	private bool _isBlinking = false;
	public BingoElementStatus Status
	{
		get { return _status; }
	}
	/// <summary>
	/// If the master table has no card for this id, the sprite keeps its previous icon.
	/// </summary>
	public void Init(uint masterBingoID)
	{
		_masterBingoID = masterBingoID;
		MasterData.MasterBingoCard masterBingoCard = MasterTable.Instance.GetMasterBingoCard(_masterBingoID);
		if( null != masterBingoCard )
		{
			bingoSprite.spriteName = masterBingoCard.Icon_Rtexture;
		}
	}

	/// <summary>
	/// Stopping coroutines ends both the shuffle and every blink loop, but _isBlinking is left as
	/// it is. Only a later CheckCollectable call with RandomCollectable starts blinking again.
	/// </summary>
	public void OnDisable()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// Starts the card turned 50 degrees about Y and tweens back to no rotation over a random 0.2
	/// to 0.6 s. Cancelling first keeps an earlier tween on this object from competing.
	/// </summary>
	public void PlayFindingAnimation()
  {
    SetStatus(BingoElementStatus.Found);
		Hashtable optional = new Hashtable();
		optional.Add("ease", LeanTweenType.easeInOutQuart);
		optional.Add("useEstimatedTime", true);
		transform.localRotation = Quaternion.Euler(0,50,0);
		LeanTween.cancel(gameObject);
		LeanTween.rotateLocal(gameObject, Vector3.zero, Random.Range(0.2f, 0.6f), optional);
  }

	public void PlayShuffleAnimation(Vector3 position, uint toMasterBingoID)
	{
		// Kept in a field because the coroutine reads it only after its delay. A second call
		// before that point overwrites it for both coroutines.
		_toMasterBingoID	= toMasterBingoID;
		StartCoroutine(_Shuffle(position));
	}

	IEnumerator _Shuffle(Vector3 center)
	{
		Hashtable optional = new Hashtable();
		optional.Add("ease", LeanTweenType.easeInOutQuart);
		optional.Add("useEstimatedTime", true);

		// The same duration drives both the tween and the real-time wait, so the id swap happens
		// when the card reaches the pivot.
		float randTime = Random.Range(0.2f, 0.6f);
		LeanTween.cancel(gameObject);
		LeanTween.move(gameObject, center, randTime, optional);
		yield return new WaitForSecondsRealtime(randTime);
		// The icon and status change while the cards are bunched at the pivot, and then the card
		// returns to local zero, its slot position.
		Init(_toMasterBingoID);
		SetStatus(BingoElementStatus.Not_Found);

		optional.Clear();
		optional.Add("ease", LeanTweenType.easeInOutQuart);
		optional.Add("useEstimatedTime", true);
		LeanTween.cancel(gameObject);
		LeanTween.moveLocal(gameObject, Vector3.zero, Random.Range(0.3f, 0.6f), optional);
	}

	/// <summary>
	/// Grayscale and alpha are reset first, so leaving Collected restores colour. For example,
	/// Not_Found ends at alpha 0.3. Found and any unlisted value end at full alpha with no
	/// grayscale.
	/// </summary>
	public void SetStatus(BingoElementStatus status)
  {
    _status = status;
		bingoSprite.GrayScale(false);
    bingoSprite.alpha = 1.0f;
		switch(status)
    {
      case BingoElementStatus.Not_Found:
        {
          bingoSprite.alpha = 0.3f;
        } break;
      case BingoElementStatus.Found:
        {
          bingoSprite.alpha = 1.0f;
        } break;
      case BingoElementStatus.Collected:
        {
          bingoSprite.GrayScale(true);
        } break;
    }
  }

	public void CheckCollectable(BingoExpectation expectation)
	{
		// Returns silently when either mark object is unassigned, which leaves the status, the
		// marks and the blinking untouched.
		if(null == fixedCheck || null == collectableCheck)
		{
			return;
		}
		switch(expectation)
		{
			case BingoExpectation.None:
			{
				fixedCheck.SetActive(false);
				collectableCheck.SetActive(false);
				// Reapplying the current status restores the alpha that a blink loop may have left
				// mid-fade.
				SetStatus(_status);
				_isBlinking	= false;
			}
			break;
			case BingoExpectation.RandomCollectable:
			{
				fixedCheck.SetActive(false);
				collectableCheck.SetActive(true);
				// Each RandomCollectable call starts one more loop. The loops run until the object
				// is disabled, and _isBlinking only decides whether they write alpha.
				StartCoroutine("_BlinkBingo");
				_isBlinking	= true;
			}
			break;
			case BingoExpectation.FixedCollectable:
			{
				fixedCheck.SetActive(true);
				collectableCheck.SetActive(false);
				SetStatus(_status);
				_isBlinking	= false;
			}
			break;
		}
	}

	IEnumerator _BlinkBingo()
	{
		while(true)
		{
			if(_isBlinking)
			{
				// PingPong over Time.time sweeps alpha from 0 to 1 and back every 2 s. For
				// example, at 1.5 s alpha is 0.5.
				bingoSprite.alpha	= Mathf.PingPong(Time.time, 1.0f);
			}
			yield return null;
		}
	}
}



public class BingoFlyEffect : BingoElement
{
  public System.Action onEndCallback;

  public float minFreeMoveTime = 0.3f;
	public float maxFreeMoveTime = 0.6f;
	public float minMoveDistance = 0.2f;
	public float maxMoveDistance = 1.0f;
	public float minSpeedFactor = 0.2f;
	public float maxSpeedFactor = 0.6f;

  private Vector3 _destination = Vector3.zero;
  private Vector3 _velocity = Vector3.zero;
  /// <summary>
  /// Starts true, so LateUpdate moves nothing until SetDestination is called.
  /// </summary>
  private bool _disablePositionUpdate = true;
  private float _speedFactor = 1.0f;
	private float _randFreeMoveTime = 0.0f;
	private bool _randMoveEnd = false;
  private UIScaleAnimation _scaleAnimation;

  public void OnEnable()
  {
    // Cleared on every enable, so a reused instance never fires the previous user's callback.
    onEndCallback = null;
  }

	public void SetDestination(UIScaleAnimation sprite)
  {
    bingoSprite.GrayScale(false);
    bingoSprite.alpha = 1.0f;
   	_scaleAnimation = sprite;
  	// The target's world position is captured once, so a target that moves later is not followed.
  	_destination = sprite.transform.position;
  	_disablePositionUpdate = false;

  	Vector3 startVelocity = new Vector3(0, Random.Range(minMoveDistance, maxMoveDistance), 0);
  	Quaternion rot = Quaternion.Euler(0, 0, Random.Range(0.0f, 90.0f));
  	// Rotating straight up by 0 to 90 degrees about Z gives a start direction between up and left.
  	// Its length is between minMoveDistance and maxMoveDistance.
  	_velocity = rot * startVelocity;
    _speedFactor = Random.Range(minSpeedFactor, maxSpeedFactor);
    _randFreeMoveTime = Random.Range(minFreeMoveTime, maxFreeMoveTime);
		_randMoveEnd = false;
  }

  public void LateUpdate()
  {
  	if(_disablePositionUpdate)
  	{
  		return;
  	}

  	// In the free phase the velocity shrinks by one unit per second. For example, 0.6 falls to
  	// about 0.3 after 0.3 s.
  	_randFreeMoveTime	-= Time.deltaTime;
  	if(0.0f <= _randFreeMoveTime)
  	{
  		_velocity += -_velocity.normalized * Time.deltaTime;
  		transform.position += _velocity * Time.deltaTime;
		}
		else if(false == _randMoveEnd)
  	{
  		// On the first frame past the timer the velocity is zeroed, so homing starts from rest on
  		// that same frame.
  		_randMoveEnd	= true;
			_velocity = Vector3.zero;
  	}

		if(_randMoveEnd)
    {
      Vector3 target = _destination - transform.position;
      // speedFactor is added once per frame rather than scaled by deltaTime.
      _velocity += target.normalized * _speedFactor;
      Vector3 deltaVelocity = (_velocity * Time.deltaTime);
      // Arrival counts when the effect is within about 0.22 units (squared distance 0.05) or when
      // this frame's step would reach the target. It stops where it is and does not snap to the
      // destination.
      if(0.05f > target.sqrMagnitude ||
        target.sqrMagnitude <= deltaVelocity.sqrMagnitude)
      {
        _disablePositionUpdate = true;
        End();
      }
      else
      {
        transform.position += deltaVelocity;
      }
    }
  }

  public void End()
  {
    if(null != _scaleAnimation)
    {
      _scaleAnimation.Play();
    }
    if(null != onEndCallback)
    {
      onEndCallback();
    }
    mfObjectPoolElement objectPoolElement = gameObject.GetComponent<mfObjectPoolElement>();
    if( null != objectPoolElement )
    {
      objectPoolElement.Despawn();
    }
    else
    {
      Destroy(gameObject);
    }
  }
}
