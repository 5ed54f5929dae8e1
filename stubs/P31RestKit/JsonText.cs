// Stand-in for the JSON side of Prime31's P31RestKit library: the encoding that Prime31.Json and
// ResultLogger hand on to System.Text.Json.
using System;
using System.Collections;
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
	}
}
