using System;
using MasterData;

//주의!! DB/WA 서버의 모든 C# 클래스는 변수 선언 번호 순서대로
//      MessagePack로 직렬화/역직렬화 한다. 
//      선언을 추가/수정할 때 주의할 것

namespace MasterData
{
  /// <summary>
  /// Per-group quest progress step from the server. Field order is the serialization order.
  /// </summary>
  public class WASObject_QuestProgress
  {
    public UInt32 quest_progress_idx;
    public UInt32 account_idx;
    public UInt32 type;
    public UInt32 group_id;
    public UInt32 step;
    public DateTime insert_datetime;
  }
}
