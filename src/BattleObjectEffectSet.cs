/*
 * Collects BattleObjectEffect components for one actor, parents them under this object and starts
 * their effects. SetActor must come before Add, because each effect copies the actor when it is
 * added.
 */
using System.Collections.Generic;
using UnityEngine;
using Singleton;

public class BattleObjectEffectSet : MonoBehaviour
{
  public BattleObject actor = null;
  public List<BattleObjectEffect> effects = new List<BattleObjectEffect>();

  public void SetActor(BattleObject actorObject)
  {
    actor = actorObject;
  }

  public void Add(string prefabName)
  {
    GameObject effectObject = Singleton<ItemManager>.Instance.CreateBattleObjectEffect(prefabName);

    BattleObjectEffect[] findeffects = effectObject.GetComponents<BattleObjectEffect>();

    for (int i = 0; i < findeffects.Length; i++)
      Add(findeffects[i]);
  }

  public void Add(BattleObjectEffect effect)
  {
    // An effect already in the list, compared by reference, is neither added nor shown again.
    if (!effects.Exists(
      delegate (BattleObjectEffect p)
      {
        return p == effect;
      }))
    {
      // The actor is assigned before showing because showing returns early without one. This
      // covers an effect whose OnEnable already ran before it had an actor.
      effect.actor = actor;
      effects.Add(effect);
      effect.transform.parent = transform;

      effect.ShowStartEffect();
    }
  }
}
