// Stand-in for the public-domain MiniJSON helper (namespace MiniJSON, class Json): hands the work on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// Objects become Dictionary<string, object> (a repeated key keeps its last value), arrays List<object>,
		// integers long, other numbers double. Text that is not JSON gives null.
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json)) return ToObject(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		// Dictionaries become objects (keys by ToString), lists arrays; numbers, strings, bools and null as themselves,
		// chars and any other object as a string of their ToString(). NaN and the infinities are written bare, as MiniJSON did.
		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					Write(writer, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = ToObject(p.Value);
					return table;
				case JsonValueKind.Array:
					List<object> array = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) array.Add(ToObject(item));
					return array;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		private static void Write(Utf8JsonWriter w, object value)
		{
			switch (value)
			{
				case null: w.WriteNullValue(); return;
				case string s: w.WriteStringValue(s); return;
				case bool b: w.WriteBooleanValue(b); return;
				case char c: w.WriteStringValue(c.ToString()); return;
				case IDictionary dict:
					w.WriteStartObject();
					foreach (DictionaryEntry entry in dict)
					{
						w.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture) ?? string.Empty);
						Write(w, entry.Value);
					}
					w.WriteEndObject();
					return;
				case IList list:
					w.WriteStartArray();
					foreach (object item in list) Write(w, item);
					w.WriteEndArray();
					return;
				case float f when float.IsFinite(f): w.WriteNumberValue(f); return;
				case double d when double.IsFinite(d): w.WriteNumberValue(d); return;
				case float or double: w.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture), skipInputValidation: true); return;
				case decimal m: w.WriteNumberValue(m); return;
				case int or uint or long or sbyte or byte or short or ushort:
					w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture)); return;
				case ulong u: w.WriteNumberValue(u); return;
				default: w.WriteStringValue(value.ToString()); return;
			}
		}
	}
}
