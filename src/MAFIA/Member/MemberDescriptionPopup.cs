/*
 * Popup that describes one member and is opened with a member master id as its data. It creates
 * one member card under a pivot and reuses it on later opens. If the player owns the member, it
 * shows owned data, the level and the upgrade button; otherwise it shows master-table data with
 * the button hidden. The upgrade button sends a level-up request, and currency updates are paused
 * while that request is pending. On failure the paused updates resume; on success a level-up popup
 * opens, and its callbacks refresh this popup and broadcast member and currency updates.
 */
using UnityEngine;

namespace MAFIA.Member
{
    public class MemberDescriptionPopup : PopupBase 
    {
        public MemberCard prefabMemberCard;
        public UIScrollView scrollView;
        public UILabel labelMemberDesc;
        public UILabel labelMemberName;	
        public UILabel labelMemberLevel;

        public PrefabNewBuyButton prefabUpgradeButton;
        public GameObject objectRedDot;

        public UILabel labelGoldPerHour;
        public Transform pivotCard;

        /// <summary>
        /// Owned member on display; it stays null when the popup shows master data only, and the
        /// button handlers then return early.
        /// </summary>
        MasterData.Member _curMember = null;
        uint _memberMasterID;

        MemberCard _loadedMemberCard;

        public override void OnOpenEnter(object data, System.Action callback)
        {
            // The data must be a boxed uint, and _Init runs before the base open logic.
            _Init((uint)data);
            base.OnOpenEnter(data, callback);
        }

        protected void _Init(uint id)
        {
            _memberMasterID = id;

            // The card instance is kept across openings, so only the first open creates and
            // attaches it.
            if (_loadedMemberCard == null)
            {
                _loadedMemberCard = Instantiate(prefabMemberCard);
                PluginUtil.AttachGameObject(_loadedMemberCard.transform, pivotCard);
            }


            prefabUpgradeButton.InitPrefab();

            // The owned record takes priority and the master table is only a fallback; if neither
            // exists, the labels keep their previous content.
            _curMember = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(_memberMasterID);
            if (_curMember != null)
            {
                _UpdateUI(_curMember);
            }
            else
            {
                MasterData.MasterMember curMemberMaster = MasterTable.Instance.GetMasterMember(_memberMasterID);
                if (curMemberMaster != null)
                {
                    _UpdateUI(curMemberMaster);
                }
            }
        }

        protected void _UpdateUI(MasterData.Member member)
        {
            _curMember = member;

            _loadedMemberCard.Init(_curMember);
            labelMemberDesc.text = Localization.Get(_curMember.Master.Desc);
            labelMemberName.text = _curMember.Master.MemberName;
            labelGoldPerHour.text = _curMember.GoldPerHour.ToString("N0");

            // The inner button object is turned on while the outer prefab object is hidden at max
            // level, so the button shows only while the member can still level up.
            prefabUpgradeButton.Instance.gameObject.SetActive(true);
            prefabUpgradeButton.gameObject.SetActive(!_curMember.IsMaxLevel);

            if (_curMember.IsMaxLevel == true)
            {
                labelMemberLevel.text = Localization.Get("Label_Max_Level");
            }
            else
            {
                //이름형식 Lv.3
                labelMemberLevel.text = Localization.Format("CODE_LEVEL", _curMember.member_level);
            }

            //강화가 가능하다면 버튼을 활성화상태로 교체하고 레드닷을 표시한다.
            if (_curMember.IsUpgradable)
            {
                // The red dot follows the button's enabled state.
                prefabUpgradeButton.Instance.IsEnabled = true;
                objectRedDot.SetActive(true);
            }
            //불가능하다면 단순히 불가능함 표시상태를 교체한다.
            else
            {
                prefabUpgradeButton.Instance.IsEnabled = false;
                objectRedDot.SetActive(false);
            }

            prefabUpgradeButton.Instance.SetDirtyMoney(_curMember.LevelUpPrice);
            prefabUpgradeButton.Instance.labelDesc.text = Localization.Get("Label_Upgrade");
            // Handlers are reassigned on every refresh: enabled clicks send the level-up, and
            // disabled clicks show a warning.
            prefabUpgradeButton.Instance.callBack = new System.Action(_SendLevelUpMember);
            prefabUpgradeButton.Instance.callBackDisable = new System.Action(_ShowDisableInfo);

            scrollView.ResetPosition();
        }

        protected void _UpdateUI(MasterData.MasterMember member)
        {
            _loadedMemberCard.InitMaster(member, false);
            labelMemberDesc.text = Localization.Get(member.Desc);
            labelMemberName.text = member.MemberName;
            labelGoldPerHour.text = member.GoldPerHour.ToString("N0");
            // Unowned members cannot be upgraded here, so the button's inner object is hidden and
            // no handlers are set.
            prefabUpgradeButton.Instance.gameObject.SetActive(false);

            objectRedDot.SetActive(false);

            scrollView.ResetPosition();
        }

        private void _ShowDisableInfo()
        {
            // Warns only when an owned member is on display and that member is not upgradable.
            if (null != _curMember)
            {
                if (!_curMember.IsUpgradable)
                {
                    SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Member_Not_Enough_Card"), SimpleInfoPopupData.SimpleInfoType.Warning);
                }            
            }
        }

        //=============================================
        // WAS 를 통한 맴버 레벨업
        //=============================================
        void _SendLevelUpMember()
        {
            if (_curMember == null)
                return;

            if (_curMember.IsMaxLevel == true)
            {
                SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Member_Level_Max"), SimpleInfoPopupData.SimpleInfoType.Warning);
                return;
            }

            //재화 갱신을 멈추게 한다.
            RadioStation.SetStopCurrencyUpdate(true);

            // The request carries only the member master id; all response handlers are attached
            // before Send.
            WAS_LEVEL_UP_MEMBER level_up = new WAS_LEVEL_UP_MEMBER();

            level_up.reqData.member_master_id = _curMember.member_master_id;
            // On success a loading indicator shows while the level-up popup opens, and one of its
            // callbacks hides the indicator again. The other callback reloads the member from
            // local user data into this popup and broadcasts member and currency updates.
            level_up.resWasDataSuccessFn += (_packet) =>
            {
                Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(true);
                PopupManager.Open<MemberLevelUpPopup>(new MemberLevelUpPopupData(_curMember), (x)=> 
                {
                    Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);
                }, (x) => {
                    _UpdateUI(Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(_curMember.member_master_id));
                    RadioStation.MemberUpdated();
                    RadioStation.DoCurrencyAnimation();
                }, true);
            };

            // Both a server-side error and a network error resume the currency updates paused
            // above.
            level_up.resWasDataErrorFn += (_packet) =>
            {
                //재화 갱신을 다시 시작한다.
                RadioStation.SetStopCurrencyUpdate(false);
            };

            level_up.resNetErrorFn += (_packet) =>
            {
                //재화 갱신을 다시 시작한다.
                RadioStation.SetStopCurrencyUpdate(false);
            };

            level_up.Send();
        }
    }
}
