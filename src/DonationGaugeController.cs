/*
 * Draws the family point gauges of the donation screen and animates the family experience bar.
 * donatedGauge shows today's points, donationAmountGauge adds the pending total a list passes to
 * AddDonationGauge, and IsAbleToDonation checks a further amount against the daily cap using that
 * pending value. UpdateFamilyLevel runs a coroutine that slides the experience bar to a new
 * fraction, wrapping past full on a level up, then snaps everything to LocalUserData through
 * CheckFamilyLevelGauge.
 */
using UnityEngine;
using System.Collections;
using Singleton;

public class DonationGaugeController : MonoBehaviour
{
    public UISlider donatedGauge;
    public UISlider donationAmountGauge;
    public UILabel curFPLabel;
    public UILabel increasedLabel;
    public UILabel familyLevelLabel;
    public UILabel familyEXPLabel;

    public UISlider familyEXPGauge;
    public GameObject maxFamilyLevel;

    /// <summary>
    /// Pending points last passed to AddDonationGauge; Reset sets it to 0 and IsAbleToDonation adds
    /// it to daily_fp.
    /// </summary>
    private uint _increasingFamilyPoint = 0;

    public void OnEnable()
    {
        CheckFamilyLevelGauge();
    }

    public void Reset()
    {
        _increasingFamilyPoint = 0;

        // Ratio of today's points to the cap, e.g. 30 of 100 gives 0.3; both sliders start equal
        // so no pending part shows. With a cap of 0 this float division gives NaN or infinity
        // rather than throwing.
        float percent = (float)Singleton<LocalUserData>.Instance.daily_fp / (float)Singleton<LocalUserData>.Instance.daily_max_fp;
        donatedGauge.value = percent;
        donationAmountGauge.value = percent;

        curFPLabel.text = Singleton<LocalUserData>.Instance.daily_fp.ToString() + "/" + Singleton<LocalUserData>.Instance.daily_max_fp.ToString();
        increasedLabel.text = string.Empty;
    }

    public void AddDonationGauge(uint donationIncrement)
    {
        // The argument replaces the stored value rather than adding to it, so callers pass the
        // full selected total each time.
        _increasingFamilyPoint = donationIncrement;

        // E.g. 30 today plus 25 pending against a cap of 100 draws the second slider at 0.55.
        donationAmountGauge.value = (float)(Singleton<LocalUserData>.Instance.daily_fp + donationIncrement) / (float)Singleton<LocalUserData>.Instance.daily_max_fp;

        if (0 < donationIncrement)
        {
            increasedLabel.text = "+" + _increasingFamilyPoint.ToString();
            increasedLabel.alpha = 1;
        }
        else
        {
            // With zero the label is hidden by alpha only, and its old text remains.
            increasedLabel.alpha = 0;
        }
    }

    public bool IsAbleToDonation(uint addedFamilyPoint)
    {
        // True while today's points, the pending total and the new amount fit the cap: 30 + 25 +
        // 50 = 105 exceeds 100 and gives false, while 30 + 25 + 45 = 100 gives true.
        return Singleton<LocalUserData>.Instance.daily_max_fp >= Singleton<LocalUserData>.Instance.daily_fp + _increasingFamilyPoint + addedFamilyPoint;
    }

    public void UpdateFamilyLevel(float curValue)
    {
        StartCoroutine(UpdatingFamilyGauge(curValue));
    }

    IEnumerator UpdatingFamilyGauge(float to)
    {
        // A target below the current value counts as a level up: from 0.8 to 0.3 the bar travels 1
        // - 0.8 + 0.3 = 0.5 at 1.25 per second over 0.4 s, and the modulo wraps it through 1 back
        // to 0.
        bool isLevelUp = (familyEXPGauge.value > to);

        float time = 0;
        float duration = 0.4f;
        float from = familyEXPGauge.value;
        float increment = isLevelUp ? 1 - from + to : to - from;
        float gaugeValue = from;
        float speed = increment / duration;
        // The last frame can push slightly past the target; CheckFamilyLevelGauge below resets the
        // bar to the exact stored fraction.
        while (time <= duration)
        {
            time += Time.deltaTime;
            gaugeValue += speed * Time.deltaTime;

            familyEXPGauge.value = gaugeValue % 1;
            yield return null;
        }

        CheckFamilyLevelGauge();

        if (isLevelUp)
        {
            Hashtable optional = new Hashtable();
            optional.Add("ease", LeanTweenType.easeOutBack);
            optional.Add("useEstimatedTime", true);

            // Only the level label is enlarged to 1.2 before both labels are tweened to scale 1
            // with easeOutBack over 0.2 s; cancelling first stops earlier tweens on the same
            // objects.
            familyLevelLabel.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            LeanTween.cancel(familyEXPLabel.gameObject);
            LeanTween.scale(familyEXPLabel.gameObject, Vector3.one, 0.2f, optional);

            LeanTween.cancel(familyLevelLabel.gameObject);
            LeanTween.scale(familyLevelLabel.gameObject, Vector3.one, 0.2f, optional);
        }

        // The experience text fades in from 0 to full over 0.1 s after every run, level up or not.
        familyEXPLabel.alpha = 0;
        TweenAlpha.Begin(familyEXPLabel.gameObject, 0.1f, 1.0f);

        yield return null;
    }

    private void CheckFamilyLevelGauge()
    {
        // At max level the bar is full and the max-level text replaces the exp/max counts.
        if (Singleton<LocalUserData>.Instance.family.IsMaxLevel)
        {
            familyEXPGauge.value = 1;
            familyLevelLabel.text = Singleton<GlobalValue>.Instance.family_max_level.ToString();
            familyEXPLabel.text = Localization.Get("Label_Max_Level");
            maxFamilyLevel.SetActive(true);
        }
        else
        {
            familyEXPGauge.value = (float)Singleton<LocalUserData>.Instance.family.family_exp / (float)Singleton<LocalUserData>.Instance.family.family_max_exp;
            familyLevelLabel.text = Singleton<LocalUserData>.Instance.family.family_level.ToString();
            familyEXPLabel.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", new object[] {
                Singleton<LocalUserData>.Instance.family.family_exp.ToString(),
                Singleton<LocalUserData>.Instance.family.family_max_exp.ToString()
            });
            maxFamilyLevel.SetActive(false);
        }
    }
}
