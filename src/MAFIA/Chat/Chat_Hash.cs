/*
 * Chat server error and message-type codes, as separate lists for the WAS and C sides.
 */
namespace MAFIA.Chat
{
  public enum ChatServerError
  {
    Error_Already_Login = 100
  }

  public enum WASChatType
  {
    None = 0,
    Message = 1,
    Joined_Family = 2,
    Request_Join = 3,
    Refuse_Join = 4,
    Error_Join = 5,
    Request_Donation = 6,
    Kick = 7,
    Left = 8,
    Promote = 9,
    Demote = 10,
    Request_Battle = 11,
    Open_Battle = 12,
    Result_Battle = 13
  }

  /// <summary>
  /// Request_Donation is 2 here but 6 in WASChatType; an integer cast of 2 would give
  /// Joined_Family.
  /// </summary>
  public enum CChatType
  {
    None = 0,
    Message = 1,
    Request_Donation = 2,
    Request_FriendlyBattle = 3,
    Opened_FriendlyBattle = 4,
    Result_FriendlyBattle = 5,
    Request_Join_Guild = 6,
    System = 7
  }
  }
