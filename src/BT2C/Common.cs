/*
 * Holds the fixed RMI message IDs that the battle server sends to the client, as constants of the
 * ProudNet RmiID type, so senders and receivers agree on each message number. The IDs run from
 * 4501 to 4538, plus one more at 4599. RmiIDList gathers a subset of them into one static array
 * for code that needs them all at once.
 */
namespace BT2C
{
    public class Common
    {
        //주의! Packet_Mafia와 겹치지 않도록 ID작성.
        public const Nettention.Proud.RmiID ReplyCMD_Order = (Nettention.Proud.RmiID)4501;
        public const Nettention.Proud.RmiID StartLoading = (Nettention.Proud.RmiID)4502;
        public const Nettention.Proud.RmiID BattleStart = (Nettention.Proud.RmiID)4503;
        public const Nettention.Proud.RmiID ChangeRoomHost = (Nettention.Proud.RmiID)4504;

        /// <summary>
        /// The numbers are consecutive, and blank lines group related messages, such as the hide,
        /// stand and reload relays here.
        /// </summary>
        public const Nettention.Proud.RmiID RelayHideStart = (Nettention.Proud.RmiID)4505;
        public const Nettention.Proud.RmiID RelayHideEnd = (Nettention.Proud.RmiID)4506;
        public const Nettention.Proud.RmiID RelayStand = (Nettention.Proud.RmiID)4507;
        public const Nettention.Proud.RmiID RelayReloadEnd = (Nettention.Proud.RmiID)4508;

        public const Nettention.Proud.RmiID RelayGunSwap = (Nettention.Proud.RmiID)4509;
        public const Nettention.Proud.RmiID RelayShoot = (Nettention.Proud.RmiID)4510;

        public const Nettention.Proud.RmiID RelayTaunt = (Nettention.Proud.RmiID)4511;
        public const Nettention.Proud.RmiID DisconnectFromServer = (Nettention.Proud.RmiID)4512;

        public const Nettention.Proud.RmiID BuffStart = (Nettention.Proud.RmiID)4513;
        public const Nettention.Proud.RmiID BuffEnd = (Nettention.Proud.RmiID)4514;
        public const Nettention.Proud.RmiID BattleEnd = (Nettention.Proud.RmiID)4515;
        public const Nettention.Proud.RmiID HPSync = (Nettention.Proud.RmiID)4516;

        public const Nettention.Proud.RmiID SpawnFromServer = (Nettention.Proud.RmiID)4517;
        public const Nettention.Proud.RmiID DespawnFromServer = (Nettention.Proud.RmiID)4518;
        public const Nettention.Proud.RmiID PVEEnd = (Nettention.Proud.RmiID)4519;
        public const Nettention.Proud.RmiID PVENewWave = (Nettention.Proud.RmiID)4520;
        public const Nettention.Proud.RmiID CancelBattle = (Nettention.Proud.RmiID)4521;

        public const Nettention.Proud.RmiID ReStartStatusEffect = (Nettention.Proud.RmiID)4522;
        public const Nettention.Proud.RmiID ReEndStatusEffect = (Nettention.Proud.RmiID)4523;

        public const Nettention.Proud.RmiID ReSkillStart = (Nettention.Proud.RmiID)4524;
        public const Nettention.Proud.RmiID ReEndSkill = (Nettention.Proud.RmiID)4525;

        public const Nettention.Proud.RmiID PlayerDead = (Nettention.Proud.RmiID)4526;
        public const Nettention.Proud.RmiID PlayerRunaway = (Nettention.Proud.RmiID)4527;

        public const Nettention.Proud.RmiID ServerErrorInfo = (Nettention.Proud.RmiID)4528;

        public const Nettention.Proud.RmiID AchievementCount = (Nettention.Proud.RmiID)4529;
        public const Nettention.Proud.RmiID ReLoadingState = (Nettention.Proud.RmiID)4530;
        public const Nettention.Proud.RmiID FinishLoadingAllUser = (Nettention.Proud.RmiID)4531;

        public const Nettention.Proud.RmiID HideReloadResponse = (Nettention.Proud.RmiID)4532;
        /*
         Command로 받은 Sending은 모든 유저에게 FrameMessage가 된다.
         FrameMessage는 모든유저가 수신하여 처리했을 시의 RtdID를 모두 동일하게 유지한다.
         */
        public const Nettention.Proud.RmiID BT2C_RelayBattleData = (Nettention.Proud.RmiID)4533;
        /// <summary>
        /// The IDs with the BT2C_ prefix keep counting on from 4533 without a gap.
        /// </summary>
        public const Nettention.Proud.RmiID BT2C_RelayEmoji = (Nettention.Proud.RmiID)4534;
        public const Nettention.Proud.RmiID BT2C_RelayReload = (Nettention.Proud.RmiID)4535;
        public const Nettention.Proud.RmiID BT2C_RelaySkillStart = (Nettention.Proud.RmiID)4536;
        public const Nettention.Proud.RmiID BT2C_RelaySkillRelayInfo = (Nettention.Proud.RmiID)4537;
        public const Nettention.Proud.RmiID BT2C_RelayZoomInfo = (Nettention.Proud.RmiID)4538;
        /// <summary>
        /// ReRTTCheck stands apart at 4599, which leaves 4539 to 4598 unused in this class.
        /// </summary>
        public const Nettention.Proud.RmiID ReRTTCheck = (Nettention.Proud.RmiID)4599;
        /// <summary>
        /// The array holds 32 entries, the IDs 4501 to 4532 in numeric order. The BT2C_ relay IDs
        /// and ReRTTCheck are not in it, so anything walking this list will not see them. The array
        /// is static but not readonly, so its contents can be changed at run time.
        /// </summary>
        public static Nettention.Proud.RmiID[] RmiIDList = { ReplyCMD_Order, StartLoading, BattleStart, ChangeRoomHost, RelayHideStart, RelayHideEnd, RelayStand, RelayReloadEnd, RelayGunSwap, RelayShoot,
        RelayTaunt, DisconnectFromServer, BuffStart, BuffEnd, BattleEnd,HPSync,SpawnFromServer,DespawnFromServer, PVEEnd, PVENewWave, CancelBattle, ReStartStatusEffect, ReEndStatusEffect, ReSkillStart, ReEndSkill,
        PlayerDead,PlayerRunaway,ServerErrorInfo, AchievementCount, ReLoadingState, FinishLoadingAllUser, HideReloadResponse};
    }
}
