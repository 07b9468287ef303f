/*
 * Tests for the quest popup: daily quests, the quest point bar and its reward steps, finishing a
 * quest for gems, completion toasts and event quests. Quest and Daily build daily quest records
 * from JSON. Master installs league 1, the quest list rows, one daily reward step at 50 percent
 * paying gems, and empty daily progress. OpenQuests builds the popup templates, opens the popup
 * through LobbyMenuPopup.OnQuest and waits for it. Tests fill MafiaQuestManager directly or
 * through canned server replies.
 */
using System;
using System.Linq;
using DefsQuest;
using MasterData;
using Xunit;

namespace Game.Tests
{
	public class LeagueQuestTests
	{
		/// <summary>
		/// count and condition are progress and target. Every quest is worth 10 points, and
		/// complete 1 marks a quest whose reward was already claimed.
		/// </summary>
		static string Quest(uint idx, uint master, uint count, uint condition, uint complete = 0)
		{
			return "{\"quest_idx\":" + idx + ",\"quest_master_id\":" + master + ",\"mission_id\":" + master + ",\"count1\":" + count + ",\"condition1\":" + condition + ",\"quest_point\":10,\"complete\":" + complete + "}";
		}

		static WASObject_QuestDaily[] Daily(params string[] quests)
		{
			return LitJson.JsonMapper.ToObject<WASObject_QuestDaily[]>("[" + string.Join(",", quests) + "]");
		}

		static MasterQuestList ListRow(uint id, string shortcut = "", uint completeType = 0)
		{
			// completeType is the currency for finishing a quest early, and CompleteAmount 20 is
			// its price: 50 gems minus 20 leaves the 30 the gem test expects.
			return new MasterQuestList { ID = id, UIType = 1, Name = "Quest_" + id, MissionID = id, ShortcutGameZone = shortcut, LockShortcutGameZone = "", CompleteType1 = completeType, CompleteAmount = 20 };
		}

		static void Master(params MasterQuestList[] rows)
		{
			MasterTable master = Game.EmptyMasterTable();
			master.master_league = new[] { new MasterLeagueInfo { ID = 1, Name = "League_1" } };
			master.master_quest_list = rows;
			// The only daily reward step, at 50 percent of the point bar.
			master.master_quest_progress = new[] { new MasterQuestProgress { Type = (uint)QuestType.QUEST_DAILY, LeagueID = 1, Step = 1, QuestPercent = 50, QuestRewardType1 = (uint)DefsReward.RewardType.GEM, QuestRewardAmount = 5 } };
			LeagueUi.Rewards.Add(DefsReward.RewardType.GEM, 0).Add(DefsReward.RewardType.GOLD, 0).Into(master);
			LocalUserData.Instance.league = new WASObjectLeague { league_master_id = 1 };
			// Empty progress, so no step starts as already received.
			MafiaQuestManager.Instance.dailyQuestProgress = new WASObject_QuestProgress[0];
		}

		static QuestPopup OpenQuests(Popups ui)
		{
			QuestPopup template = ui.Popup<QuestPopup>();
			Prefab.Cells<QuestTabButtonGridCell>(template.tabButtonGrid, c => c.questPopup = template);
			QuestInfo info = template.defaultQuestInfo;
			QuestListGridCell cell = Prefab.Cells<QuestListGridCell>(info.questListGrid, c => { c.questInfo = info; c.gameObject.AddComponent<UIWidget>(); });
			// Quest state 0 means in progress and 1 means cleared. The step has three states,
			// where the tests see 1 for reachable and 2 for received.
			Prefab.Choices(cell.questStateSelector, 2);
			Prefab.Choices(info.questCompleteSelector, 2);
			Prefab.Choices(info.questCompleteReward.prefabQuestCompleteRewardStep.rewardStateSelector, 3);
			Prefab.Make<LobbyMenuPopup>().OnQuest();
			Game.RunUntil(() => ui.Opened<QuestPopup>() != null);
			Game.Frames(3);
			return ui.Opened<QuestPopup>();
		}

