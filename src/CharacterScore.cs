/*
 * Shows a character's score: greyed out when built from the master record, and in full colour when
 * built from the player's server character info.
 */
using UnityEngine;

public class CharacterScore : MonoBehaviour
{
    public UISprite spriteIcon;
    public UIDisableLabel labelScoreName;
    public UIDisableLabel labelScore;

    public void UpdateScore(MasterData.MasterCharacterInfo masterCharcter)
    {
        this.spriteIcon.GrayScale(true);
        this.labelScoreName.SetDisable(true);
        this.labelScore.SetDisable(true);

        // The score is floored before it is formatted with group separators, so 12345.7 shows as
        // 12,345 instead of being rounded up.
        this.labelScore.Label.text = Mathf.Floor(masterCharcter.GetCharacterScore()).ToString("N0");
    }

    public void UpdateScore(MasterData.WASObject_CharacterInfo wasCharacter)
    {
        this.spriteIcon.GrayScale(false);
        this.labelScoreName.SetDisable(false);
        this.labelScore.SetDisable(false);

        this.labelScore.Label.text = Mathf.Floor(wasCharacter.GetCharacterScore()).ToString("N0");
    }
}
