using UnityEngine;
using System;
using Singleton;
using Debug = MafiaDebug.Debug;

/// <summary>
/// First-run download popup: asks to confirm the size, then mirrors AssetBundleController progress
/// every frame.
/// </summary>
public class DownloadPopup : PopupBase
{
	public UIProgressBar		downloadProgress;			// 다운로드 진행 바

	public UILabel				labelProgress;				// 진행 정도를 알려줄 Label
	public UILabel				labelDoing;					// 다운로드 중인 에셋 번들 이름
	public UILabel				labelDownloadSize;			// 다운로드 예정 총 용량

	public GameObject			objectInfoDownloadCheck;	// 용량으로 유저에게 정보를 제공하고 다운로드에 대한 확인을 하는 오브젝트
	public GameObject			objectDownloading;			// 다운로드 중을 표시하는 오브젝트

	public GameObject			objectTouchText;			// 화면 터치로 넘어가게한다는 UI
	public GameObject			objectProgress;				// 다운로드 진행 바 UI

	public MediaPlayerCtrl		mediaPlayerCtrl;			// 동영상 패널
	

	public override void OnOpenEnter( object data, Action callback )
	{
		Singleton<CEO>.Instance.ShowLoadingIndicator( false );

		objectInfoDownloadCheck.SetActive( true );
		objectDownloading.SetActive( false );
		objectTouchText.SetActive( false );

		// 다운로드 용량 표시
		labelDownloadSize.text = string.Format( "[{0} MB]", ( Singleton<AssetBundleController>.Instance.totalAssetDownloadSize / 1048576.0 ).ToString( "F3" ) );

		// Prepends the CDN address to the file name; a second open would prepend it again.
		mediaPlayerCtrl.m_strFileName = Singleton<CDNManager>.Instance.cdnInfo.cdn_address + mediaPlayerCtrl.m_strFileName;

		base.OnOpenEnter( data, callback );
	}

	void Update()
	{
		Debug.Log( "[CDN]", string.Format( "Download CDN : ( BundleSize {0} * CurProgress {1} + AcumBundleSize {2} ) / totaSize {3}"
											, Singleton<AssetBundleController>.Instance.CurDownloadBundleSize
											, Singleton<AssetBundleController>.Instance.CurDownloadProgress
											, Singleton<AssetBundleController>.Instance.AcumDownloadBundleSize
											, Singleton<AssetBundleController>.Instance.totalAssetDownloadSize ) );

		// 전체 다운받아야 하는 파일에 대하 퍼센트를 구한다
		double progress = ( ( double )Singleton<AssetBundleController>.Instance.CurDownloadBundleSize * Singleton<AssetBundleController>.Instance.CurDownloadProgress
							+ Singleton<AssetBundleController>.Instance.AcumDownloadBundleSize ) / ( double )Singleton<AssetBundleController>.Instance.totalAssetDownloadSize;

		downloadProgress.value = ( float )progress;

		labelProgress.text = downloadProgress.value.ToString( "P0" );		// P0은 %로 나타나게 한다는 의미

		// 다운로드 중인 에셋 번들이 몇번쨰인가
		string loadingText = string.Format( "{0}_LodingText", Singleton<AssetBundleController>.Instance.CurDownloadBundleName );

		// Falls back to the default text when the current bundle has no localization key of its
		// own.
		if( Localization.Exists( loadingText ) == true )
		{
			labelDoing.text = Localization.Get( loadingText );
		}
		else
		{
			labelDoing.text = Localization.Get( "Default_LodingText" );
		}

		// 다운로드가 모두 완료 되었고 화면터치 하고 넘어가야 할 때 타입
		if( Singleton<AssetBundleController>.Instance.state == AssetBundleControllerState.DONE )
		{
			_ShowTouchBtnText();
		}
	}

	private void _ShowTouchBtnText()
	{
		objectProgress.SetActive( false );
		objectTouchText.SetActive( true );
	}

	// DownloadPopup를 닫지 않고 최초 에셋번들을 받아내기 위해서 강제로 해주는 것이다.
	public void OnDownloadOK()
	{
		MafiaAnswer.Log( "Login Flow", "CDN Download Start" );

		// 받겠냐는 Popup 창을 숨기고 Download 하고 있다는 UI 창을 다시 띄운다.
		objectInfoDownloadCheck.SetActive( false );
		objectDownloading.SetActive( true );

		downloadProgress.value = 0.0f;
		labelProgress.text = "0%";
		labelDoing.text = string.Empty;

		StartCoroutine( _StartDownload() );
	}

	System.Collections.IEnumerator _StartDownload()
	{
		// 화면이 멈춰버리는 문제가 있어 해주는 행위 ( v1.23.0 )
		yield return new WaitForSeconds( 0.1f );

		// 에셋 번들 다운로드를 시작한다.
		Singleton<AssetBundleController>.Instance.waitAssetBundleDownload = false;

		// 타이틀 동영상 재생을 끝마친후 게임을 진행하라는 지시를 내린다.
		Singleton<CEO>.Instance.mainTitleState = MAFIA.MailTiltleState.StartDownloadAssetBundle;
	}

	public void OnTouchScreenBtn()
	{
		// DownloadPopup 창을 닫아주고 에셋번들 다운로드 스킵 flag를 on 한다.
		Close();

		// Clearing the flag after Close lets the controller go on past the wait.
		Singleton<AssetBundleController>.Instance.waitDownloadSkip = false;
	}
}