		static QuestListGridCell[] Cells(QuestPopup popup)
		{
			return popup.defaultQuestInfo.questListGrid.cellList.Cast<QuestListGridCell>().ToArray();
		}

		static QuestCompleteRewardStep Step(QuestPopup popup)
		{
			return popup.defaultQuestInfo.questCompleteReward.GetComponentsInChildren<QuestCompleteRewardStep>().Single();
		}

		[Fact]
		public void ClaimingAClearedDailyQuestSendsItThenMovesTheQuestPointBar()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				Master(ListRow(1), ListRow(2));
				// Quest 102 is at 1/5 and quest 101 is cleared at 3/3 but unclaimed. The cleared
				// quest is listed first, so the cells read [1, 0] and cell 0 is quest 101.
				MafiaQuestManager.Instance.dailyQuest = Daily(Quest(102, 2, 1, 5), Quest(101, 1, 3, 3));
				// The reply marks 101 as claimed and leaves 102 unchanged.
				server.Reply(WASPacket.WASAPI.GET_QUEST_REWARD, "{\"quest_daily\":[" + Quest(102, 2, 1, 5) + "," + Quest(101, 1, 3, 3, 1) + "]}");
				QuestPopup popup = OpenQuests(ui);
				Assert.Equal(new[] { 1, 0 }, Cells(popup).Select(c => c.questStateSelector.SelectedIndex));
				Assert.Equal(0f, popup.defaultQuestInfo.questCompleteReward.progressQuestComplete.value);

				Cells(popup)[0].OnClickQuest();
				Game.RunUntil(() => ui.Info("Label_Quest_Reward_Done") != null);
				ui.Info("Label_Quest_Reward_Done").btn1CallBack();
				// One claimed quest out of two moves the bar to 0.5, which reaches the 50 percent
				// step.
				Game.RunUntil(() => popup.defaultQuestInfo.questCompleteReward.progressQuestComplete.value == 0.5f);

