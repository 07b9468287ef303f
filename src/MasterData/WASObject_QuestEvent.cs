/*
 * Holds one event-quest record and answers the quest UI's questions about it: whether it is open,
 * clearable or complete, its points, name and description. Openness compares the day
 * MafiaQuestManager reports for the quest's group with this quest's day. The name comes from the
 * event master table and the description from DefsQuest.
 */
using System;
using MasterData;
using MafiaDebug;
using Singleton;

//주의!! DB/WA 서버의 모든 C# 클래스는 변수 선언 번호 순서대로
//      MessagePack로 직렬화/역직렬화 한다. 
//      선언을 추가/수정할 때 주의할 것

namespace MasterData
{
  public class WASObject_QuestEvent : IQuest, ICloneable
  {
    public uint quest_idx;
    public uint account_idx;
    public uint quest_master_id;
    public uint type;
    public uint group_id;
    public uint day;
    public uint ui_type;
    public uint slot;
    public uint mission_id;
    public uint condition1;
    public uint condition2;
    public uint quest_point;
    public uint quest_reward_type1;
    public uint quest_reward_type2;
    public uint quest_reward_amount;
    public uint count1;
    public uint count2;
    public uint complete;
    public System.DateTime insert_datetime;

    public WASObject_QuestEvent()
    {
    }

    /// <summary>
    /// Every field is a value type (uint or DateTime), so MemberwiseClone gives a copy that shares
    /// nothing with the original.
    /// </summary>
    public object Clone()
    {
      return this.MemberwiseClone();
    }

    public bool IsOpened()
    {
      return Singleton<MafiaQuestManager>.Instance.GetEventQuestDay(this.group_id) >= this.day;
    }
    public bool IsClear()
    {
      // Clearable means count1 has reached condition1 while complete is still 0. For example,
      // condition1 3, count1 3 and complete 0 give true, but once complete is 1 it gives false.
      return this.condition1 <= this.count1 && this.complete == 0;
    }

    public bool IsComplete()
    {
      return this.complete == 1;
    }

    public uint GetQuestPoint()
    {
      return this.quest_point;
    }
    public string GetQuestName()
    {
      MasterQuestEventList quest_event_info = MasterTable.Instance.GetMasterQuestEventListInfo(group_id, quest_master_id);
      // On a missing master row it reports the group and id to designers and returns null, so
      // callers must cope with a null name.
      if (quest_event_info == null)
      {
        Util.ShowErrorForDesigner(string.Format("퀘스트 정보를 못찾아요 QuestEventList Group : {0}, ID : {1}", group_id, quest_master_id));
        return null;
      }

      return quest_event_info.QuestName;
    }
    public string GetQeustDesc()
    {
      return DefsQuest.QuestStaticFunc.GetQuestMissionDesc(mission_id, condition1, condition2);
    }
  }
}
