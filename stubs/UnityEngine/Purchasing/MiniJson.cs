// Stand-in for Unity IAP (UnityEngine.Purchasing): MiniJson, real JSON reading (System.Text.Json) and writing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	public static class MiniJson
	{
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						dict[property.Name] = ToObject(property.Value);
					}
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(ToObject(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long l;
					if (element.TryGetInt64(out l))
					{
						return l;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		public static string Serialize(object obj)
		{
			StringBuilder builder = new StringBuilder();
			SerializeValue(obj, builder);
			return builder.ToString();
		}

		static void SerializeValue(object value, StringBuilder builder)
		{
			string str;
			IList list;
			IDictionary dict;
			if (value == null)
			{
				builder.Append("null");
			}
			else if ((str = value as string) != null)
			{
				SerializeString(str, builder);
			}
			else if (value is bool)
			{
				builder.Append((bool)value ? "true" : "false");
			}
			else if ((list = value as IList) != null)
			{
				builder.Append('[');
				bool first = true;
				foreach (object item in list)
				{
					if (!first)
					{
						builder.Append(',');
					}
					SerializeValue(item, builder);
					first = false;
				}
				builder.Append(']');
			}
			else if ((dict = value as IDictionary) != null)
			{
				builder.Append('{');
				bool first = true;
				foreach (object key in dict.Keys)
				{
					if (!first)
					{
						builder.Append(',');
					}
					SerializeString(key.ToString(), builder);
					builder.Append(':');
					SerializeValue(dict[key], builder);
					first = false;
				}
				builder.Append('}');
			}
			else if (value is char)
			{
				SerializeString(new string((char)value, 1), builder);
			}
			else if (value is float || value is double || value is decimal)
			{
				builder.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is int || value is uint || value is long || value is sbyte || value is byte || value is short || value is ushort || value is ulong)
			{
				builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			else
			{
				SerializeString(value.ToString(), builder);
			}
		}

		static void SerializeString(string str, StringBuilder builder)
		{
			builder.Append('"');
			foreach (char c in str)
			{
				switch (c)
				{
					case '"':
						builder.Append("\\\"");
						break;
					case '\\':
						builder.Append("\\\\");
						break;
					case '\b':
						builder.Append("\\b");
						break;
					case '\f':
						builder.Append("\\f");
						break;
					case '\n':
						builder.Append("\\n");
						break;
					case '\r':
						builder.Append("\\r");
						break;
					case '\t':
						builder.Append("\\t");
						break;
					default:
						if (c >= 32 && c <= 126)
						{
							builder.Append(c);
						}
						else
						{
							builder.Append("\\u");
							builder.Append(((int)c).ToString("x4"));
						}
						break;
				}
			}
			builder.Append('"');
		}
	}
}
