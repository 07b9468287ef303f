/*
 * Tests for the mailbox grid and claiming mail. OpenMailbox installs reward kinds and a mail
 * category, queues a GET_MAILBOX reply and activates a MailGrid. It then waits until the grid has
 * one cell per mail and the MailBox singleton holds its list. Each test presses receive on the
 * first cell and checks the request sent, the local state and which popup, if any, appears.
 */
using System;
using System.Linq;
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class LeagueMailTests
	{
		/// <summary>
		/// One mailbox entry whose receive limit is formatted with LeagueUi.ServerTime so expiry is
		/// judged against server time.
		/// </summary>
		static string Mail(uint idx, DateTime limit, uint type1 = 2, uint amount = 300)
		{
			return "{\"mailbox_idx\":" + idx + ",\"sender_idx\":1,\"mailbox_subject\":\"Gift " + idx + "\",\"mailbox_comment\":\"\",\"mailbox_receive_limit_datetime\":\"" + LeagueUi.ServerTime(limit) + "\",\"mailbox_type1\":" + type1 + ",\"mailbox_type2\":0,\"mailbox_amount\":" + amount + "}";
		}

		static MailGrid OpenMailbox(WasServer server, Popups ui, params string[] mails)
		{
			MasterTable master = Game.EmptyMasterTable();
			LeagueUi.Rewards.Add(DefsReward.RewardType.GOLD, 0).Add(DefsReward.RewardType.REWARD_BOX, 0, "PvpBox").Into(master);
			master.master_reward_mail_category = new[] { new MasterMailCategory { ID = 1 } };
			server.Reply(WASPacket.WASAPI.GET_MAILBOX, "{\"mailbox\":[" + string.Join(",", mails) + "]}");
			MailGrid grid = Prefab.Make<MailGrid>();
			// A plain object is assigned so tests can read whether the empty-list marker is shown.
			grid.objectEmpty = new UnityEngine.GameObject("empty");
			Prefab.Cells<MailGridCell>(grid);
			grid.gameObject.SetActive(true);
			// Both conditions are needed because the grid and the MailBox singleton can fill on
			// different frames.
			Game.RunUntil(() => grid.cellList.Count == mails.Length && SingletonWithoutMono<MailBox>.Instance.Mails != null);
			return grid;
		}

		[Fact]
		public void ClaimingAMailSendsItsIndexAndShowsTheRewardAndTheNewList()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				DateTime later = Util.GetServerTime().AddDays(3);
				MailGrid grid = OpenMailbox(server, ui, Mail(11, later), Mail(12, later));
				// The reply keeps only mail 12, sets gold to 800 and reports a reward of 300.
				server.Reply(WASPacket.WASAPI.RECEIVE_MAIL, "{\"user\":{\"user_gold\":800},\"mailbox\":[" + Mail(12, later) + "],\"mailbox_rewards\":[{\"type1\":2,\"type2\":0,\"amount\":300}]}");

				((MailGridCell)grid.cellList[0]).OnReceiveMail();
				Game.RunUntil(() => ui.DataOf("NotificationPopup") != null);

				// Cell 0 is mail 11, the first mail in the reply.
				Assert.Equal(11, (int)server.RequestsOf(WASPacket.WASAPI.RECEIVE_MAIL).Single()["mailbox_idx"]);
				Assert.Equal(new uint[] { 12 }, SingletonWithoutMono<MailBox>.Instance.Mails.Select(m => m.mailbox_idx));
				Assert.Equal(800u, LocalUserData.Instance.user_gold);
				Game.Frames(2);
				Assert.Equal("Gift 12", ((MailGridCell)grid.cellList.Single()).labelSubject.text);
				NotificationRewardData shown = (NotificationRewardData)ui.DataOf("NotificationPopup");
				Assert.Equal(NotificationRewardCategory.Category_Mail, shown.rewardCategory);
				Assert.Equal(300u, shown.notificationData.Single().amount);
				Assert.False(grid.objectEmpty.activeSelf);
			}
		}

		[Fact]
		public void AnExpiredMailIsNotClaimedAndItsOkReloadsTheMailbox()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// The limit was one minute ago, so the mail has expired before it is pressed.
				MailGrid grid = OpenMailbox(server, ui, Mail(21, Util.GetServerTime().AddMinutes(-1)));

				((MailGridCell)grid.cellList[0]).OnReceiveMail();
				Game.RunUntil(() => ui.LastInfo != null);

				Assert.Equal("Label_Mail_Expire", ui.LastInfo.infoText);
				// An expired mail produces only the info message and no claim request.
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.RECEIVE_MAIL));
				// An empty reply is queued first because pressing OK reloads the mailbox, and that
				// second GET_MAILBOX request is what the wait below counts.
				server.Reply(WASPacket.WASAPI.GET_MAILBOX, "{\"mailbox\":[]}");
				ui.LastInfo.btn1CallBack();
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.GET_MAILBOX).Count == 2 && grid.cellList.Count == 0);
				Game.Frames(2);
				Assert.True(grid.objectEmpty.activeSelf);
			}
		}

		/// <summary>
		/// The popup parameter names the popup expected for each reward kind and amount, and null
		/// means neither popup may appear. A zero amount gives no popup.
		/// </summary>
		[Theory]
		[InlineData(9u, 1u, "GachaPopup")]
		[InlineData(2u, 0u, null)]
		[InlineData(12u, 1u, null)]
		public void AMailRewardShowsByItsRewardKindAndOnlyWithAnAmount(uint type1, uint amount, string popup)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				DateTime later = Util.GetServerTime().AddDays(1);
				MailGrid grid = OpenMailbox(server, ui, Mail(31, later, type1, amount));
				server.Reply(WASPacket.WASAPI.RECEIVE_MAIL, "{\"mailbox\":[],\"mailbox_rewards\":[{\"type1\":" + type1 + ",\"type2\":0,\"amount\":" + amount + "}]}");

				((MailGridCell)grid.cellList[0]).OnReceiveMail();
				Game.RunUntil(() => SingletonWithoutMono<MailBox>.Instance.Mails.Length == 0);
				// Ten frames after the list empties, so a delayed popup has time to appear before
				// the checks.
				Game.Frames(10);

				Assert.Equal(popup == "NotificationPopup", ui.DataOf("NotificationPopup") != null);
				Assert.Equal(popup == "GachaPopup", ui.DataOf("GachaPopup") != null);
			}
		}
	}
}
