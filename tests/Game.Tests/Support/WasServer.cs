using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Singleton;

namespace Game.Tests
{
	/// <summary>
	/// An HTTP server on this machine at a free port, answering each request with Answer. One a test
	/// leaves open is closed by Game.Reset.
	/// </summary>
	public abstract class LocalHttpServer : IDisposable
	{
		static readonly List<LocalHttpServer> s_open = new List<LocalHttpServer>();
		readonly HttpListener listener = new HttpListener();

		public string Address { get; private set; }

		protected LocalHttpServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Address = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Address);
			listener.Start();
			listener.BeginGetContext(OnRequest, null);
			lock (s_open)
				s_open.Add(this);
		}

		void OnRequest(IAsyncResult result)
		{
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
				listener.BeginGetContext(OnRequest, null);
			}
			catch (Exception)
			{
				return;
			}
			Answer(context);
			context.Response.Close();
		}

		protected abstract void Answer(HttpListenerContext context);

		public void Dispose()
		{
			listener.Close();
			lock (s_open)
				s_open.Remove(this);
		}

		internal static void CloseAll()
		{
			LocalHttpServer[] open;
			lock (s_open)
				open = s_open.ToArray();
			foreach (LocalHttpServer server in open)
				server.Dispose();
		}
	}

	/// <summary>
	/// The game's web API (WAS) for a test, on this machine: BuildManager points at it, it reads the
	/// AES-encrypted "params" form field of each request, keeps the request's JSON, and answers with
	/// the reply the test set for that API (an empty object where none is set).
	/// </summary>
	public sealed class WasServer : LocalHttpServer
	{
		readonly Dictionary<WASPacket.WASAPI, Func<LitJson.JsonData, string>> replies = new Dictionary<WASPacket.WASAPI, Func<LitJson.JsonData, string>>();
		readonly List<LitJson.JsonData> requests = new List<LitJson.JsonData>();

		public WasServer()
		{
			Singleton<BuildManager>.Instance.serverURL = Address;
		}

		public void Reply(WASPacket.WASAPI api, string json)
		{
			lock (replies)
				replies[api] = request => json;
		}

		public void Reply(WASPacket.WASAPI api, Func<LitJson.JsonData, string> reply)
		{
			lock (replies)
				replies[api] = reply;
		}

		/// <summary>The requests received so far, oldest first, as the JSON the game sent.</summary>
		public List<LitJson.JsonData> Requests
		{
			get { lock (requests) return new List<LitJson.JsonData>(requests); }
		}

		public List<LitJson.JsonData> RequestsOf(WASPacket.WASAPI api)
		{
			return Requests.FindAll(r => (int)r["api_id"] == (int)api);
		}

		protected override void Answer(HttpListenerContext context)
		{
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			LitJson.JsonData request = LitJson.JsonMapper.ToObject(Decrypt(HttpUtility.ParseQueryString(body)["params"]));
			lock (requests)
				requests.Add(request);
			Func<LitJson.JsonData, string> reply;
			lock (replies)
				replies.TryGetValue((WASPacket.WASAPI)(int)request["api_id"], out reply);
			byte[] answer = Encoding.UTF8.GetBytes(reply != null ? reply(request) : "{}");
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(answer, 0, answer.Length);
		}

		static string Decrypt(string cipherText)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(DefsZendavio.K);
				byte[] iv = new byte[16];
				byte[] ivBytes = Encoding.UTF8.GetBytes(DefsZendavio.I);
				Array.Copy(ivBytes, iv, Math.Min(iv.Length, ivBytes.Length));
				aes.IV = iv;
				byte[] data = Convert.FromBase64String(cipherText);
				return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}
	}
}
