/*
 * Defines fixed message identifiers as integers cast to the RmiID type from Nettention.Proud, and
 * gathers them into one static array. The constants run without a gap from 4001 to 4029, and
 * RTTCheck stands apart at 4199. The array holds every constant declared here, once each and in
 * declaration order. A new identifier must be added both as a constant and to the array to be
 * included there.
 */
using Nettention.Proud;

using System.Collections.Generic;
using UnityEngine;

namespace C2BT
{
    /// <summary>
    /// 클라이언트와 서버 사이 RelayRMI 처리 때 사용하는 식별자들
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Because these are const, each number is copied into any code that uses it when that code
        /// is compiled, so changing a value means rebuilding that code as well.
        /// </summary>
        public const RmiID CMD_Order = (RmiID)4001;
        public const RmiID Join = (RmiID)4002;
        public const RmiID Ready = (RmiID)4003;
        public const RmiID HideStart = (RmiID)4004;
        public const RmiID HideEnd = (RmiID)4005;
        public const RmiID Stand = (RmiID)4006;
        public const RmiID ReloadEnd = (RmiID)4007;
        public const RmiID GunSwap = (RmiID)4008;
        public const RmiID Shoot = (RmiID)4009;
        public const RmiID Taunt = (RmiID)4010;
        public const RmiID Spawn = (RmiID)4011;
        public const RmiID StartStatusEffect = (RmiID)4012;
        public const RmiID OneShootOneKill = (RmiID)4013;

        /// <summary>
        /// Numbering continues directly from 4013 with no gap, so every value in the class stays
        /// distinct.
        /// </summary>
        public const RmiID SkillStart = (RmiID)4014;
        public const RmiID SkillFire = (RmiID)4015;
        public const RmiID EndSkill = (RmiID)4016;
        public const RmiID StatusEffectFire = (RmiID)4017;
        public const RmiID TimeUpFromClient = (RmiID)4018;
        public const RmiID Exit = (RmiID)4019;

        public const RmiID LoadingState = (RmiID)4020;
        
        public const RmiID IsAppBackGround = (RmiID)4021;
        public const RmiID HideReload = (RmiID)4022;

        public const RmiID NewWaveResponse = (RmiID)4023;

        /// <summary>
        /// The C2BT_Relay group takes 4024 through 4029, which leaves 4030 as the next free number
        /// in the consecutive block.
        /// </summary>
        public const RmiID C2BT_RelayBattleData = (RmiID)4024;
        public const RmiID C2BT_RelayEmoji = (RmiID)4025;
        public const RmiID C2BT_RelayReload = (RmiID)4026;

        public const RmiID C2BT_RelaySkillStart = (RmiID)4027;
        public const RmiID C2BT_RelaySkillRelayInfo = (RmiID)4028;

        public const RmiID C2BT_RelayZoomInfo = (RmiID)4029;


        /// <summary>
        /// At 4199 this sits well apart from the consecutive block, so numbers 4030 through 4198
        /// are not used by this class.
        /// </summary>
        public const RmiID RTTCheck = (RmiID)4199;
        
        // List of RMI tags you want to handle
        public static RmiID[] RmiIDList = new RmiID[]{
            CMD_Order,
            Common.Join,
            Common.Ready,
            Common.HideStart,
            Common.HideEnd,
            Common.Stand,
            Common.ReloadEnd,
            Common.GunSwap,
            Common.Shoot,
            Common.Taunt,
            Common.Spawn,
            Common.StartStatusEffect,
            Common.OneShootOneKill,
            Common.SkillStart,
            Common.SkillFire,
            Common.EndSkill,
            Common.StatusEffectFire,
            Common.TimeUpFromClient,
            Common.Exit,
            Common.LoadingState,
            Common.IsAppBackGround,
            Common.HideReload,

            Common.NewWaveResponse,
            Common.C2BT_RelayBattleData,
            Common.C2BT_RelayEmoji,
            Common.C2BT_RelayReload,

            Common.C2BT_RelaySkillStart,
            Common.C2BT_RelaySkillRelayInfo,

            Common.C2BT_RelayZoomInfo,

            Common.RTTCheck

        };
    }
}
