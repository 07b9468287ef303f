/*
 * One bullet icon with normal, used and power-bullet sprites, exactly one of which is shown by
 * UpdateGauge. Reload dims whichever sprite is current.
 */
using UnityEngine;

public class MafiaBulletGauge : MonoBehaviour
{
    public UISprite normalBullet;
    public UISprite usedBullet;
    public UISprite criticalBullet;
    public int spacing;

    [HideInInspector]
    public BULLET_TYPE bulletType;

    UISprite _curBullet;

    /// <summary>
    /// 현재 총알의 상태를 판단하여 UI 갱신
    /// </summary>
    public void UpdateGauge(BULLET_TYPE type)
    {
        // A repeat of the stored type changes nothing, which also covers the field's default value
        // before the first switch.
        if (type == bulletType)
            return;

        if (type == BULLET_TYPE.USED)
        {
            normalBullet.gameObject.SetActive(false);
            criticalBullet.gameObject.SetActive(false);
            usedBullet.gameObject.SetActive(true);
            _curBullet = usedBullet;
        }
        else if (type == BULLET_TYPE.NORMAL)
        {
            usedBullet.gameObject.SetActive(false);
            criticalBullet.gameObject.SetActive(false);
            normalBullet.gameObject.SetActive(true);
            _curBullet = normalBullet;
        }
        else if (type == BULLET_TYPE.POWER_BULLET)
        {
            normalBullet.gameObject.SetActive(false);
            usedBullet.gameObject.SetActive(false);
            criticalBullet.gameObject.SetActive(true);
            _curBullet = criticalBullet;
        }

        // Types outside the three handled ones still become the stored type but leave the sprites
        // as they were.
        bulletType = type;
    }

    public void Reload(bool enable)
    {
        if (null != _curBullet)
        {
            // Alpha is 0.4 while reloading and 1 otherwise; before any sprite has been chosen this
            // does nothing.
            _curBullet.alpha = (enable) ? 0.4f : 1f;
        }
    }
}
