/*
 * Slices the single clip on the required Animation component into named clips by frame range when
 * the object awakes, then starts the looping driver back-shot clip. Each name maps to a fixed
 * begin and end frame in that source clip. Some ranges share a boundary frame, such as the start,
 * loop and end pieces of each driver shot, so they play back to back without a gap. Update is
 * empty, so all the work happens once in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationSetter : MonoBehaviour
{
  private Animation ani;

  private void Awake()
  {
    this.ani = this.GetComponent<Animation>();
    this.AddClip("LobbyIdle", 100, 145);
    this.AddClip("LobbyIdleLookAround", 200, 305);
    this.AddClip("LobbyIdleShoulder", 340, 432);
    this.AddClip("LobbyCloth", 490, 590);
    this.AddClip("RifleIdle", 650, 700);
    this.AddClip("RifleReload", 750, 810);
    this.AddClip("DamageBig", 830, 865);
    this.AddClip("DamageSmall", 880, 890);
    this.AddClip("RifleShot", 900, 904);
    this.AddClip("PistolIdle", 1000, 1050);
    this.AddClip("PistolReload", 1100, 1160);
    this.AddClip("PistolShot", 1200, 1205);
    this.AddClip("RevolverReload", 1300, 1360);
    this.AddClip("ShotGunIdle", 1500, 1550);
    this.AddClip("ShotGunReload", 1600, 1678);
    this.AddClip("ShotGunShot", 1700, 1715);
    this.AddClip("SawedOffReload", 1800, 1860);
    this.AddClip("StenIdle", 2000, 2050);
    this.AddClip("StenReload", 2150, 2225);
    this.AddClip("StenShot", 2230, 2234);
    this.AddClip("GrenadeShot", 2300, 2330);
    this.AddClip("ProtectaIdle", 2500, 2550);
    this.AddClip("ProtectaShot", 2600, 2618);
    this.AddClip("ProtectaReload", 2700, 2760);
    this.AddClip("Ak47sIdle", 3000, 3050);
    this.AddClip("Ak47sShot", 3100, 3104);
    this.AddClip("Ak47sReload", 3200, 3260);
    this.AddClip("RifleHideIdle", 3400, 3430);
    this.AddClip("PistolHideIdle", 3600, 3630);
    this.AddClip("ShotGunHideIdle", 3800, 3830);
    this.AddClip("StenHideIdle", 4000, 4030);
    this.AddClip("GrenadeHideIdle", 4200, 4230);
    this.AddClip("ProtectaHideIdle", 4400, 4430);
    this.AddClip("Ak47sHideIdle", 4600, 4630);
    this.AddClip("Lose", 4800, 4915);
    this.AddClip("FacialNormal", 5000, 5030);
    this.AddClip("FacialHard", 5050, 5080);
    this.AddClip("HairPose", 5100, 5101);
    this.AddClip("HairIdle", 5150, 5180);
    this.AddClip("DriverBackShotStart", 5200, 5240);
    this.AddClip("DriverBackShotLoop", 5240, 5300);
    this.AddClip("DriverBackShotEnd", 5300, 5340);
    this.AddClip("DriverFrontShotStart", 5370, 5410);
    this.AddClip("DriverFrontShotLoop", 5410, 5470);
    this.AddClip("DriverFrontShotEnd", 5470, 5510);
    this.AddClip("DriverIdle", 5600, 5660);
    this.AddClip("DriverDamageBig", 5800, 5835);
    this.AddClip("DriverDamageSmall", 5850, 5860);
    this.AddClip("DriverDamageFBig", 5900, 5935);
    this.AddClip("DriverDamageFSmall", 5950, 5960);
    this.ani.Play("DriverBackShotLoop");
  }

  /// <summary>
  /// Calls Animation.AddClip with begin and end as the first and last frames of the component's
  /// default clip, and true adds a loop frame at the end. A name that already exists is left alone,
  /// so a clip set up in advance or a second Awake adds no duplicates.
  /// </summary>
  private void AddClip(string name, int begin, int end)
  {
    if (this.ani[name] != null)
      return;
    this.ani.AddClip(this.ani.clip, name, begin, end, true);
  }

  private void Update()
  {
  }
}
