/*
 * Looks up a contents-guide row by ID and, for a league condition, shows the league-unlock popup
 * and records the league's unlockable items as new. The row's Value serves as the league ID for
 * both steps. EndEvent fires afterwards whatever the condition type.
 */
using UnityEngine;
using System.Collections;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("컨텐츠 가이드의 리그 언락 팝업을 요청합니다.")]

    public class ShowContentsGuide : FsmStateAction
    {
        public FsmInt ID;
        public FsmEvent EndEvent;

        public override void OnEnter()
        {
            // FindData fills contentsInfo through the out parameter, keyed by the ID cast to uint.
            MasterData.MasterContentsGuide contentsInfo = null;
            Singleton<CSVManager>.Instance.contentsGuideTable.FindData(out contentsInfo, (uint)ID.Value);
            // Only rows whose condition type is exactly League take this branch; any other type
            // skips straight to EndEvent.
            if (contentsInfo.ConditionType == "League")
            {
                // Collects every level-1 gun row whose UnlockLeague matches, in master-table
                // order; the queue may be empty.
                System.Collections.Generic.Queue<MasterData.MasterGunInfo> unlockedGunQueue = new System.Collections.Generic.Queue<MasterData.MasterGunInfo>();
                for (int i = 0; i < MasterTable.Instance.master_gun_client.Length; ++i)
                {
                    if (MasterTable.Instance.master_gun_client[i].Level == 1 && MasterTable.Instance.master_gun_client[i].UnlockLeague == contentsInfo.Value)
                    {
                        unlockedGunQueue.Enqueue(MasterTable.Instance.master_gun_client[i]);
                    }
                }

                PopupManager.Open<ContentsLeagueUnlockPopup>(unlockedGunQueue);
                this._SaveUnlockRewardsData(contentsInfo.Value);
            }

            if (null != EndEvent)
            {
                Fsm.Event(EndEvent);
            }
        }

        /// <summary>
        /// Builds one ID list per reward kind from the master tables, keeping rows whose
        /// UnlockLeague equals leagueID, and saves each list before clearing and reusing it.
        /// Characters, costumes, cars and car skins go to SaveNewRewardData with their reward type;
        /// agit homes go to the new-data store under the NewAgit key.
        /// </summary>
        private void _SaveUnlockRewardsData(uint leagueID)
        {
            System.Collections.Generic.List<uint> rewardIDs = new System.Collections.Generic.List<uint>();

            // 캐릭터 리워드 데이터 생성
            for (int i = 0; i < MasterTable.Instance.master_shop_character.Length; ++i)
            {
                if (MasterTable.Instance.master_shop_character[i].UnlockLeague == leagueID)
                {
                    rewardIDs.Add(MasterTable.Instance.master_shop_character[i].CharacterID_TCharacter_CharacterID);
                }
            }

            SLUD.SaveNewRewardData(rewardIDs.ToArray(), DefsReward.RewardType.CHARACTER);

            // Cleared so the next category starts empty; without this, earlier IDs would be saved
            // again under the wrong reward type.
            rewardIDs.Clear();

            // 의상 리워드 데이터 생성
            for (int i = 0; i < MasterTable.Instance.master_shop_costume.Length; ++i)
            {
                if (MasterTable.Instance.master_shop_costume[i].UnlockLeague == leagueID)
                {
                    rewardIDs.Add(MasterTable.Instance.master_shop_costume[i].ID_TCostume_ID);
                }
            }

            SLUD.SaveNewRewardData(rewardIDs.ToArray(), DefsReward.RewardType.COSTUME);

            rewardIDs.Clear();

            // 자동차 리워드 데이터 생성
            for (int i = 0; i < MasterTable.Instance.master_shop_car.Length; ++i)
            {
                if (MasterTable.Instance.master_shop_car[i].UnlockLeague == leagueID)
                {
                    rewardIDs.Add(MasterTable.Instance.master_shop_car[i].CarID_TCar_CarID);
                }
            }

            SLUD.SaveNewRewardData(rewardIDs.ToArray(), DefsReward.RewardType.CAR);

            rewardIDs.Clear();

            // 자동차 스킨 리워드 데이터 생성
            for (int i = 0; i < MasterTable.Instance.master_shop_car_skin.Length; ++i)
            {
                if (MasterTable.Instance.master_shop_car_skin[i].UnlockLeague == leagueID)
                {
                    rewardIDs.Add(MasterTable.Instance.master_shop_car_skin[i].CarSkinID_TCarSkin_ID);
                }
            }
            SLUD.SaveNewRewardData(rewardIDs.ToArray(), DefsReward.RewardType.CAR_SKIN);

            rewardIDs.Clear();

            // 아지트 홈 리워드 데이터 생성
            for (int i = 0; i < MasterTable.Instance.master_agit.Length; ++i)
            {
                if (MasterTable.Instance.master_agit[i].UnlockLeague == leagueID)
                {
                    rewardIDs.Add(MasterTable.Instance.master_agit[i].ID);
                }
            }

            // Agit IDs go to a different store from the other rewards, keyed by the NewAgit
            // string.
            GameDataManager.AddSavedNewData("NewAgit", rewardIDs.ToArray());
        }
    }
}
