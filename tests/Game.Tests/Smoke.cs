using Xunit;

namespace Game.Tests
{
	public class Smoke
	{
		[Fact]
		public void EquipGunReachesTheServerAndItsReplyIsRead()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			{
				server.Reply(WASPacket.WASAPI.EQUIP_GUN, "{\"user\":{\"gold\":77}}");
				bool ok = false;
				WAS_EQUIP_GUN packet = new WAS_EQUIP_GUN();
				packet.Init();
				packet.reqData.gun_master_id = 5;
				packet.resWasDataSuccessFn += p => ok = true;
				packet.Send(false);
				Game.RunUntil(() => ok);
				Assert.Equal(5, (int)server.RequestsOf(WASPacket.WASAPI.EQUIP_GUN)[0]["gun_master_id"]);
			}
		}
	}
}
