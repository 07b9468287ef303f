/*
 * Shows the title screen while login and data loading run elsewhere. Each frame it polls the login
 * state held by the CEO singleton and the asset bundle controller state, and reflects them in a
 * status label and a master data progress bar. Opening hides the interactive controls, switches to
 * the login scene and spawns the title prefab; opening end then listens for the title zone's
 * load-complete event. Once user data has arrived and that event has fired, polling stops, and
 * half a second later the logo, start label and back collider appear. End fades out and closes the
 * popup, and closing destroys both spawned objects and unloads unused assets.
 */
using UnityEngine;

namespace MAFIA
{
    /// <summary>
    /// 메인 타이틀 팝업
    /// </summary>
    public class MainTitlePopup : PopupBase
    {
        /// <summary>
        /// 뒤쪽 충돌용
        /// </summary>
        public Collider2D backCollider;

        /// <summary>
        /// 시작 라벨
        /// </summary>
        public GameObject startLabel;

        /// <summary>
        /// 상태 라벨
        /// </summary>
        public UILabel labelState;

        /// <summary>
        /// 마스터 데이터 진행도
        /// </summary>
        public UIProgressBar masterDataProgress;

        /// <summary>
        /// 마스터 데이터 진행 라벨
        /// </summary>
        public UILabel labelMasterDataProgress;

        /// <summary>
        /// Title 이미지를 표시할 위치
        /// </summary>
        public Transform pivotTitle;

        /// <summary>
        /// Logo 이미지를 표시할 위치
        /// </summary>
        public Transform pivotLogo;

        public GameObject objectiOSPlatformDesc;

        /// <summary>
        /// Set by _Skippable when the lobby finishes loading in the title zone; reset on each open
        /// end so a value from an earlier opening cannot let the screen advance.
        /// </summary>
        private bool _lobbyLevelLoaded;
        /// <summary>
        /// 현재 상태
        /// </summary>
        private MailTiltleState _state;

        /// <summary>
        /// Last asset bundle controller state reflected in the label; compared each frame so the
        /// label and the download popup react only to a change.
        /// </summary>
        private AssetBundleControllerState _assetBundleState;

        /// <summary>
        /// 타이틀 인스턴스
        /// </summary>
        private GameObject _titleInstance;

        /// <summary>
        /// 로고 인스턴스
        /// </summary>
        private GameObject _logoInstance;

        /// <summary>
        /// 업데이트를 비활성화 하는 플래그
        /// </summary>
        private bool _disableUpdate = false;
        /// <summary>
        /// 팝업이 열리지 직전 호출될 메소드. 
        /// </summary>
        /// <param name="data">PopupManager.Open에 전달된 데이터</param>
        /// <param name="callback">팝업 스택이 갱신된 후 실행될 메소드</param>
        public override void OnOpenEnter(object data, System.Action callback)
        {
            // The back collider starts disabled so the title cannot be tapped until
            // _EnableSkipButton turns it back on.
            backCollider.enabled = false;
            startLabel.SetActive(false);
            labelState.gameObject.SetActive(false);
            objectiOSPlatformDesc.SetActive(false);
            MafiaDebug.Debug.Log("[Platform]", " LoginScene Start");

            // Resetting to None makes the first Update after opening treat the CEO's current state
            // as a change and show its label, unless that state is still None.
            _state = MailTiltleState.None;
            _disableUpdate = false;
            masterDataProgress.gameObject.SetActive(false);
            mfSceneManager.Instance.ChangeScene(SCENE_TYPE.SCENE_LOGIN, "Login");

            // Spawns the title art under pivotTitle; OnCloseEnd destroys it again.
            _LoadTitle();
            base.OnOpenEnter(data, callback);
        }

        public override void OnOpenEnd()
        {
            _lobbyLevelLoaded = false;
            // Subscribed only after the open transition ends and removed in OnCloseEnd; a
            // load-complete event raised before this point is not seen here.
            RadioStation.OnLoadCompleteInTitleZone += _Skippable;
        }

        public override void OnCloseEnd()
        {
            RadioStation.OnLoadCompleteInTitleZone -= _Skippable;
            // Signals listeners that the title screen is over, then frees both spawned objects and
            // asks Unity to unload assets no longer referenced.
            RadioStation.MainTileEnd();

            DestroyImmediate(_titleInstance);
            _titleInstance = null;

            DestroyImmediate(_logoInstance);
            _logoInstance = null;

            Resources.UnloadUnusedAssets();
        }

        private void _Skippable()
        {

            // Set before the try block, so the lobby counts as loaded even if the tutorial call
            // below throws; the exception is only logged.
            _lobbyLevelLoaded = true;
            try
            {
                // Passes whether a tutorial is playing to the tutorial event mask for the back
                // collider's object.
                TutorialActions.instance.ChangeEventMask(this.backCollider.gameObject, Singleton.Singleton<TutorialManager>.Instance.isPlaying);

            }
            catch (System.Exception ex)
            {
                MafiaDebug.Debug.Log("[Platform]", string.Format("MainTitle Skippalbe Error : {0}", ex.Message));

            }
        }

