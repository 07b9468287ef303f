// Stand-in for Unity's engine (UnityEngine): WWW, a real HTTP request through HttpClient; a coroutine yielding it waits until it ends.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();

		readonly string m_url;
		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		readonly Task m_task;
		volatile bool m_done;
		byte[] m_bytes;
		string m_error;

		public WWW(string url)
		{
			m_url = url;
			m_task = Run(new HttpRequestMessage(HttpMethod.Get, url));
		}

		public WWW(string url, WWWForm form)
		{
			m_url = url;
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
			request.Content = new ByteArrayContent(form.data);
			foreach (KeyValuePair<string, string> header in form.headers)
			{
				if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
					request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			m_task = Run(request);
		}

		async Task Run(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_client.SendAsync(request, m_cancel.Token).ConfigureAwait(false))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_error = e is OperationCanceledException ? "Request aborted" : e.GetBaseException().Message;
				if (m_bytes == null)
					m_bytes = new byte[0];
			}
			finally
			{
				request.Dispose();
				m_done = true;
			}
		}

		public override bool keepWaiting
		{
			get { return !m_done; }
		}

		public string url
		{
			get { return m_url; }
		}

		public bool isDone
		{
			get { return m_done; }
		}

		public float progress
		{
			// Progress jumps straight from 0 to 1 when the request ends. Unity reports the
			// download progress in between.
			get { return m_done ? 1f : 0f; }
		}

		public string error
		{
			get { return m_done ? m_error : null; }
		}

		public byte[] bytes
		{
			get { return m_done ? m_bytes : new byte[0]; }
		}

		public string text
		{
			get
			{
				if (!m_done || m_bytes == null)
					return "";
				string s = Encoding.UTF8.GetString(m_bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		public void Dispose()
		{
			if (!m_done)
				m_cancel.Cancel();
		}

		public static string EscapeURL(string s)
		{
			return HttpUtility.UrlEncode(s, Encoding.UTF8);
		}
	}
}
