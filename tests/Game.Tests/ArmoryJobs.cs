/*
 * Covers job slots and the job list's bingo board against ArmoryWorld's fake server and popup
 * recorder. The tests cover finishing a running job early with gems, the gem price shown, a job
 * whose time runs out, collecting a finished job, opening member selection for an empty slot, and
 * claiming bingo rewards. ServerClock runs before any job is built because job end times are
 * written relative to Util's server time.
 */
using System;
using System.Globalization;
using System.Linq;
using MAFIA.Job;
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class ArmoryJobs
	{
		/// <summary>
		/// Adds the given seconds to Util's server time and formats the result with the same
		/// invariant pattern ServerClock passes to SetServerTime. Job(610), for example, ends 610
		/// seconds after server now.
		/// </summary>
		static string ServerTimeIn(double seconds)
		{
			return Util.GetServerTime().AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Sets server time to the local clock and the gem rate per five minutes to 3.
		/// </summary>
		static void ServerClock()
		{
			Util.SetServerTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
			Singleton<GlobalValue>.Instance.job_end_gem_per_5min = 3;
		}

		/// <summary>
		/// Builds an active DoingJob and initialises it from the given job info.
		/// </summary>
		static DoingJob RunningJob(WASObject_JobInfo info)
		{
			DoingJob job = Prefab.Make<DoingJob>(null, true);
			job.InitData(info);
			return job;
		}

		/// <summary>
		/// A job in slot 4 with status 2, a 1200 gold reward and an end time secondsLeft from
		/// server now. A negative value gives a job that is already overdue.
		/// </summary>
		static WASObject_JobInfo Job(double secondsLeft)
		{
			return new WASObject_JobInfo { job_slot_master_id = 4, job_status = 2, job_reward_gold = 1200, job_end_datetime = ServerTimeIn(secondsLeft) };
		}

		[Fact]
		public void FinishingAJobNowAfterConfirmingTheGemsSendsItsSlotAndTheReplyEndsIt()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				ServerClock();
				DoingJob job = RunningJob(Job(610));
				// The reply marks slot 4 as status 3 and sets gems to 93. Waiting for 93 shows the
				// reply was applied before the slot is read back as ended.
				world.Server.Reply(WASPacket.WASAPI.END_JOB_NOW, "{\"job\":[{\"job_slot_master_id\":4,\"job_status\":3}],\"user\":{\"user_gem\":93}}");

				// FinishNow asks for confirmation first, and the request goes out only after the
				// info popup's first button.
				job.FinishNow();
				((InfoPopupData)world.Popups.DataOf("InfoPopup")).btn1CallBack();
				Game.RunUntil(() => Singleton<LocalUserData>.Instance.user_gem == 93);

				Assert.Equal(4, (int)world.Server.RequestsOf(WASPacket.WASAPI.END_JOB_NOW)[0]["job_slot_master_id"]);
				Assert.Equal((uint)WASJobStatus.JOB_STATUS_END, Singleton<LocalUserData>.Instance.GetJobInfo(4).job_status);
			}
		}

		/// <summary>
		/// At 3 gems per five minutes, 610 seconds left must show "7". A job 30 seconds overdue
		/// must still show "1".
		/// </summary>
		[Theory]
		[InlineData(610, "7")]
		[InlineData(-30, "1")]
		public void FinishingEarlyCostsGemsForEachStartedFiveMinutesAndAtLeastOne(double secondsLeft, string gems)
		{
			using (new ArmoryWorld())
			{
				ServerClock();

				DoingJob job = RunningJob(Job(secondsLeft));

				Assert.Equal(gems, job.finishNowCashCount.text);
			}
		}

		[Fact]
		public void AJobWhoseTimeIsUpReportsItselfEnded()
		{
			using (new ArmoryWorld())
			{
				ServerClock();
				DoingJob job = RunningJob(Job(-1));
				WASJobStatus reported = WASJobStatus.JOB_STATUS_NONE;
				// forceJobUpdate captures the status the job reports. After two frames, a job one
				// second overdue must report END and hide its timer.
				job.forceJobUpdate = (status, info) => reported = status;

				Game.Frames(2);

				Assert.Equal(WASJobStatus.JOB_STATUS_END, reported);
				Assert.False(job.timer.gameObject.activeSelf);
			}
		}

		[Fact]
		public void CollectingAJobWhoseReplyHasNoBingoCardsShowsItsRewards()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				ServerClock();
				DoneJob job = Prefab.Make<DoneJob>(null, true);
				job.InitData(new WASObject_JobInfo { job_slot_master_id = 4, job_status = 3, job_reward_gold = 1200 });
				// The reply carries only the gold reward and no bingo data. The notification must
				// list that single 1200 gold reward.
				world.Server.Reply(WASPacket.WASAPI.GET_END_JOB_REWARD, "{\"job_reward_gold\":1200}");

				job.Collect();
				Game.RunUntil(() => world.Popups.WasRequested("NotificationPopup"));

				NotificationRewardData shown = (NotificationRewardData)world.Popups.DataOf("NotificationPopup");
				Assert.Equal(1200u, shown.notificationData.Single().amount);
			}
		}

		[Fact]
		public void PickingMembersForASlotWithNoJobStillOpensThePopup()
		{
			using (new ArmoryWorld())
			{
				// No job and no bingo rows exist for slot 4. The popup gets three member buttons
				// and three upgrade buttons and must still call its open callback.
				Singleton<LocalUserData>.Instance.job = new WASObject_JobInfo[0];
				Singleton<LocalUserData>.Instance.bingo = new WASObject_BingoRow[0];
				JobMemberSelectPopup popup = Prefab.Popup<JobMemberSelectPopup>(p =>
				{
					p.buttonSelectedMember = new[] { Prefab.Make<UIButton>(), Prefab.Make<UIButton>(), Prefab.Make<UIButton>() };
					p.upgradeMemberButtons = new[] { Prefab.Make<MafiaNewBuyButton>(), Prefab.Make<MafiaNewBuyButton>(), Prefab.Make<MafiaNewBuyButton>() };
				});
				bool opened = false;

				popup.OnOpenEnter(new JobMemberSelectPopupData { job_slot_master_id = 4 }, () => opened = true);

				Assert.True(opened);
			}
		}

		/// <summary>
		/// Cards 1 to 4 of the row are always done, and card 5 is done only when complete is set.
		/// The rewarded flag marks the row's reward as taken.
		/// </summary>
		static WASObject_BingoRow Row(uint number, bool complete, bool rewarded)
		{
			uint done = complete ? 1u : 0u;
			return new WASObject_BingoRow { bingo_row_number = number, bingo_card_master_id1_done = 1, bingo_card_master_id2_done = 1, bingo_card_master_id3_done = 1, bingo_card_master_id4_done = 1, bingo_card_master_id5_done = done, bingo_get_reward = rewarded ? 1u : 0u };
		}

		/// <summary>
		/// Sets the board rows, starts bingo now with a 3600 second cool time and job exp of 10 out
		/// of 100, then opens the job list popup.
		/// </summary>
		static JobListPopup JobList(params WASObject_BingoRow[] rows)
		{
			LocalUserData user = Singleton<LocalUserData>.Instance;
			user.bingo = rows;
			user.bingo_start_datetime = ServerTimeIn(0);
			user.user_job_exp = 10;
			user.user_job_max_exp = 100;
			Singleton<GlobalValue>.Instance.bingo_cooltime = 3600;
			return Prefab.Popup<JobListPopup>();
		}

		[Fact]
		public void FinishedBingoLinesAreClaimedOneAfterAnotherAndThenTheBoardIsShown()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				ServerClock();
				JobListPopup popup = JobList(Row(1, true, false), Row(2, true, false), Row(3, false, false));
				System.Collections.Generic.List<uint> claimed = new System.Collections.Generic.List<uint>();
				// The handler records each row number requested and answers with the whole board
				// as it now stands, with claimed rows marked rewarded. The next claim therefore
				// sees the earlier row as done.
				world.Server.Reply(WASPacket.WASAPI.GET_BINGO_ROW_REWARD, request =>
				{
					claimed.Add((uint)(int)request["bingo_row_number"]);
					return "{\"bingo\":" + LitJson.JsonMapper.ToJson(new[] { Row(1, true, claimed.Contains(1)), Row(2, true, claimed.Contains(2)), Row(3, false, false) }) + "}";
				});

				popup.EndJobReward();
				Game.RunUntil(() => world.Popups.WasRequested<BingoRowRewardPopup>());
				// Closing each reward popup through its close callback leads to the next claim.
				// After the second popup closes, the bingo board popup must be requested and the
				// back button unlocked.
				world.Popups.Requested.FindLast(p => p.id == "BingoRowRewardPopup").callbackCloseEnd(null);
				Game.RunUntil(() => world.Popups.Requested.FindAll(p => p.id == "BingoRowRewardPopup").Count == 2);
				world.Popups.Requested.FindLast(p => p.id == "BingoRowRewardPopup").callbackCloseEnd(null);

				Assert.Equal(new uint[] { 1, 2 }, claimed);
				Assert.True(world.Popups.WasRequested<JobBingoPopup>());
				Assert.False(Singleton<CEO>.Instance.lockAndroidBackButton);
			}
		}

		/// <summary>
		/// When both rows are complete and rewarded, a whole-board claim goes out and the back
		/// button is locked while it runs. When the first row is rewarded and the second is
		/// incomplete, no request is sent and nothing is locked.
		/// </summary>
		[Theory]
		[InlineData(true, true, true, (int)WASPacket.WASAPI.GET_BINGO_ALL_COMPLETE_REWARD)]
		[InlineData(true, false, false, 0)]
		public void AJobRewardClaimsAFinishedLineOrTheWholeBoardOrNothing(bool firstRewarded, bool secondComplete, bool secondRewarded, int claim)
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				ServerClock();
				JobListPopup popup = JobList(Row(1, true, firstRewarded), Row(2, secondComplete, secondRewarded));

				popup.EndJobReward();

				Assert.Equal(claim != 0, Singleton<CEO>.Instance.lockAndroidBackButton);
				if (claim != 0)
				{
					Game.RunUntil(() => world.Server.Requests.Count > 0);
					Assert.Equal(claim, (int)world.Server.Requests[0]["api_id"]);
				}
			}
		}
	}
}
