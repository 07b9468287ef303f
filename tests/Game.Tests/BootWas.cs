/*
 * Each test sends one packet with Send(false) and runs until the web API is idle. Errors come from
 * WasServer replies or from a BootCdn that serves nothing.
 */
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The web API rules every job rests on: a reply's error by its type, errno 0, and the attempts on a network failure.</summary>
	public class BootWas
	{
		[Theory]
		[InlineData(WASClient.ErrorType.None)]
		[InlineData(WASClient.ErrorType.Only_Popup)]
		[InlineData(WASClient.ErrorType.Only_Notification)]
		[InlineData(WASClient.ErrorType.Popup_Restart)]
		[InlineData(WASClient.ErrorType.Popup_Quit)]
		public void ServerErrorIsShownTheWayItsTypeSays(WASClient.ErrorType type)
		{
			BootWorld.Begin();
			using (WasServer server = new WasServer())
			{
				// Only_Popup, Popup_Restart and Popup_Quit must show the message in an info popup;
				// None shows nothing, and Only_Notification shows a simple popup. The success
				// callback never runs. Only Popup_Restart reaches the restart scene, and only
				// Popup_Quit asks to quit.
				server.Reply(WASPacket.WASAPI.INCREASE_LOBBY_COUNT, "{\"error\":{\"errno\":42,\"type\":" + (int)type + ",\"errmessage\":\"busy\"}}");
				bool succeeded = false;
				WAS_INCREASE_LOBBY_COUNT packet = new WAS_INCREASE_LOBBY_COUNT();
				packet.resWasDataSuccessFn += p => succeeded = true;
				packet.Send(false);
				Game.RunUntil(Game.WasIdle);

				Assert.False(succeeded);
				if (type == WASClient.ErrorType.Only_Popup || type == WASClient.ErrorType.Popup_Restart || type == WASClient.ErrorType.Popup_Quit)
					Assert.Equal("busy", BootWorld.PressInfoOK());
				else
				{
					Game.Frames(10);
					Assert.Null(BootWorld.Opened<InfoPopup>());
					Assert.Equal(type == WASClient.ErrorType.Only_Notification, BootWorld.Opened<SimpleInfoPopup>() != null);
				}
				Game.Frames(2);
				Assert.Equal(type == WASClient.ErrorType.Popup_Restart, BootWorld.ActiveScene == CEO.RestartSceneName);
				Assert.Equal(type == WASClient.ErrorType.Popup_Quit, Engine.QuitRequested);
			}
		}

		[Fact]
		public void AZeroErrnoDoesNotStopTheReply()
		{
			BootWorld.Begin();
			using (WasServer server = new WasServer())
			{
				// An error object with errno 0 is ignored: the success callback runs and
				// lobby_count 5 is stored.
				server.Reply(WASPacket.WASAPI.INCREASE_LOBBY_COUNT, "{\"error\":{\"errno\":0,\"type\":0},\"user\":{\"lobby_count\":5}}");
				bool succeeded = false;
				WAS_INCREASE_LOBBY_COUNT packet = new WAS_INCREASE_LOBBY_COUNT();
				packet.resWasDataSuccessFn += p => succeeded = true;
				packet.Send(false);
				Game.RunUntil(Game.WasIdle);

				Assert.True(succeeded);
				Assert.Equal(5u, Singleton<LocalUserData>.Instance.lobby_count);
			}
		}

		[Fact]
		public void NetworkFailureIsTriedThreeTimesThenShownAsAnUnstableServer()
		{
			BootWorld.Begin();
			using (BootCdn nothing = new BootCdn())
			{
				// With the server URL pointed at an empty BootCdn, every try fails at the network
				// level. Three hits on its empty path must come before the unstable-server notice.
				Singleton<BuildManager>.Instance.serverURL = nothing.Address;
				new WAS_LEVEL_UP_ACC().Send(false);

				Assert.Equal("Info_Msg_UnstableServer", BootWorld.PressInfoOK());
				Assert.Equal(3, nothing.Hits(""));
			}
		}
	}
}