				LitJson.JsonData sent = server.RequestsOf(WASPacket.WASAPI.GET_QUEST_REWARD).Single();
				Assert.Equal((int)QuestType.QUEST_DAILY, (int)sent["type"]);
				Assert.Equal(101, (int)sent["quest_idx"]);
				Assert.True(MafiaQuestManager.Instance.GetDailyQuestInfo(1).IsComplete());
				// The claimed quest's cell is hidden, and the reached step becomes claimable
				// (state 1) with its red dot on.
				Assert.False(Cells(popup)[0].gameObject.activeSelf);
				Assert.Equal(1, Step(popup).rewardStateSelector.SelectedIndex);
				Assert.True(Step(popup).objectRedDot.activeSelf);
			}
		}

		[Fact]
		public void ClaimingAReachedPointStepSendsTheStepAndMarksItReceived()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				Master(ListRow(1), ListRow(2));
				// Quest 101 is already claimed, so the step is reachable as soon as the popup
				// opens.
				MafiaQuestManager.Instance.dailyQuest = Daily(Quest(101, 1, 3, 3, 1), Quest(102, 2, 1, 5));
				// The reply sets gems to 45 and lists daily step 1 as received.
				server.Reply(WASPacket.WASAPI.GET_QUEST_PROGRESS_REWARD, "{\"user\":{\"user_gem\":45},\"quest_progress_daily\":[{\"type\":0,\"group_id\":0,\"step\":1}]}");
				QuestPopup popup = OpenQuests(ui);
				Assert.Equal(1, Step(popup).rewardStateSelector.SelectedIndex);

				Step(popup).OnGetReward();
				Game.RunUntil(() => ui.Info("Label_Quest_Reward_Done") != null);

				LitJson.JsonData sent = server.RequestsOf(WASPacket.WASAPI.GET_QUEST_PROGRESS_REWARD).Single();
				Assert.Equal(0, (int)sent["type"]);
				Assert.Equal(0, (int)sent["group_id"]);
				Assert.Equal(1, (int)sent["step"]);
				Assert.Equal(2, Step(popup).rewardStateSelector.SelectedIndex);
				Assert.False(Step(popup).objectRedDot.activeSelf);
				Assert.Equal(45u, LocalUserData.Instance.user_gem);
			}
		}

		/// <summary>
		/// An in-progress quest with a shortcut zone shows the guide message, and one without a
		/// shortcut shows nothing. Neither sends a reward request.
		/// </summary>
		[Theory]
		[InlineData("Lobby", "Label_Quest_Mission_Guide_2")]
		[InlineData("", null)]
		public void AQuestInProgressOnlyOffersItsShortcut(string shortcut, string guide)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				Master(ListRow(2, shortcut));
				MafiaQuestManager.Instance.dailyQuest = Daily(Quest(102, 2, 1, 5));
				QuestPopup popup = OpenQuests(ui);

				Cells(popup)[0].OnClickQuest();
				Game.Settle(5);

				Assert.Equal(guide, ui.LastInfo == null ? null : ui.LastInfo.infoText);
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.GET_QUEST_REWARD));
			}
		}

		[Fact]
		public void FinishingAQuestForGemsAsksFirstThenSendsItAndShowsItCleared()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// The gem completeType enables finishing the quest for gems at CompleteAmount 20.
				Master(ListRow(2, "", (uint)DefsReward.RewardType.GEM));
				MafiaQuestManager.Instance.dailyQuest = Daily(Quest(102, 2, 1, 5));
				LocalUserData.Instance.user_gem = 50;
				server.Reply(WASPacket.WASAPI.GET_QUEST_REWARD_BY_MONEY, "{\"user\":{\"user_gem\":30},\"quest_daily\":[" + Quest(102, 2, 5, 5) + "]}");
				QuestPopup popup = OpenQuests(ui);

				Cells(popup)[0].forceCompleteButton.Instance.CallBack();
				Game.RunUntil(() => ui.LastInfo != null);
				Assert.Equal("Label_Quest_Complete_OK", ui.LastInfo.infoText);
				// The confirmation appears first, and nothing is sent until OK is pressed.
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.GET_QUEST_REWARD_BY_MONEY));
				ui.LastInfo.btn1CallBack();
				Game.Settle();

				LitJson.JsonData sent = server.RequestsOf(WASPacket.WASAPI.GET_QUEST_REWARD_BY_MONEY).Single();
				Assert.Equal(102, (int)sent["quest_idx"]);
				// The reply shows 102 at 5/5, so its cell turns to the cleared state.
				Assert.Equal(1, Cells(popup)[0].questStateSelector.SelectedIndex);
				Assert.Equal(30u, LocalUserData.Instance.user_gem);
			}
		}

		/// <summary>
		/// The first reply sets the earlier state and the second always shows quest 102 at 3/3. A
		/// toast appears only when 102 was known and below its target (2 of 3). It does not appear
		/// when 102 was already cleared, or when the earlier quest had another index (109).
		/// </summary>
		[Theory]
		[InlineData(2u, 102u, true)]
		[InlineData(3u, 102u, false)]
		[InlineData(2u, 109u, false)]
		public void AToastAnnouncesAQuestOnlyWhenAReplyFirstShowsItCleared(uint countBefore, uint idxBefore, bool toast)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				Master(ListRow(2));
				// A mailbox reply carrying quest_daily is enough to update the quests, so any
				// reply with that field can raise the toast.
				server.Reply(WASPacket.WASAPI.GET_MAILBOX, "{\"quest_daily\":[" + Quest(idxBefore, 2, countBefore, 3) + "]}");
				new WAS_GET_MAILBOX().Send(false);
				Game.Settle();
				server.Reply(WASPacket.WASAPI.GET_MAILBOX, "{\"quest_daily\":[" + Quest(102, 2, 3, 3) + "]}");

				new WAS_GET_MAILBOX().Send(false);
				// Sixty frames give the toast popup time to open.
				Game.Settle(60);

				QuestCompletePopupData shown = ui.DataOf("QuestCompletePopup") as QuestCompletePopupData;
				Assert.Equal(toast, shown != null);
				if (toast)
					Assert.Equal("Quest_2", shown.questName);
			}
		}

		[Theory]
		[InlineData(3u, true)]
		[InlineData(4u, false)]
		public void AnEventQuestCountsOnlyOnceItsDayOfTheEventHasCome(uint questDay, bool redDot)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				Master(ListRow(1));
				MasterTable.Instance.master_quest_event_schedule = new[] { new MasterQuestEventSchedule { GroupID = 9, Name = "Event_9" } };
				MafiaQuestManager.Instance.dailyQuest = Daily(Quest(101, 1, 0, 3));
				DateTime started = Util.GetServerTime().AddDays(-2);
				MafiaQuestManager.Instance.eventQuest = LitJson.JsonMapper.ToObject<WASObject_QuestEvent[]>("[{\"quest_idx\":1,\"group_id\":9,\"day\":1,\"count1\":0,\"condition1\":3,\"insert_datetime\":\"" + LeagueUi.ServerTime(started) + "\"},{\"quest_idx\":2,\"group_id\":9,\"day\":" + questDay + ",\"count1\":3,\"condition1\":3,\"insert_datetime\":\"" + LeagueUi.ServerTime(started) + "\"}]");
				// Runs on the event records just assigned, before the popup opens.
				MafiaQuestManager.Instance.ClassifyEventQuest();
				MafiaQuestManager.Instance.eventQuestProgress = new WASObject_QuestProgress[0];

				QuestPopup popup = OpenQuests(ui);

				// Tab cell 1 is the event tab.
				QuestTabButtonGridCell eventTab = (QuestTabButtonGridCell)popup.tabButtonGrid.cellList[1];
				Assert.Equal(3u, MafiaQuestManager.Instance.GetEventQuestDay(9));
				Assert.Equal(redDot, eventTab.objectRedDot.activeSelf);
			}
		}

		[Fact]
		public void AnEventWithMoreRewardStepsThanQuestsShowsItsNextStepOnTheTab()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				Master(ListRow(1));
				MasterTable.Instance.master_quest_event_schedule = new[] { new MasterQuestEventSchedule { GroupID = 9, Name = "Event_9" } };
				MasterTable.Instance.master_quest_event_progress = new[]
				{
					new MasterQuestEventProgress { GroupID = 9, Step = 1, QuestPercent = 50, QuestRewardType1 = (uint)DefsReward.RewardType.GEM, QuestRewardAmount = 5 },
					new MasterQuestEventProgress { GroupID = 9, Step = 2, QuestPercent = 100, QuestRewardType1 = (uint)DefsReward.RewardType.GEM, QuestRewardAmount = 5 },
				};
				MafiaQuestManager.Instance.dailyQuest = Daily(Quest(101, 1, 0, 3));
				MafiaQuestManager.Instance.eventQuest = LitJson.JsonMapper.ToObject<WASObject_QuestEvent[]>("[{\"quest_idx\":1,\"group_id\":9,\"day\":1,\"count1\":3,\"condition1\":3,\"quest_point\":10,\"complete\":1,\"insert_datetime\":\"" + LeagueUi.ServerTime(Util.GetServerTime()) + "\"}]");
				MafiaQuestManager.Instance.ClassifyEventQuest();
				MafiaQuestManager.Instance.eventQuestProgress = new[] { new WASObject_QuestProgress { type = (uint)QuestType.QUEST_EVENT, group_id = 9, step = 1 } };

				QuestPopup popup = OpenQuests(ui);

				QuestTabButtonGridCell eventTab = (QuestTabButtonGridCell)popup.tabButtonGrid.cellList[1];
				Assert.True(eventTab.objectRedDot.activeSelf);
			}
		}
	}
}
