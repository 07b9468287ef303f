/*
 * PlayMaker action that reads the MAFIA.Player on the owner object. It sends isTrue when that
 * player's team number equals the lowest or the highest entry in the battle manager's team list,
 * and sends isFalse otherwise. A missing Player component also sends isFalse. Each check sorts the
 * shared team list in place.
 */
using Singleton;
using UnityEngine;
using MafiaDebug;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("System")]
	[Tooltip("")]
	public class CheckPlayerTeamAction : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[Tooltip("The Bool variable to test.")]
		public FsmGameObject ownerPlayer;

		public enum CheckType
		{
			Lowest_teamNum,
			Highest_teamNum,
		}

		[Tooltip("")]
		public CheckType checkTeamNum;		
		
		
		[Tooltip("Event to send if the Bool variable is True.")]
		public FsmEvent isTrue;
		
		[Tooltip("Event to send if the Bool variable is False.")]
		public FsmEvent isFalse;
		
		
		MAFIA.Player _OwnerPlayer;
		public override void Reset()
		{
			isTrue = null;
			isFalse = null;
		}

		public override void OnEnter()
		{
			_OwnerPlayer = ownerPlayer.Value.GetComponent<MAFIA.Player>();
			
			if(_OwnerPlayer != null)
			{
				// Example: with teamNum [3, 1, 2] and Highest_teamNum, the list is sorted to [1,
				// 2, 3], so only a player on team 3 gets isTrue.
				Fsm.Event(_CheckTeam(_OwnerPlayer,checkTeamNum)?isTrue:isFalse);
			}
			else
			{
				Fsm.Event(isFalse);
			}
		}
		
		private bool _CheckTeam(MAFIA.Player player, CheckType checkTeamType)
		{
			// An empty team list returns false, so isFalse is sent.
			if(BattlePlayerManager.Instance.teamNum.Count <= 0) return false;
			
			bool _result = false;
			switch (checkTeamType)
			{
				case CheckType.Highest_teamNum:
					// Sort reorders BattlePlayerManager's own list, so later readers of teamNum
					// see it in ascending order.
					BattlePlayerManager.Instance.teamNum.Sort();
					int maxNum = BattlePlayerManager.Instance.teamNum[BattlePlayerManager.Instance.teamNum.Count-1];
					if(player.playerInfo.playerData.teamNum == maxNum)
					{
						_result = true;
					}
					break;
				
				case CheckType.Lowest_teamNum:
					BattlePlayerManager.Instance.teamNum.Sort();
					int lowNum =BattlePlayerManager.Instance.teamNum[0];
					if(player.playerInfo.playerData.teamNum == lowNum)
					{
						_result = true;
					}
					break;
				
				default:
					_result = false;
					break;
			}
		
			return _result;
		}
	}
}
