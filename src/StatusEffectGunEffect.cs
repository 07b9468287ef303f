/*
 * While enabled, this component adds a status-effect gun effect to the gun controller of the gun
 * tied to the sibling BattleObjectEffect's actor, and it erases the effect when disabled. The
 * controller is looked up on the first enable and cached. If the actor or its gun is missing at
 * that point, the lookup is tried again on the next enable.
 */
using UnityEngine;
using LitJson;
using MAFIA;

[RequireComponent( typeof(BattleObjectEffect) ) ]
public class StatusEffectGunEffect : MonoBehaviour
{
  public BulletGunEffect statusEffectGunEffect;

  BattleObject actor  = null;
  GunBase selectedGun = null;
  GunControlManager gunController = null;

  void Start()
  {
  }

  void OnEnable ()
  {
    if (gunController == null)
    {
      BattleObjectEffect effect = this.GetComponent<BattleObjectEffect>();
      actor = effect.actor;

      _GetActorGun();
    }

    if( gunController != null )
      gunController.AddSEEffect(statusEffectGunEffect);
  }

  void OnDisable ()
  {
    if( gunController != null )
      gunController.EraseSEEffect();
  }

  void _GetActorGun()
  {
    if (actor == null)
      return;

    // A gun actor is its own gun, and shooters and drivers use their selected gun. Any other Unit
    // uses its player's main shooter's selected gun.
    switch( actor.GetBattleObjectType() )
    {
    case BATTLE_OBJECT_TYPE.GUN:

      selectedGun = actor as GunBase;

      break;

    case BATTLE_OBJECT_TYPE.SHOOTER:
    case BATTLE_OBJECT_TYPE.DRIVER:

      ShooterBase shooter = actor as ShooterBase;

      if( shooter != null )
      {
        selectedGun = shooter.gunManager.selectedGun;
      }

      break;

    default:

      Unit unit = actor as Unit;

      if( unit != null )
      {
        MAFIA.Player player = unit.player;

        if( player != null )
        {
          ShooterBase shoter = player.GetMainShooter();

          if( shoter != null )
          {
            selectedGun = shoter.gunManager.selectedGun;
          }
        }
      }

      break;
    }

    if( selectedGun != null )
    {
      gunController = selectedGun.gunController;
    }
  }
}
