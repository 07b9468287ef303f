/*
 * Base component whose virtual bingo-board update does nothing unless overridden.
 */
using UnityEngine;

public class BaseBingoStatus : MonoBehaviour
{
    // 빙고 상태 갱신
    public virtual void UpdateBingoBoard(MasterData.WASObject_BingoRow[] rows)
    {
    }
}
