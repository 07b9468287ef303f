/*
 * Drives a UI crosshair. Its pieces spread from the center as recoil grows and settle back, a hit
 * alarm grows taller and more opaque when hits are reported, and everything turns red while the
 * center dot sits over an enemy. Awake records each piece's starting direction and distance and
 * each alarm's starting height; the reset and update code scale from these, so Awake must run
 * first. UpdateCrosshair is fed the recoil radius from outside, HitAlram adds per-defense-type
 * increments, and Update decays those values every frame and runs the enemy raycast.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class hitIncrementParam
{
	/// <summary>
	/// HitAlram uses the first entry whose type matches the reported defense type.
	/// </summary>
	public	MafiaPacket.DefenseTypeEnum type;
	
	public	float colorIncrement;
	public	float scaleIncrement;
	public	float alphaIncrement;
}
public class CrosshairController : MonoBehaviour
{
	#region  crosshair
	public float crosshairDecrementSpeed = 20f;
	public UISprite[] pieces;
	public bool recoilPosition = true;
	public bool alphaAnim = false;
	public float minCrosshairAlpha = 0.3f;
	#endregion

	#region center dot
	public UISprite centerDot;
	public bool fixedCenterDot = false;

	#endregion

	#region hit alram
	public GameObject hitAlramParent = null;
	public UISprite[] hitAlram;
	public float maxhitScaleY = 8f;
	public float hitScaleYDecrement = 10f;
	public bool followHitAlram = true;
	public List<hitIncrementParam> hitIncrementParamList = new List<hitIncrementParam>();
	public Color hitAlramColor = Color.white;
	public float hitAlramColorDecrement = 0.5f;
	public float hitAlramAlphaDecrement = 0.8f;
	public bool hitableAlarm = true;
	
	protected	float _curHitColorRatio = 0f;
	protected	float _curHitScaleY = 1f;
	protected	float _curHitAlpha = 0f;
	protected	int[] _orginHitHeights; // scaleUp up/down될 때 head와 body 위치 잡기 위한 용도.
	
	#endregion

	#region 내부 변수
	protected	float _curRecoilRadius = 0f;
	
	#region HIT_CROSSHAIR
	protected	UnityEngine.Vector3[] _originDirection;
	protected	float[] _orginDistance;
	#endregion

	/// <summary>
	/// Screen size in pixels, captured once in Awake; the aim-dot raycast adds half of it to the
	/// dot's local position.
	/// </summary>
	protected		UnityEngine.Vector2		_screenSize = new Vector2( 0.0f, 0.0f );
	/// <summary>
	/// Multiplies piece and center positions; it is set to 1 in Awake and AimOn.
	/// </summary>
	protected		UnityEngine.Vector2		_screenRatio = new Vector2( 1.0f, 1.0f );
	protected		UnityEngine.Vector2		_recoilCenterPosition = new Vector2( 0.0f, 0.0f );


	protected UIRoot			_UIRoot = null;
	
	#endregion

	#region TRI
	/// <summary>
	/// Awake
	/// 화면 설정
	/// Crosshair Position 설정
	/// HitCrosshair Position 설정
	/// </summary>
	public virtual void Awake()
	{
		//Crosshair Position 
		_screenSize.x = Screen.width;
		_screenSize.y = Screen.height;
		_UIRoot = FindObjectOfType<UIRoot>();

		// define - crosshair position
		_originDirection = new Vector3[pieces.Length];
		_orginDistance = new float[pieces.Length];
		
		for (int i = 0; i < pieces.Length; ++i)
		{
			// Pieces keep their original direction; only their distance from the center changes
			// with recoil.
			_originDirection[i] = pieces[i].transform.localPosition.normalized;
			_orginDistance[i] = pieces[i].transform.localPosition.magnitude;
		}
		
		// define - hitalarm position
		// 현재 height 세팅한 값을 가진다
		_orginHitHeights = new int[hitAlram.Length];
		for (int i = 0; i < hitAlram.Length; ++i)
			_orginHitHeights[i] = hitAlram[i].height;
		
		_screenRatio.x = 1.0f;
		_screenRatio.y = 1.0f;
		
		MafiaDebug.Debug.Log("[Screen]", "Screen manualWidth :" + _UIRoot.manualWidth + "Screen width : " + Screen.width);
		MafiaDebug.Debug.Log("[Screen]", "Screen manualHeight :" + _UIRoot.manualHeight + "Screen height : " + Screen.height);
		_ResetCrosshair();
	}
	#endregion

	#region ON_OFF
	public virtual void AimOn()
	{
		gameObject.SetActive(true);
		_ResetCrosshair();
		_ResetHitAlram();
		_screenRatio.x = 1.0f;
		_screenRatio.y = 1.0f;
	}

	public virtual void AimOff()
	{
		gameObject.SetActive(false);
	}
	#endregion

	#region Update
	/// <summary>
	/// 각 포인트에 도달되면 UpdateCrosshair ~~
	/// </summary>
	public virtual void			UpdateCrosshair(float recoilRadius, float time)
	{	
		// A larger radius applies at once, while a smaller one is approached by lerp. Speed 20 and
		// time 0.016 move 32% of the way per call; a factor of 1 or more snaps straight to the
		// target.
		if (recoilRadius < this._curRecoilRadius)
			this._curRecoilRadius = Mathf.Lerp(this._curRecoilRadius, recoilRadius, this.crosshairDecrementSpeed * time);
		else
			this._curRecoilRadius = recoilRadius;
		
		UnityEngine.Vector3 newDirection = UnityEngine.Vector3.zero;
		
		for (int i = 0; i < pieces.Length; ++i)
		{
			if (recoilPosition == true)
			{
				if  (_orginDistance != null)
				{
                    // Pieces never move inside their original distance; the radius only pushes
                    // them outward.
                    newDirection = (_originDirection[i].normalized) * Mathf.Max(_orginDistance[i], this._curRecoilRadius);
                    pieces[i].transform.localPosition = new UnityEngine.Vector3(
						newDirection.x * _screenRatio.x, newDirection.y * _screenRatio.y, 0.0f);
				}
			}
		
			if (alphaAnim == true)
				pieces[i].alpha = Mathf.Clamp((1f / (this._curRecoilRadius * 0.3f)), minCrosshairAlpha, 1.0f);
		}
	}

	/// <summary>
	/// 조준점에 기본 위치로 세팅한다
	/// </summary>
	protected virtual void _ResetCrosshair()
	{
		_curRecoilRadius = 0.0f;
		
		for (int i = 0; i < pieces.Length; ++i)
		{
			// Uses the arrays filled in Awake.
			pieces[i].transform.localPosition = _originDirection[i] * _orginDistance[i];
			pieces[i].alpha = 1.0f;
		}
		
		if (null != centerDot)
			centerDot.transform.localPosition = _recoilCenterPosition = Vector3.zero;
	}

	/// <summary>
	/// 스크린 비율에 맞게 크로스 헤어의 HitAlram Center Position을 설정한다
	/// </summary>
	public void SetCenterPosition(Vector2 pos)
	{
		// The offset is scaled by the screen ratio. When fixedCenterDot is set, only the stored
		// center moves and the dot stays put.
		_recoilCenterPosition.x = pos.x * _screenRatio.x;
		_recoilCenterPosition.y = pos.y * _screenRatio.y;
		
		if (null != centerDot && fixedCenterDot == false)
			centerDot.transform.localPosition = new Vector3(_recoilCenterPosition.x, _recoilCenterPosition.y, 0.0f);
	}

	/// <summary>
	/// 포인트 들 계산 해주는 당
	/// </summary>
	public virtual void Update()
	{
		//중심을 따라다녀 라 hit 알람의 부모는 center알 알터
		if (null != centerDot && followHitAlram == true)
			hitAlramParent.transform.localPosition = centerDot.transform.localPosition;
		
		if (1.0f < _curHitScaleY)
		{
			// Scale decays toward 1 and is capped at maxhitScaleY. Heights use the scale truncated
			// to an int, so 2.7 gives twice the original height.
			_curHitScaleY = Mathf.Max(1.0f, _curHitScaleY - (hitScaleYDecrement * Time.deltaTime));
			
			_curHitScaleY = Mathf.Min(_curHitScaleY, maxhitScaleY);
			for (int i = 0, max = hitAlram.Length; i < max; ++i)
				hitAlram[i].height = _orginHitHeights[i] * (int)_curHitScaleY;
		}
		
		if (0.0f < _curHitColorRatio)
		{
			// Color fades from hitAlramColor back toward white as the ratio drops.
			_curHitColorRatio = Mathf.Clamp01(_curHitColorRatio - (hitAlramColorDecrement * Time.deltaTime));
			
			Color hitcolor = Color.Lerp(Color.white, hitAlramColor, _curHitColorRatio);
			for (int i = 0, max = hitAlram.Length; i < max; ++i)
			{
				hitAlram[i].color = hitcolor;
				hitAlram[i].alpha = 0.0f;
			}
		}
		
		if (0.0f < _curHitAlpha)
		{
			// Alpha decays toward 0, and while it is positive it overrides the alpha written by
			// the color step above.
			_curHitAlpha = Mathf.Clamp01(_curHitAlpha - (hitAlramAlphaDecrement * Time.deltaTime));
			for (int i = 0, max = hitAlram.Length; i < max; ++i)
				hitAlram[i].alpha = _curHitAlpha;
		}

		_UpdateAimDot();
	}
	#endregion
    #region OnHitAlarm
    protected void _ResetHitAlram()
	{
		_curHitScaleY = 1.0f;
		_curHitColorRatio = _curHitAlpha = 0f;
		
		for (int i = 0, max = hitAlram.Length; i < max; ++i)
		{
			hitAlram[i].height = _orginHitHeights[i];
			hitAlram[i].transform.localScale = Vector3.one;
			hitAlram[i].color = Color.white;
			hitAlram[i].alpha = _curHitAlpha;
		}
	}
	
	public void HitAlram(MafiaPacket.DefenseTypeEnum defenceType)
	{
		// Increments add to the current values; scale is capped and alpha clamped to 0..1 only in
		// the next Update.
		hitIncrementParam param = hitIncrementParamList.Find(i => i.type == defenceType);
		if (param != null)
		{
			_curHitScaleY += param.scaleIncrement;
			_curHitAlpha += param.alphaIncrement;
			_curHitColorRatio += param.colorIncrement;
		}
		else
        {
			// Types with no entry add 3 to the scale and 0.5 to the alpha, and leave the color
			// unchanged.
			_curHitScaleY += 3;
			_curHitAlpha += 0.5f;
		}
	}
	#endregion
	void _UpdateAimDot()
	{
		if (null == Camera.main)
			return;
		if (hitableAlarm == true && null != centerDot)
		{
			// Converts the dot's local position to screen pixels by offsetting it from the stored
			// screen center.
			int posX = Mathf.RoundToInt(_screenSize.x * 0.5f + centerDot.transform.localPosition.x);
			int poxY = Mathf.RoundToInt(_screenSize.y * 0.5f + centerDot.transform.localPosition.y);
			
			Ray ray = Camera.main.ScreenPointToRay(new Vector3((float)posX, (float)poxY));
			RaycastHit info;
			
			// The ray reaches 50 units and tests only the Enemy layer.
			if (Physics.Raycast(ray, out info, 50.0f, PluginUtil.GetLayerMask("Enemy", string.Empty, string.Empty, string.Empty)) == true)
			{
				// Pieces and dot turn red over an enemy and white otherwise, overriding any color
				// set elsewhere, every frame.
				for (int i = 0; i < pieces.Length; ++i)
					pieces[i].color = Color.red;
				
				if (null != centerDot)
					centerDot.color = Color.red;
			}
			
			else
			{
				for (int i = 0; i < pieces.Length; ++i)
					pieces[i].color = Color.white;
				
				if (null != centerDot)
					centerDot.color = Color.white;
			}
		}
	}
}
