using UnityEngine;

#region Family

using MAFIA.Family;
using MafiaPacket;
using WASPacket;
using MAFIA.Chat;
using MAFIA.Bingo;

#endregion

#region Member

using MAFIA.Member;

#endregion

#region [Job]

using MAFIA.Job;
#endregion
