/*
 * Shows the progress of a donation request for one gun: the gun's icon, a countdown to the
 * request's end time, received and target counts, a gauge and the list of donors. The data object
 * passed on open is kept until the open finishes, and then UpdateDonationInfo draws it. When the
 * list holds entries marked new, the gauge first shows the total from the older entries, and a
 * coroutine eases it up to the current total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MasterData;
using BeaconTool;
using Singleton;

public class DonationListPopup : PopupBase
{
    public GunIcon				prefabGunIcon;
    public UnityEngine.Transform	gunIconPivot;
    public GridBase				donationInfoGrid;
    public UIScrollView			scrollview;
    public DurationIndicator	timer;
    public UILabel				recvCount;
    public UILabel				totalCount;
    public UISlider				donationGauge;

	public float				updateGaugeTime = 0.5f;

	/// <summary>
	/// Created on the first update and reused afterwards, parented under gunIconPivot.
	/// </summary>
	private GunIcon				_gunIcon;
	private DonationListPopupData _curData;

    public override void OnOpenEnter( object data, Action callback )
    {
		_curData = data as DonationListPopupData;

		donationInfoGrid.ClearChilds();

		base.OnOpenEnter( data, callback );
    }

	public override void OnOpenEnd()
	{
		UpdateDonationInfo( _curData );
	}

    public void UpdateDonationInfo( DonationListPopupData data )
    {
		// 갱신 주기 시간 가져오기
        timer.SetTime( data.endTime );
        timer.StartTime( DurationIndicator.TimeType.Default );

        // 기부할 대상 가져오기
        WAS_GunInfo master = Singleton<LocalUserData>.Instance.GetGunInfo( data.gunMasterID );

        // When the gun is not found, the icon, counts, gauge and list are all left as they were;
        // the timer has already been started by then.
        if( null == master )
        {
            return;
        }

        // 요청 대상 아이콘 생성하고 정보입히기.
        if( null == this._gunIcon )
        {
            this._gunIcon = UnityEngine.Object.Instantiate( this.prefabGunIcon ) as GunIcon;
            this._gunIcon.transform.parent = this.gunIconPivot;
            PluginUtil.InitLocalTransform( this._gunIcon.transform );
        }

        this._gunIcon.UpdateGunIcon( master, GunIcon.GunSlotCheckType.None, 0, null );


		this.recvCount.text		= data.recvCount.ToString();
		this.totalCount.text	= data.maxCount.ToString();

		// Sum of the counts of entries not marked new, which is the gauge's starting point.
		UInt32 preCount = 0;


		// 이전 항목 총값 구하기
		for( int i = 0, max = data.donationList.Count; i < max; i++ )
		{
			if( data.donationList[ i ].isNew == false )
			{
				preCount += data.donationList[ i ].count;
			}
		}

		// 현재값과 목표값
		float	curRatio = UnityEngine.Mathf.Clamp01( ( float )data.recvCount / ( float )data.maxCount );
		// 이전 항목
		float	preRatio = UnityEngine.Mathf.Clamp01( ( float )preCount / ( float )data.maxCount );

		// 신규 항목이 있다면...
		if( preCount < data.recvCount )
		{
			// 바 연출 코루틴 실행
			this.donationGauge.value	= preRatio;
			
			// Runs only when new entries raised the total. Example: maxCount 100, older entries
			// summing 40, recvCount 70; the gauge starts at 0.4 and animates to 0.7. Both ratios
			// are clamped to 1, and with no new entries the gauge jumps straight to the current
			// ratio.
			StartCoroutine( this.UpdateGauge( preRatio, curRatio ) );
		}
		else
		{
			// 즉시 바 갱신
			donationGauge.value	= curRatio;
		}

		// Rows are added from the whole list, old and new entries alike.
		this.donationInfoGrid.AddCells( data.donationList );

		this.scrollview.ResetPosition();

		return;
    }

	/// <summary>
	/// Waits a fixed 0.5 s, independent of updateGaugeTime, then eases the gauge from preRatio to
	/// curRatio over updateGaugeTime seconds of scaled time with an ease-out curve, and ends
	/// exactly on curRatio.
	/// </summary>
	private IEnumerator UpdateGauge( float preRatio, float curRatio )
	{
		yield return new UnityEngine.WaitForSeconds( 0.5f );

		float passedTime = 0.0f;
		float timeRatio = 0.0f;

		// If updateGaugeTime is 0 or less, the loop is skipped and the final assignment sets
		// curRatio at once.
		while( passedTime < updateGaugeTime )
		{
			passedTime += UnityEngine.Time.deltaTime;
			timeRatio = UnityEngine.Mathf.Clamp01( passedTime / updateGaugeTime );

			this.donationGauge.value	= LeanTween.easeOutQuint( preRatio, curRatio, timeRatio );

			yield return null;
		}

		this.donationGauge.value	= curRatio;
	}
}

/// <summary>
/// Open data for the popup: counts, the gun to show, the request end time and donor rows appended
/// through Add.
/// </summary>
public class DonationListPopupData
{

    public UInt32		recvCount;
    public UInt32		maxCount;
    public UInt32		gunMasterID;
    public DateTime		endTime;

	public class DonationInfo
	{
		public string	name;
		public UInt32	count;
		/// <summary>
		/// Entries marked new are what the gauge animates toward; all others count toward its
		/// starting value.
		/// </summary>
		public bool		isNew;

		public DonationInfo( string n, UInt32 c, bool isN )
		{
			name	= n;
			count	= c;
			isNew	= isN;
		}
	}

    public List< DonationInfo > donationList = new List<DonationInfo>();

	public DonationListPopupData()
	{
	}

	public void Add( string name, UInt32 count, bool isNew )
	{
		this.donationList.Add( new DonationInfo( name, count, isNew ) );
	}
}
