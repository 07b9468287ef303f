/*
 * Sets the member menu badge on enable and on member updates. A newly obtained member shows the
 * "new" marker. Otherwise a red dot shows for a collection that can be unlocked or levelled up, or
 * for a member that can be upgraded with enough DM. Checks stop at the first match.
 */
using UnityEngine;

public class MemberCollectionChecker : MonoBehaviour 
{
    public GameObject objectNew;
    public GameObject objectRedDot;

    void OnEnable()
    {
        CheckMember();
        RadioStation.OnMemberUpdated += CheckMember;
    }

    void OnDisable()
    {
        RadioStation.OnMemberUpdated -= CheckMember;
    }

    private void CheckMember()
    {
        objectNew.SetActive(false);
        objectRedDot.SetActive(false);

        // 새롭게 얻은 부하가 있는 체크
        if(SLUD.IsSavedNewRewardData(DefsReward.RewardType.MEMBER,0))
        {
            objectNew.SetActive(true);
            return;
        }

        // 콜렉션 레벨업이 필요한 체크
        var iter = MasterTableClassified.Instance.master_member_collection_classified.GetEnumerator();
        while (iter.MoveNext())
        {
            MasterData.WASObject_MemberCollection member = Singleton.Singleton<LocalUserData>.Instance.GetMemberCollectionInfo(iter.Current.Key);
            // Without saved collection info, only the first entry of that collection is checked
            // for unlocking, so each collection list must be non-empty.
            if( member == null  )
            {
                // 처음 잠금해제 할 수 있는 체크
                if (iter.Current.Value[0].IsClear() == true)
                {
                    objectRedDot.SetActive(true);
                    return;
                }
            }
            else
            {
                for (int i = 0; i < iter.Current.Value.Count; i++)
                {
                    // With saved info, the entry one level above the current level is checked:
                    // level 2 looks for a Level 3 entry.
                    if (iter.Current.Value[i].Level == member.collection_level + 1)
                    {
                        if (iter.Current.Value[i].IsClear() == true)
                        {
                            objectRedDot.SetActive(true);
                            return;
                        }
                    }
                }
            }
        }

        // 부하 업그레이드가 가능한 체크
        for (int i = 0; i < Singleton.Singleton<LocalUserData>.Instance.members.Length; i++)
        {
            if( Singleton.Singleton<LocalUserData>.Instance.members[i].IsUpgradable && Singleton.Singleton<LocalUserData>.Instance.IsEnoughDM(Singleton.Singleton<LocalUserData>.Instance.members[i].member_need_dm))
            {
                objectRedDot.SetActive(true);
                return;
            }
        }
    }
}
