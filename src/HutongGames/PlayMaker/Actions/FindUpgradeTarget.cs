/*
 * Finds the first owned gun with enough cards, looks up its gun company in the master table, and
 * stores the company name and gun name into TabName and GunName before firing DONE.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("업그레이드할 대상을 찾습니다.(총)")]
    public class FindUpgradeTarget : FsmStateAction
    {
        public FsmString TabName;
        public FsmString GunName;

        public FsmEvent DONE;

        public override void OnEnter()
        {
            MasterData.WAS_GunInfo[] gunInfoList = LocalUserData.Instance.gun;

            for (int i = 0; i < gunInfoList.Length; i++)
            {
                if (gunInfoList[i].EnoughCards() == true)
                {
                    for (int j = 0; j < MasterTable.Instance.master_gun_company.Length; j++)
                    {
                        // Only a gun whose company ID is found is stored; otherwise the search
                        // moves on, and if no gun qualifies, nothing is written and no event
                        // fires.
                        if (gunInfoList[i].gun_company_master_id == MasterTable.Instance.master_gun_company[j].ID)
                        {
                            TabName.Value = MasterTable.Instance.master_gun_company[j].Name;
                            GunName.Value = gunInfoList[i].gun_name;

                            if (DONE != null)
                                Fsm.Event(DONE);
                            return;
                        }
                    }
                }
            }
        }
    }
}
