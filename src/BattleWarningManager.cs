/*
 * Shows warning messages when the shooter or car takes damage. Initialize installs OnDamage as the
 * damage callback on both health systems. Each damage event is then tested against every entry in
 * warningMessageList by object type, play-once state and HP-ratio threshold.
 */
using UnityEngine;
using System.Collections.Generic;
using MAFIA;

public class BattleWarningManager : MonoBehaviour
{
    public List<BattleWarningElement> warningMessageList;

    void OnDamage(MAFIA.BATTLE_OBJECT_TYPE type, float hpRatio)
    {
        if (!gameObject.activeInHierarchy)
            return;

        for (int i = 0; i < warningMessageList.Count; ++i)
        {
            if (warningMessageList[i].targetType != type)
                continue;

            // A play-once entry is skipped after its first trigger.
            if (warningMessageList[i].playOnce && warningMessageList[i].used)
                continue;

            // A positive threshold fires only once HP falls below it: with 0.3, a ratio of 0.5
            // skips and 0.2 shows. Zero or less fires on any damage.
            if (warningMessageList[i].hpRatio > 0f && warningMessageList[i].hpRatio <= hpRatio)
                continue;

            if (warningMessageList[i].target != null)
            {
                // The label text is replaced only when a localization key is set; the target must
                // then carry a UILabel.
                if (!string.IsNullOrEmpty(warningMessageList[i].localKey))
                {
                    UILabel label = warningMessageList[i].target.GetComponent<UILabel>();
                    label.text = Localization.Get(warningMessageList[i].localKey);
                }
                
                warningMessageList[i].target.SetActive(true);
            }

            // Marked used even when the entry has no target object.
            warningMessageList[i].used = true;
        }
    }

    public void DisableWarning(GameObject target)
    {
        target.SetActive(false);
    }

    public void Initialize(HealthSystem shooterHealth, HealthSystem carHealth)
    {
        // Assignment replaces any callback the health systems already had.
        shooterHealth.onDamageCallback = OnDamage;
        carHealth.onDamageCallback = OnDamage;
    }
}
