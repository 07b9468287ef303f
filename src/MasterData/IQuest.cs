/*
 * Quest contract: clear and complete checks, a point value and a name.
 */
using UnityEngine;
namespace MasterData
{
    public interface IQuest
    {
        bool IsClear();
        bool IsComplete();
        uint GetQuestPoint();
		string GetQuestName();
    }
}
