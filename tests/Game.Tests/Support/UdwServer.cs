using System;
using System.Net;
using System.Text;

namespace Game.Tests
{
	/// <summary>
	/// The publisher's UDW service for a test, on this machine: the UDW_ADDRESS setting that BuildManager
	/// reads points at it, and it answers each request with the JSON the test set (an empty object until then).
	/// </summary>
	public sealed class UdwServer : LocalHttpServer
	{
		string reply = "{}";

		public UdwServer()
		{
			Environment.SetEnvironmentVariable(BuildManager.UDWAddressVariable, Address);
		}

		public void Reply(string json)
		{
			reply = json;
		}

		protected override void Answer(HttpListenerContext context)
		{
			byte[] answer = Encoding.UTF8.GetBytes(reply);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(answer, 0, answer.Length);
		}
	}
}
