// Stand-in for the MiniJSON / ANMiniJSON single-file JSON libraries (same API), handing the work to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON {
	public static class Json {
		// Dictionary<string, object>, List<object>, long, double, string, bool or null; null when not JSON
		public static object Deserialize(string json) {
			if (json == null) return null;
			try {
				using (JsonDocument d = JsonDocument.Parse(json)) return read(d.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object read(JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = read(p.Value);
					return d;
				case JsonValueKind.Array:
					List<object> l = new List<object>();
					foreach (JsonElement x in e.EnumerateArray()) l.Add(read(x));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long n) ? n : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object o) {
			MemoryStream m = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(m, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) write(w, o);
			return Encoding.UTF8.GetString(m.ToArray());
		}

		static void write(Utf8JsonWriter w, object o) {
			switch (o) {
				case null: w.WriteNullValue(); break;
				case string s: w.WriteStringValue(s); break;
				case char c: w.WriteStringValue(c.ToString()); break;
				case bool b: w.WriteBooleanValue(b); break;
				case float f: w.WriteNumberValue(f); break;
				case double or decimal: w.WriteNumberValue(Convert.ToDouble(o)); break;
				case int or long or short or byte or sbyte or uint or ushort or ulong: w.WriteNumberValue(Convert.ToInt64(o)); break;
				case IDictionary d:
					w.WriteStartObject();
					foreach (DictionaryEntry e in d) {
						w.WritePropertyName(e.Key.ToString());
						write(w, e.Value);
					}
					w.WriteEndObject();
					break;
				case IEnumerable l:
					w.WriteStartArray();
					foreach (object x in l) write(w, x);
					w.WriteEndArray();
					break;
				default: w.WriteStringValue(o.ToString()); break;
			}
		}
	}
}

namespace ANMiniJSON {
	public static class Json {
		public static object Deserialize(string json) { return MiniJSON.Json.Deserialize(json); }
		public static string Serialize(object o) { return MiniJSON.Json.Serialize(o); }
	}
}