        /// <summary>
        /// 업데이트를 대신한다.
        /// </summary>
        private void Update()
        {
            // Once both loads are done, this flag ends all further polling, including the state
            // label and progress updates.
            if (_disableUpdate)
            {
                return;
            }

            //로비 , 유저 데이터가 모두 로드된경우 넘어간다.
            if (Singleton.Singleton<CEO>.Instance.userDataReceived && _lobbyLevelLoaded)
            {
                // Set first so the skip button is scheduled exactly once; the rest of this frame's
                // checks still run.
                _disableUpdate = true;

                // Invoke looks the method up by name, so renaming _EnableSkipButton would stop the
                // screen from ever becoming tappable.
                Invoke("_EnableSkipButton", 0.5f);
            }
            else
            {
                // While waiting, both conditions are logged every frame.
                MafiaDebug.Debug.Log("[MainTitle]", Singleton.Singleton<CEO>.Instance.userDataReceived ? "MainTiltle userDataReceived : true" : "MainTiltle userDataReceived : false");
                MafiaDebug.Debug.Log("[MainTitle]", _lobbyLevelLoaded ? "MainTiltle _lobbyLevelLoaded : true" : "MainTiltle _lobbyLevelLoaded : false");
            }

            if (Singleton.Singleton<CEO>.Instance.mainTitleState != _state)
            {
                if (!labelState.gameObject.activeSelf)
                {
                    labelState.gameObject.SetActive(true);
                }
                // The label key is built from the state name; for example, the state
                // LoadMasterData reads the key Label_MainState_LoadMasterData.
                labelState.text = Localization.Get(string.Format("Label_MainState_{0}", Singleton.Singleton<CEO>.Instance.mainTitleState.ToString()));

                // Both optional elements are hidden on every state change, and only the progress
                // bar is shown again, for the two master data states.
                objectiOSPlatformDesc.SetActive(false);
                masterDataProgress.gameObject.SetActive(false);

                switch (Singleton.Singleton<CEO>.Instance.mainTitleState)
                {
                    case MailTiltleState.LoadMasterData:
                    case MailTiltleState.DecompressMasterData:

                        masterDataProgress.gameObject.SetActive(true);
                        // P0 formats the 0–1 progress as a whole percentage, so 0.42 shows as 42
                        // percent.
                        labelMasterDataProgress.text = string.Format("{0:P0}", Singleton.Singleton<CEO>.Instance.masterDataDownloadProgress);
                        break;
                    case MailTiltleState.PlatformLogin:
                        break;
                }

                
                // Stored after the switch so this block runs once per change.
                _state = Singleton.Singleton<CEO>.Instance.mainTitleState;
            }

            // Refreshes the bar and its label every frame during either master data phase, not
            // only when the phase changes.
            if (_state == MailTiltleState.LoadMasterData || Singleton.Singleton<CEO>.Instance.mainTitleState == MailTiltleState.DecompressMasterData)
            {
                //진행 상황 갱신
                masterDataProgress.value = Singleton.Singleton<CEO>.Instance.masterDataDownloadProgress;
                labelMasterDataProgress.text = string.Format("{0:P0}", Singleton.Singleton<CEO>.Instance.masterDataDownloadProgress);
            }

            // Runs after the login state block, so on a frame where both states change, the asset
            // bundle text is what the label ends up showing; this block does not make the label
            // visible.
            if (_assetBundleState != Singleton.Singleton<AssetBundleController>.Instance.state)
            {
                switch (Singleton.Singleton<AssetBundleController>.Instance.state)
                {
                    case AssetBundleControllerState.LoadMasterData:
                    case AssetBundleControllerState.DecompressMasterData:
                        break;
                    case AssetBundleControllerState.DownloadPackage:
                        MafiaAnswer.Log("Login Flow", "CDN Show Download");
                        // Opened once, when the controller enters DownloadPackage.
                        PopupManager.Open<DownloadPopup>();
                        break;
                    case AssetBundleControllerState.SendPackageInfo:
                        break;
                }

                _assetBundleState = Singleton.Singleton<AssetBundleController>.Instance.state;
                labelState.text = Localization.Get(string.Format("Label_AssetBundleState_{0}", _assetBundleState.ToString()));
            }

        }

        public void End()
        {
            // The popup closes only after the fade popup reports fade-in done, through
            // EndMainTitle.
            PopupManager.Open<FadeInOutPopup>(new FadeInOutData() { autoClose = true, fadeInDoneCallback = EndMainTitle });
        }

        private void EndMainTitle()
        {
            Close();
        }

        /// <summary>
        /// 타이틀을 로드한다
        /// </summary>
        private void _LoadTitle()
        {
            //먼져 로드
            var inst = Singleton.Singleton<ResourceManager>.Instance.Load<GameObject>("Prefab/PopupObject/Title");
            // The instance is kept so OnCloseEnd can destroy it.
            _titleInstance = PluginUtil.Instantiate(inst, pivotTitle);
        }

        /// <summary>
        /// 스킵 버튼을 활성시킨다.
        /// </summary>
        private void _EnableSkipButton()
        {
            //내부 asset 에서 로고 로드
            GameObject logoAsset = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("ui__logo", "MafiaLogo", LoadedAssetType.AssetBundle);
            // The logo comes from an asset bundle rather than from Resources like the title, and
            // is spawned only once loading is complete.
            _logoInstance = PluginUtil.Instantiate(logoAsset, pivotLogo);

            // Enables tapping on the back collider and shows the start prompt in place of the
            // status label.
            backCollider.enabled = true;
            startLabel.SetActive(true);
            labelState.gameObject.SetActive(false);
        }
    }
}
