/*
 * Holds the combat, recoil, reload, zoom, asset-name and sway settings for one gun, mostly in
 * obscured numeric types that convert implicitly to float and int. The field initializers form a
 * default profile. InitGunStat puts most values back to those defaults or to zero, and
 * ClearGunStat then zeroes the rest. Clone copies every value through the protected copy
 * constructor except damage, which both constructors recompute from damageOneBullet and
 * bulletCountAtOnce. ReloadTimeSecond derives a time from reloadFrame and reloadRatio.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class cGunStat
{
    // 치명타율
    public ObscuredFloat CriBulletOdds = 0.0f;
    public ObscuredFloat criMultiplier;
    public ObscuredFloat criOdds;

    public ObscuredFloat headMultiplier;

    public ObscuredFloat engineMultiplier;
    public ObscuredFloat charMultiplier;
    public ObscuredFloat carMultiplier;

    public ObscuredFloat accuracy = 100.0f;
    public ObscuredFloat cameraFollowingRatio = 1.0f;
    /// <summary>
    /// Clone does not copy this. Both constructors set it to damageOneBullet divided by
    /// bulletCountAtOnce, so changing damageOneBullet later does not update it.
    /// </summary>
    public ObscuredFloat damage = 0.4f;             // 탄 한 발 데미지
    public ObscuredFloat damageOneBullet = 0.4f;
    public ObscuredFloat decrement = 20.0f;
    public ObscuredFloat detriggerDecrementBonus = 1.5f;
    public ObscuredFloat AvailableShotTime = 0.77f;
    public ObscuredFloat AvailableSkillTime = 0.77f;
    public ObscuredFloat fireRate = 0.2f;
    public ObscuredFloat swapInTime = 0.0f;
    public ObscuredFloat swapOutTime = 0.0f;
    public ObscuredFloat maxIncrement = 40.0f;
    public ObscuredFloat maxRecoilRadius = 4.0f;
    public ObscuredFloat maxSpreadRadius = 4.0f;
    public ObscuredInt infiniteMagazine;
    public ObscuredFloat minIncrement = 20.0f;
    public ObscuredFloat piercing;
    public ObscuredFloat recoilAngle = 30.0f;
    public ObscuredFloat recoilSpeed = 300.0f;
    public ObscuredFloat recoilWeight = 10.0f;
    // 장전
    public GunReloadType reloadType;
    public ObscuredInt reloadFrame;
    public ObscuredFloat reloadRatio = 1.0f;

    public ObscuredFloat sitTime = 0.2f;
    public ObscuredFloat standTime = 0.2f;

    public ObscuredInt AnimationID = 0;
    public ObscuredInt bulletCountAtOnce = 1;
    public ObscuredInt magazineSize = 30;
    // 한발 쏠 때 소모 총알 개수
    public ObscuredInt usageBulletCountAtOnce = 1;
    /// <summary>
    /// These string defaults are repeated in InitGunStat. Change both places together, or a reset
    /// object will hold different names than a new one.
    /// </summary>
    public string gunActionPrefab_assetBundleName = "battle__gun";
    public string gunActionPrefab = "BulletGun";
    // 발사 유형
    public GunHandFireType gunHandType = GunHandFireType.SingleFire;
    public GunCategory gunCategory;
    public GunElementalType gunElemental;
    public GunDamageType gunDamageType;
    public GunPowerBulletType gunPowerbullet;
    // 줌 비율
    public ObscuredFloat zoomRatio = 1f;
    public ObscuredFloat zoomTime = 0.15f;
    public ObscuredInt burstsCount = 0; ///< 폭발 횟수
    public string scopePrefab = "DefaultScope";
    public string crosshair_AssetBundleName = "battle__gun";
    public string crosshairPrefab = "CrossHairs_Pistol";

    public ObscuredFloat chargingDuration = 1.0f;
    public ObscuredFloat reduceCoolMagicNum = 60f;

    // 애니메이션

    #region Animation

    public ObscuredFloat rotationX = 0.2f;           // 회전 x
    public ObscuredFloat rotationZ = 0f;           // 회전 z

    public ObscuredFloat movementX = 0f;           // 이동 x
    public ObscuredFloat movementY = 0f;           // 이동 y
    public ObscuredFloat movementZ = -0.1f;           // 이동 z

    public ObscuredFloat amplitudeX = 10f;         // 계수 x (큰수일수록 가속)
    public ObscuredFloat amplitudeZ = 10f;         // 계수 z (큰수일수록 가속)

    public ObscuredFloat decrementRotation = 20f;           // 원위치 ( 회전 )
    public ObscuredFloat decrementPosition = 0.5f;           // 원위치 ( 이동 )

    #endregion Animation

    /// <summary>
    /// Field initializers run before this body, so the default damageOneBullet 0.4 is divided by
    /// the default bulletCountAtOnce 1, and damage starts at 0.4.
    /// </summary>
    public cGunStat()
    {
        this.damage = (float)this.damageOneBullet / (int)this.bulletCountAtOnce;
    }

	/// <summary>
	/// Field initializers still run before this body because it does not chain to this(). Every
	/// field they set is overwritten below, with damage recomputed instead of copied.
	/// </summary>
	protected cGunStat(cGunStat that)
	{
        this.infiniteMagazine = that.infiniteMagazine;

        this.piercing = that.piercing;

        this.criMultiplier = that.criMultiplier;
        this.criOdds = that.criOdds;

        this.headMultiplier = that.headMultiplier;

        this.engineMultiplier = that.engineMultiplier;
        this.charMultiplier = that.charMultiplier;
        this.carMultiplier = that.carMultiplier;

        this.reloadFrame = that.reloadFrame;

        // This reads the source's fields, because this object's damageOneBullet and
        // bulletCountAtOnce are only assigned further down. For example, 0.9 with 3 gives 0.3, and
        // a damage value set directly on the source is not carried over. The int is promoted to
        // float, so a count of 0, as left by InitGunStat or ClearGunStat, gives infinity, or NaN
        // when damageOneBullet is also 0, instead of throwing.
        this.damage = (float)that.damageOneBullet / (int)that.bulletCountAtOnce;

        this.accuracy = that.accuracy;

        this.CriBulletOdds = that.CriBulletOdds;

        this.cameraFollowingRatio = that.cameraFollowingRatio;

        this.damageOneBullet = that.damageOneBullet;
        this.decrement = that.decrement;
        this.detriggerDecrementBonus = that.detriggerDecrementBonus;
        this.AvailableShotTime = that.AvailableShotTime;
        this.AvailableSkillTime = that.AvailableSkillTime;
        this.fireRate = that.fireRate;

        this.swapInTime = that.swapInTime;
        this.swapOutTime = that.swapOutTime;

        this.maxIncrement = that.maxIncrement;
        this.maxRecoilRadius = that.maxRecoilRadius;
        this.maxSpreadRadius = that.maxSpreadRadius;
        this.minIncrement = that.minIncrement;
        this.recoilAngle = that.recoilAngle;
        this.recoilSpeed = that.recoilSpeed;
        this.recoilWeight = that.recoilWeight;
        this.reloadRatio = that.reloadRatio;
        this.sitTime = that.sitTime;
        this.standTime = that.standTime;

        this.bulletCountAtOnce = that.bulletCountAtOnce;
        this.usageBulletCountAtOnce = that.usageBulletCountAtOnce;
        this.magazineSize = that.magazineSize;
        this.gunHandType = that.gunHandType;

        this.gunCategory = that.gunCategory;
        this.gunElemental = that.gunElemental;
        this.gunDamageType = that.gunDamageType;
        this.gunPowerbullet = that.gunPowerbullet;

        this.AnimationID = that.AnimationID;

        this.zoomRatio = that.zoomRatio;
        this.zoomTime = that.zoomTime;

        this.burstsCount = that.burstsCount;

        this.reloadType = that.reloadType;

        this.gunActionPrefab_assetBundleName = that.gunActionPrefab_assetBundleName;
        this.gunActionPrefab = that.gunActionPrefab;
        this.scopePrefab = that.scopePrefab;

        this.chargingDuration = that.chargingDuration;

        this.rotationX = that.rotationX;
        this.rotationZ = that.rotationZ;

        this.movementX = that.movementX;
        this.movementY = that.movementY;
        this.movementZ = that.movementZ;

        this.amplitudeX = that.amplitudeX;
        this.amplitudeZ = that.amplitudeZ;

        this.decrementRotation = that.decrementRotation;
        this.decrementPosition = that.decrementPosition;
        this.crosshair_AssetBundleName = that.crosshair_AssetBundleName;
        this.crosshairPrefab = that.crosshairPrefab;

        this.reduceCoolMagicNum = that.reduceCoolMagicNum;
    }

    /// <summary>
    /// This is computed on each read, so it follows later changes to reloadFrame or reloadRatio.
    /// </summary>
    public float ReloadTimeSecond
    {
        // For example, reloadFrame 45 with reloadRatio 1.0 gives 45 * 1.0 / 30 = 1.5, and a ratio
        // of 0.5 halves that to 0.75.
        get { return (int)this.reloadFrame * (float)this.reloadRatio / 30f; }
    }

    public virtual cGunStat Clone()
    {
        return new cGunStat(this);
    }

    /// <summary>
    /// Most combat and timing numbers go to 0, while reloadRatio goes to 1 and zoom, sway, asset
    /// names and reduceCoolMagicNum return to their initializer values. Enums get fixed values such
    /// as Pistol and Change_Magazine. AvailableShotTime, AvailableSkillTime and chargingDuration
    /// are not touched and keep their values.
    /// </summary>
    public void InitGunStat()
    {
        this.damage = 0.0f;
        this.infiniteMagazine = 0;

        this.piercing = 0.0f;

        this.criOdds = 0.0f;
        this.criMultiplier = 0.0f;

        this.headMultiplier = 0.0f;

        this.engineMultiplier = 0.0f;
        this.charMultiplier = 0.0f;
        this.carMultiplier = 0.0f;

        // Unlike the other numeric stats, this returns to 1, so ReloadTimeSecond becomes
        // reloadFrame / 30, which is 0 here because reloadFrame is reset too.
        this.reloadRatio = 1.0f;
        this.reloadFrame = 0;

        // This resets to 0, not to the initializer's 100, so a reset object differs from a new one
        // here.
        this.accuracy = 0.0f;

        this.CriBulletOdds = 0.0f;

        this.cameraFollowingRatio = 0.0f;

        this.damageOneBullet = 0.0f;
        this.decrement = 0.0f;
        this.detriggerDecrementBonus = 0.0f;
        this.fireRate = 0.0f;

        this.swapInTime = 0.0f;
        this.swapOutTime = 0.0f;

        this.maxIncrement = 0.0f;
        this.maxSpreadRadius = 0.0f;
        this.maxRecoilRadius = 0.0f;
        this.minIncrement = 0.0f;
        this.recoilAngle = 0.0f;
        this.recoilSpeed = 0.0f;
        this.recoilWeight = 0.0f;
        this.sitTime = 0.0f;
        this.standTime = 0.0f;

        this.bulletCountAtOnce = 0;
        this.usageBulletCountAtOnce = 0;
        this.magazineSize = 0;
        this.gunHandType = GunHandFireType.SingleFire;

        this.gunCategory = GunCategory.Pistol;
        this.gunElemental = GunElementalType.Normal;
        this.gunDamageType = GunDamageType.Normal;
        this.gunPowerbullet = GunPowerBulletType.Normal;

        this.AnimationID = 0;

        // Zoom and the sway block below return to initializer values instead of 0; ClearGunStat
        // zeroes them afterwards.
        this.zoomRatio = 1f;
        this.zoomTime = 0.15f;

        this.burstsCount = 0;

        this.reloadType = GunReloadType.Change_Magazine;

        this.gunActionPrefab_assetBundleName = "battle__gun";
        this.gunActionPrefab = "BulletGun";
        this.scopePrefab = "DefaultScope";
        this.crosshair_AssetBundleName = "battle__gun";
        this.crosshairPrefab = "CrossHairs_Pistol";

        this.rotationX = 0.2f;           // 회전 x
        this.rotationZ = 0f;           // 회전 z

        this.movementX = 0f;           // 이동 x
        this.movementY = 0f;           // 이동 y
        this.movementZ = -0.1f;           // 이동 z

        this.amplitudeX = 10f;         // 계수 x (큰수일수록 가속)
        this.amplitudeZ = 10f;         // 계수 z (큰수일수록 가속)

        this.decrementRotation = 20f;           // 원위치 ( 회전 )
        this.decrementPosition = 0.5f;           // 원위치 ( 이동 )

        // This reset value matches the field initializer, so a fresh object and a reset
        // object agree here.
        this.reduceCoolMagicNum = 60f;
    }

    /// <summary>
    /// InitGunStat runs first, then the values it restored to non-zero defaults are zeroed, so the
    /// order matters: calling InitGunStat after this would bring them back. reduceCoolMagicNum
    /// stays 60, and AvailableShotTime, AvailableSkillTime and chargingDuration keep their values.
    /// </summary>
    public void ClearGunStat()
    {
        InitGunStat();

        this.zoomRatio = 0f;
        this.zoomTime = 0f;

        this.rotationX = 0.0f;           // 회전 x
        this.movementZ = 0.0f;           // 이동 z

        this.amplitudeX = 0.0f;         // 계수 x (큰수일수록 가속)
        this.amplitudeZ = 0.0f;         // 계수 z (큰수일수록 가속)

        this.decrementRotation = 0.0f;           // 원위치 ( 회전 )
        this.decrementPosition = 0.0f;           // 원위치 ( 이동 )

        // With a ratio of 0, ReloadTimeSecond returns 0 for any reloadFrame.
        this.reloadRatio = 0.0f;
    }
}
