/*
 * Shows one weekday entry of the sponsor week by picking the sprite frame from the day index, and
 * enlarges and marks the entry whose day matches the current sponsor's day.
 */
using UnityEngine;
using DefsSponsor;
using Singleton;

public class AdditiveSponsorDay : MonoBehaviour
{
    public SpriteGradeArray spriteDays;
    public GameObject objectToday;

    public float selectedScale;

    public void UpdateDay(SponsorDayOfWeek day)
    {
        spriteDays.SetGrade((uint)day);

        // Both branches set the scale and the today marker, so calling this again resets an entry
        // that was highlighted before.
        if (Singleton<LocalUserData>.Instance.CurrentSponsor.MasterData.Day == day)
        { 
            transform.localScale = Vector3.one * selectedScale;
            objectToday.SetActive(true);
        }
        else
        {
            transform.localScale = Vector3.one;
            objectToday.SetActive(false);
        }
    }
}
