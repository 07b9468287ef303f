/*
 * Tests the family chat against a local ChatServer for the chat connection and a WasServer for the
 * chat list and message calls. Each test resets the game and makes the player a member of family
 * 500 with FamilyUi.Player. It then builds a ChatListController in a scroll view or drives
 * ChatManager through messages the chat server sends. Chat writes one family_chat JSON row.
 * ChatServer records the client's calls as strings, and RunUntilCall waits for one call with its
 * arguments.
 */
using MAFIA.Chat;
using Nettention.Proud;
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FamilyChat
	{
		/// <summary>
		/// Builds one chat row of family 500. type defaults to 1, the type the sent plain message
		/// carries below, and visible defaults to 1.
		/// </summary>
		static string Chat(ulong idx, ulong account, string nickname, string message, string time, int type = 1, int visible = 1)
		{
			return "{\"family_chat_idx\":" + idx + ",\"family_idx\":500,\"account_idx\":" + account + ",\"user_nickname\":\"" + nickname + "\",\"family_chat_type\":" + type
				+ ",\"family_chat_msg\":\"" + message + "\",\"family_chat_visible\":" + visible + ",\"family_chat_datetime\":\"" + time + "\"}";
		}

		// The family chat's message list in its scroll view, not yet loaded.
		static ChatListController ChatList()
		{
			GameObject view = new GameObject("ChatView");
			view.AddComponent<UIPanel>();
			view.AddComponent<UIScrollView>();
			CommonChatUI bubble = Prefab.Make<CommonChatUI>();
			// The bubble's message selector gets two CommonChatElement choices, so a plain element
			// is rendered whichever choice it picks.
			Prefab.Choices(bubble.messageSelector, typeof(CommonChatElement), typeof(CommonChatElement));
			return Prefab.Make<ChatListController>(view.transform, true, c =>
			{
				c.chatBinderPrefab = Prefab.Make<ChatBinder>().gameObject;
				c.commonChatPrefab = bubble.gameObject;
			});
		}

		[Fact]
		public void ReturningToTheGameWhileTheChatWaitsForItsServerShowsEachMessageOnce()
		{
			Game.Reset();
			FamilyUi.Player(500);
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				server.Reply(WASPacket.WASAPI.RECV_FAMILY_CHAT_LIST, "{\"family_chat_list\":[" + Chat(40, 2002, "Sonny", "Hello", "2024-05-01 10:00:00") + "," + Chat(41, 3003, "Fredo", "Ciao", "2024-05-01 10:05:00") + "]}");
				ChatListController list = ChatList();
				list.Init();
				// Bringing the app to the foreground while the list waits makes the chat fetch its
				// list, here two messages.
				RadioStation.ForgroundApplication();
				Game.RunUntil(() => ChatManager.Instance.MessageCount == 2);

				// Connecting to the game afterwards must not add the same messages again. Once the
				// indicator goes down, each message has one binder.
				chat.ConnectGame();
				Game.RunUntil(() => !screen.Indicator.activeSelf);
				Game.Frames(3);

				Assert.Equal(2, list.GetComponentsInChildren<ChatBinder>(true).Length);
			}
		}

		[Fact]
		public void LeavingTheChatWhileItWaitsForItsServerTakesDownTheLoadingIndicator()
		{
			Game.Reset();
			FamilyUi.Player(500);
			using (Popups screen = new Popups())
			{
				ChatListController list = ChatList();
				list.Init();
				// Three frames let Init raise the loading indicator. Deactivating the list must
				// take it down at once, without another frame.
				Game.Frames(3);
				Assert.True(screen.Indicator.activeSelf);

				list.gameObject.SetActive(false);

				Assert.False(screen.Indicator.activeSelf);
			}
		}

		[Fact]
		public void EnteringTheFamilyChannelLoadsTheChatAndASentMessageIsAnnounced()
		{
			Game.Reset();
			FamilyUi.Player(500);
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(Prefab.Make<ChatInputPopup>()))
			{
				server.Reply(WASPacket.WASAPI.RECV_FAMILY_CHAT_LIST, "{\"family_chat_list\":[" + Chat(40, 2002, "Sonny", "Hello", "2024-05-01 10:00:00") + "]}");
				server.Reply(WASPacket.WASAPI.SEND_FAMILY_CHAT, "{\"family_chat\":" + Chat(41, 1001, "Vito", "Ciao", "2024-05-01 10:05:00") + "}");

				chat.Join();
				// Entering the guild channel for user 1001 and family 500 starts the list fetch,
				// and its single message becomes the last message.
				chat.Send.S2CReEnterGuild_Channel(chat.Client, RmiContext.ReliableSend, 1001, 500, "Corleone");
				Game.RunUntil(() => ChatManager.Instance.MessageCount == 1);
				Assert.Equal("Hello", ((CommonChat)ChatManager.Instance.LastMessage.Value.Data).chatMessage);

				Prefab.Make<ChatTab>().OpenChatInputPopup();
				Game.RunUntil(() => screen.Opened<ChatInputPopup>() != null);
				ChatInputPopup input = screen.Opened<ChatInputPopup>();
				input.input.value = "Ciao";
				// Submitting sends SEND_FAMILY_CHAT. The client then reports WasUpdateDone to the
				// chat server with family 500 and chat index 41 from the reply.
				input.SummitInput();
				chat.RunUntilCall("WasUpdateDone 500 41");

				LitJson.JsonData sent = server.RequestsOf(WASPacket.WASAPI.SEND_FAMILY_CHAT)[0];
				Assert.Equal(1, (int)sent["chat_type"]);
				Assert.Equal("Ciao", (string)sent["chat_msg"]);
			}
		}
	
		[Fact]
		public void ALoginElsewhereStopsTheHandshakeAndSaysSo()
		{
			Game.Reset();
			FamilyUi.Player(500);
			ChatServer chat = new ChatServer();
			using (Popups screen = new Popups())
			{
				Game.Frames(1);
				ChatManager.Instance.Init();
				// Init starts the handshake, which reaches Dupli_Login for user 1001. The
				// S2CReFail reply then stops it before any EnterCh and shows the already-logged-in
				// message.
				chat.RunUntilCall("Dupli_Login 1001");

				chat.Send.S2CReFail(chat.Client, RmiContext.ReliableSend, 100);
				Game.Frames(3);
				chat.Server.FrameMove();

				Assert.False(chat.Calls.Exists(c => c.StartsWith("EnterCh ")));
				Assert.True(screen.LastInfo != null && screen.LastInfo.infoText == "Info_Msg_AlreadyLogin");
			}
		}

		[Theory]
		[InlineData(2002, "2024-05-01 10:00:45", "Hello\nAgain", 1)]
		[InlineData(2002, "2024-05-01 10:01:15", "Again", 2)]
		[InlineData(3003, "2024-05-01 10:00:10", "Again", 2)]
		public void AMessageAnnouncedByTheServerIsFetchedAndJoinsTheSendersLastWithinAMinute(int sender, string time, string lastText, int count)
		{
			Game.Reset();
			FamilyUi.Player(500);
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			{
				server.Reply(WASPacket.WASAPI.RECV_FAMILY_CHAT_LIST, "{\"family_chat_list\":[" + Chat(40, 2002, "Sonny", "Hello", "2024-05-01 10:00:00") + "]}");
				server.Reply(WASPacket.WASAPI.RECV_FAMILY_CHAT, "{\"family_chat\":" + Chat(42, (ulong)sender, "Fredo", "Again", time) + "}");
				chat.Join();
				chat.Send.S2CReEnterGuild_Channel(chat.Client, RmiContext.ReliableSend, 1001, 500, "Corleone");
				Game.RunUntil(() => ChatManager.Instance.MessageCount == 1);

				bool updated = false;
				ChatManager.Instance.updatedMessageCallback += () => updated = true;
				// WasUpdateDone for chat 42 makes the client fetch that one message with
				// RECV_FAMILY_CHAT.
				chat.Send.S2CWasUpdateDone(chat.Client, RmiContext.ReliableSend, 500, 42);
				Game.RunUntil(() => updated);

				Assert.Equal(42, (int)server.RequestsOf(WASPacket.WASAPI.RECV_FAMILY_CHAT)[0]["family_chat_idx"]);
				Assert.Equal(count, ChatManager.Instance.MessageCount);
				// Any literal backslash-n in the expected text is turned into a real newline
				// before comparing.
				Assert.Equal(lastText.Replace("\\n", "\n"), ((CommonChat)ChatManager.Instance.LastMessage.Value.Data).chatMessage);
			}
		}
	
		[Theory]
		[InlineData(0, "Maintenance at 3", "Maintenance at 3")]
		[InlineData(5, "Sonny/^Story_3", "Sonny cleared Story_3")]
		[InlineData(6, "", "Event_Started")]
		public void ASystemMessageFromTheChatServerIsQueuedAsAnAlarm(int index, string text, string shown)
		{
			Game.Reset();
			FamilyUi.Player(500);
			MasterTable.Instance = new MasterTable
			{
				master_system_alarm = new[]
				{
					new MasterData.MasterSystemAlarm { Type1 = 10000, Type2 = 0, Local_txt01 = "System_Notice" },
					new MasterData.MasterSystemAlarm { Type1 = 10000, Type2 = 5, Local_txt01 = "{0} cleared {1}" },
					new MasterData.MasterSystemAlarm { Type1 = 10000, Type2 = 6, Local_txt01 = "Event_Started" },
				},
			};
			ChatServer chat = new ChatServer();
			chat.Join();

			chat.Send.S2CSystemMsg(chat.Client, RmiContext.ReliableSend, index, text);
			Game.Frames(3);

			Assert.Equal(new[] { shown }, Singleton<SystemAlarmManager>.Instance._alarmList.ConvertAll(a => a.content).ToArray());
		}
	}
}
