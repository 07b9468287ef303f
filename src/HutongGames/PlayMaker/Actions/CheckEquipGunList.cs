/*
 * On state entry, checks whether any two of the three equipped challenge guns share a master id.
 * If so, and the user owns at least three guns, it equips the three highest-level guns for the
 * playing challenge: the highest in slot 1, the next in slot 2 and the third as driver. The
 * RadioStation notifications fire once the server confirms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
    public class CheckEquipGunList : FsmStateAction
    {
        public CheckEquipGunList()
        {

        }

        public override void OnEnter()
        {
            bool isDup = false;
            uint[] serverGunIds = new uint[] { Singleton.Singleton<LocalUserData>.Instance.gun_master_id1, 
            Singleton.Singleton<LocalUserData>.Instance.gun_master_id2, 
            Singleton.Singleton<LocalUserData>.Instance.driver_gun_master_id};

            // Pairwise comparison: {5, 5, 9} matches at indexes 0 and 1. The inner break leaves
            // the inner loop and the isDup check leaves the outer one.
            for (int curIndex = 0; curIndex < serverGunIds.Length; ++curIndex)
            {
                for (int tarIndex = curIndex + 1; tarIndex < serverGunIds.Length; ++tarIndex)
                {
                    if (serverGunIds[curIndex] == serverGunIds[tarIndex])
                    {
                        isDup = true;
                        break;
                    }
                }

                if (isDup)
                {
                    break;
                }
            }

            // Without a duplicate, the equipment is left unchanged.
            if (!isDup)
            {
                return;
            }

            // Sorts a copy, so the user's own gun list keeps its order.
            List<MasterData.WAS_GunInfo> data = new List<MasterData.WAS_GunInfo>(Singleton.Singleton<LocalUserData>.Instance.gun);
            data.Sort(delegate(MasterData.WAS_GunInfo lv, MasterData.WAS_GunInfo rv)
            {
                // Descending by gun_level; the order among guns of equal level is not fixed.
                return (lv.gun_level > rv.gun_level) ? -1 : 1;
            });

            // With fewer than three guns, no request is sent and the duplicate remains.
            if (data.Count < 3)
            {
                return;
            }

            WAS_CHANGE_GODFATHER_CHALLENGE_GUN packet = new WAS_CHANGE_GODFATHER_CHALLENGE_GUN();
            packet.reqData.challenge_idx = Singleton.Singleton<LocalUserData>.Instance.GetPlayingChallengeInfo().challenge_idx;
            packet.reqData.gun_master_id1 = data[0].gun_master_id;
		    packet.reqData.gun_master_id2 = data[1].gun_master_id;
		    packet.reqData.driver_gun_master_id = data[2].gun_master_id;
		    packet.resWasDataSuccessFn += ( WASPacketBase _packet ) =>
		    {
                RadioStation.UserDataUpdated();
			    RadioStation.GunEquipped();
                RadioStation.ChallengeGunChange();
		    };
		    packet.Send();
        }
    }
}
