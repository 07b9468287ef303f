/*
 * Shows the total bonus of one collection type across all of the player's collections and plays an
 * animation when the total grows. OnEnable records the starting total and writes the label.
 * UpdateEffect recomputes the target value and restarts the _UpdateEffect coroutine only when the
 * total has increased.
 */
using UnityEngine;
using static DefsMember;

public class MemberCollectionEffect : AddStateEffect
{
    public MemberCollectionType collectionType;

    public override void OnEnable()
    {
        base.OnEnable();

        _fromValue = GetEffectValue(collectionType);

        labelValue.text = _BuildAddEffectString(_fromValue);
    }

    public bool UpdateEffect()
    {
        _toValue = GetEffectValue(collectionType);

        if (_fromValue < _toValue)
        {
            // The running coroutine is stopped first so that two copies never run at once.
            StopCoroutine("_UpdateEffect");
            StartCoroutine("_UpdateEffect");
            return true;
        }

        return false;
        
    }

    public float GetEffectValue(MemberCollectionType type)
    {
        // Sums the Value of every master entry that matches the type, over each collection group
        // and level the player holds, e.g. entries of 5 and 3 give 8; with no match the result is
        // 0.
        float effectValue = 0;       
        for (int i = 0; i < Singleton.Singleton<LocalUserData>.Instance.member_collection.Length; ++i)
        {            
            MasterData.MasterMemberCollection[] collectionList = MasterTable.Instance.GetMasterMemberCollections(Singleton.Singleton<LocalUserData>.Instance.member_collection[i].collection_group, Singleton.Singleton<LocalUserData>.Instance.member_collection[i].collection_level);

            for (int j = 0; j < collectionList.Length; ++j)
            {
                if (type == collectionList[j].CollectionType)
                {
                    effectValue += collectionList[j].Value;
                }
            }
        }
        return effectValue;
    }
}
