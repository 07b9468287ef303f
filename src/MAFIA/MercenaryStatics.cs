using UnityEngine;

namespace MAFIA
{
	/// <summary>
	/// Constant holder; changing the count changes every UI that reads it.
	/// </summary>
	public class MercenaryStatics {
	    // UI 상 나오는 용병 슬롯 개수
	    public const int MercenarySlotCount = 3;
	}
}
