/*
 * Reveals gacha results one member card at a time. Opening takes a MemberBuyResultPopupData,
 * creates the result card once and reuses it on later openings, and starts a coroutine that steps
 * through the array. Each card waits until OnOkResult or the back button sets _pressNext. After
 * the last card the background music is restored, the popup closes and a currency animation is
 * triggered.
 */
using UnityEngine;
using System.Collections;

namespace MAFIA.Member
{
    public class MemberBuyResultPopup : PopupBase
    {
        public GameObject pivotMemberCardResult;
        public MemberCardBuyResult prefabMemberCardResult;
        public UILabel labelRemainCount;

        private MemberCardBuyResult _loadedMemberCard;
        private MemberBuyResultPopupData _popupData;
        private bool _pressNext;

        public override void OnOpenEnter(object data, System.Action callback)
        {
            // Data must be a MemberBuyResultPopupData with a non-null gachaMember array, since
            // ShowResult reads it without checks.
            _popupData = data as MemberBuyResultPopupData;

            //로드한적이 없으면 로드
            if (_loadedMemberCard == null)
            {
                _loadedMemberCard = Instantiate(prefabMemberCardResult);
                PluginUtil.AttachGameObject(_loadedMemberCard.transform, pivotMemberCardResult.transform);
            }

            StartCoroutine(ShowResult());

            base.OnOpenEnter(data, callback);
        }

        public override void OnEventCustomBackBtn()
        {
            base.OnEventCustomBackBtn();
            OnOkResult();
        }

        public void OnOkResult()
        {
            _pressNext = true;
        }

        private IEnumerator ShowResult()
        {
            //브금 조정!
            Singleton.Singleton<SoundManager>.Instance.BGM.VolumeDown(true);
            _loadedMemberCard.gameObject.SetActive(true);

            //매번 갱신하고 보여준다.
            for (int i = 0; i < _popupData.gachaMember.Length; i++)
            {
                pivotMemberCardResult.gameObject.SetActive(true);
                _loadedMemberCard.Init(_popupData.gachaMember[i]);
                // Shows how many cards are still to come: with three members it reads 2, then 1,
                // then 0.
                labelRemainCount.text = (_popupData.gachaMember.Length - (i + 1)).ToString();

                // Cleared before waiting so the press that ended the previous card does not also
                // skip this one.
                _pressNext = false;
                while (_pressNext == false)
                {
                    yield return null;
                }

                pivotMemberCardResult.gameObject.SetActive(false);
            }

            //원상복구
            Singleton.Singleton<SoundManager>.Instance.BGM.VolumeDown(false);

            // An empty array skips the loop, so the popup closes right after the volume is
            // restored.
            Close();


            RadioStation.DoCurrencyAnimation();
        }
    }
}
