/*
 * Maps a GunGrade to one of the three SpriteGrade sprite names; any grade other than Common or
 * Rare gets the epic sprite.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class GunSpriteGrade : SpriteGrade
{
    public ObjectSelector gradeSelector;

    public void SetGrade(GunGrade gunGrade)
    {
        if (gunGrade == GunGrade.Common)
            Sprite.spriteName = spriteNormal;
        else if (gunGrade == GunGrade.Rare)
            Sprite.spriteName = spriteRare;
        else
            Sprite.spriteName = spriteEpic;

        if (gradeSelector != null)
            gradeSelector.Select((int)gunGrade - 1);
    }
}
