/*
 * Builds a localized quest mission description from a key derived from the mission ID. A second
 * format argument is filled from lookups that depend on the mission type.
 */
using UnityEngine;
using DefsQuest;

namespace DefsQuest
{
	public class  QuestStaticFunc {

		// localStrID에서 string Format 스트링으로 localid를 만든 후 그 ID로 local 리턴 해줌
		public static string GetQuestMissionDesc(uint missionID, uint condition1, uint condition2){
		
			// With condition2 zero only condition1 is passed, e.g. mission 7 formats key
			// Label_Quest_Mission_7 with condition1. Otherwise the helper's text becomes the
			// second format argument.
			if(condition2 == 0) {
				return Localization.Format(string.Format("Label_Quest_Mission_{0}",missionID), condition1);
			}
			return Localization.Format(string.Format("Label_Quest_Mission_{0}",missionID) ,condition1,_GetMissionCondition2LocalString(missionID, condition2));
		}

		/// <summary>
		/// Gives a day-of-week label for PLAY_SPONSOR2 and a league name for the four PvP types. An
		/// unknown league yields literal error text, and any other mission type yields null.
		/// </summary>
		private static string _GetMissionCondition2LocalString(uint missionID, uint condition2){
			switch((MissionType)missionID){
			case MissionType.PLAY_SPONSOR2: 
				return Localization.Get(string.Format("Label_DayOfWeek_{0}", condition2));
			case MissionType.PLAY_PVP2:
			case MissionType.WIN_PVP:
			case MissionType.PLAY_PVP_MY_HIGHEST_LEAGUE:
			case MissionType.WIN_PVP_MY_HIGHEST_LEAGUE:
				MasterData.MasterLeagueInfo info = MasterTable.Instance.GetMasterLeagueInfo(condition2);
				if(info == null) return "Invalid Condition2 - League ID";
				else return info.LocalLeagueNameNoColor;
			default:
				return null;
			}
		}

	}

}
