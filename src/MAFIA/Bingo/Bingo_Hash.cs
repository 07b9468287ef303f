/*
 * Named status codes for bingo boards, lines, rewards, expectations and cells, with no behaviour
 * of their own.
 */
namespace MAFIA.Bingo
{
  public enum WASBingoStatus
  {
    Ready = 1,
    Playing = 2,
    Finish = 3,
    TimeOver = 4
  }

  /// <summary>
  /// Ready is 0 here but 1 in WASBingoStatus, so an integer cast between them shifts each state.
  /// </summary>
  public enum CBingoStatus
  {
    Ready = 0,
    Playing = 1
  }

  public enum LineStatus
  {
    Playing = 1,
    Collected = 2
  }

  public enum BingoReward
  {
    Not_Collect = 0,
    Collected = 1
  }

  public enum BingoExpectation
  {
    None = 0,
    RandomCollectable = 1,
    FixedCollectable = 2
  }

  public enum BingoElementStatus
  {
    Not_Found = 0,
    Found = 1,
    Collected = 2
  }
}
