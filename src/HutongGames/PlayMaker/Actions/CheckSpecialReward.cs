/*
 * PlayMaker action that sends specialReward when the popup reports a special reward, and
 * normalReward otherwise.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Bingo UI")]
  public class CheckSpecialReward : FsmStateAction
  {
    public FsmGameObject bingoRowPopup;
    public FsmEvent     normalReward;
    public FsmEvent     specialReward;
  
    public override void OnEnter()
    {
      BingoRowRewardPopup popup = bingoRowPopup.Value.GetComponent<BingoRowRewardPopup>();
      // A popup object with no BingoRowRewardPopup component also falls through to normalReward.
      if( null != popup )
      {
        if(popup.CheckSpecialReward())
        { //check BingoRow reward have some special amount
          Fsm.Event(specialReward);
          return;
        }
      }
      Fsm.Event(normalReward);
    }
  }
}
