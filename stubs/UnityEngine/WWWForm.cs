// Stand-in for Unity's engine (UnityEngine): WWWForm, form fields for a WWW POST.
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> result = new Dictionary<string, string>();
				result["Content-Type"] = "application/x-www-form-urlencoded";
				return result;
			}
		}

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> field in m_fields)
				{
					if (sb.Length > 0)
						sb.Append('&');
					sb.Append(HttpUtility.UrlEncode(field.Key, Encoding.UTF8));
					sb.Append('=');
					sb.Append(HttpUtility.UrlEncode(field.Value ?? "", Encoding.UTF8));
				}
				return Encoding.ASCII.GetBytes(sb.ToString());
			}
		}
	}
}
