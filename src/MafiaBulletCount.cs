/*
 * Shows the current gun's rounds as "current" and "/max" labels and stores both counts plus the
 * used count.
 */
using UnityEngine;

public class MafiaBulletCount : MonoBehaviour 
{
    public UILabel curBulletCnt;
    public UILabel maxBulletCnt;
    public int currentCount;
    public int maxCount;
    public int usedCount;

    public virtual void UpdateBullet(GunBase currentGun)
    {
        currentCount = currentGun.magazine.GetCurMagazineSize();
        maxCount = (int)currentGun.gunData.NowGunStat.magazineSize;
        curBulletCnt.text = currentCount.ToString();
        maxBulletCnt.text = "/" + maxCount.ToString();
        // With a 30-round magazine and 12 left, the labels read "12" and "/30" and usedCount is
        // 18.
        usedCount = maxCount - currentCount;
    }
}
