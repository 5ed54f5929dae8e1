// Stand-in for the JSON side of Prime31's P31RestKit library: the encoding and decoding that both
// P31RestKit.MiniJSON.Json and Prime31.Json hand on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace P31RestKit
{
	internal static class JsonText
	{
		static readonly JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>Dictionaries (Hashtable too) become objects, other collections arrays; anything else goes to JsonSerializer.</summary>
		internal static string Encode(object value)
		{
			using MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, options)) Write(w, value);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter w, object value)
		{
			switch (value)
			{
				case null: w.WriteNullValue(); break;
				case string s: w.WriteStringValue(s); break;
				case char c: w.WriteStringValue(c.ToString()); break;
				case bool b: w.WriteBooleanValue(b); break;
				case float f: w.WriteNumberValue(f); break;
				case double d: w.WriteNumberValue(d); break;
				case decimal m: w.WriteNumberValue(m); break;
				case ulong u: w.WriteNumberValue(u); break;
				case Enum or sbyte or byte or short or ushort or int or uint or long: w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
				case IDictionary dict:
					w.WriteStartObject();
					foreach (DictionaryEntry e in dict)
					{
						w.WritePropertyName(Convert.ToString(e.Key, CultureInfo.InvariantCulture));
						Write(w, e.Value);
					}
					w.WriteEndObject();
					break;
				case IEnumerable list:
					w.WriteStartArray();
					foreach (object item in list) Write(w, item);
					w.WriteEndArray();
					break;
				default: JsonSerializer.Serialize(w, value, value.GetType()); break;
			}
		}

		/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long, others double; bad text gives null.</summary>
		internal static object Decode(string json)
		{
			if (string.IsNullOrEmpty(json)) return null;
			try
			{
				using JsonDocument doc = JsonDocument.Parse(json);
				return Read(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Read(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
