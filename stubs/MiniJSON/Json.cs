// Stand-in for MiniJSON: handed on to System.Text.Json, with MiniJSON's shapes (Dictionary<string, object>, List<object>, long, double, string, bool, null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return Read(doc.RootElement);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						d[p.Name] = Read(p.Value);
					}
					return d;
				case JsonValueKind.Array:
					List<object> l = new List<object>();
					foreach (JsonElement i in e.EnumerateArray())
					{
						l.Add(Read(i));
					}
					return l;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					// An integer beyond long's range, or written with an exponent, comes back as a
					// double here; MiniJSON gives 0 for it.
					return e.TryGetInt64(out long n) ? n : (object)e.GetDouble();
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
			MemoryStream s = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(s, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				Write(w, obj);
			}
			return Encoding.UTF8.GetString(s.ToArray());
		}

		static void Write(Utf8JsonWriter w, object v)
		{
			switch (v)
			{
				case null:
					w.WriteNullValue();
					break;
				case bool b:
					w.WriteBooleanValue(b);
					break;
				case string or char:
					w.WriteStringValue(v.ToString());
					break;
				case IDictionary d:
					w.WriteStartObject();
					foreach (DictionaryEntry p in d)
					{
						w.WritePropertyName(p.Key.ToString());
						Write(w, p.Value);
					}
					w.WriteEndObject();
					break;
				case IList l:
					w.WriteStartArray();
					foreach (object i in l)
					{
						Write(w, i);
					}
					w.WriteEndArray();
					break;
				case float f:
					w.WriteNumberValue(f);
					break;
				case double or decimal:
					w.WriteNumberValue(Convert.ToDouble(v));
					break;
				case ulong u:
					w.WriteNumberValue(u);
					break;
				case sbyte or byte or short or ushort or int or uint or long:
					w.WriteNumberValue(Convert.ToInt64(v));
					break;
				default:
					w.WriteStringValue(v.ToString());
					break;
			}
		}
	}
}
