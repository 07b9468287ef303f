/*
 * Carries the outcome of reading one reply: a success flag and, on failure, the server error.
 */
using MasterData;

public class WasDataResult
{
  public bool isSuccess;
  public WASObject_Error wasError;

  public WasDataResult(bool success)
  {
    isSuccess = success;
  }
  public WasDataResult(WASObject_Error error)
  {
    isSuccess = false;
    wasError = error;
  }

  /// <summary>
  /// This single shared instance is what every success path returns, so any change to its fields is
  /// seen by all of them.
  /// </summary>
  public static WasDataResult Success = new WasDataResult(true);
}
