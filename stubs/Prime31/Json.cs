// Stand-in for Prime31's JSON helpers (Json, JsonFormatter, ResultLogger) and ANMiniJSON, handing on
// to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Prime31
{
	public static class Json
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString };

		/// <summary>Objects as Hashtable, arrays as ArrayList, numbers as double.</summary>
		/// <summary>Objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, numbers as double.</summary>
		public static object jsonDecode(string json) { return decode(json); }
		public static object decode(string json) { return parse(json, () => new Dictionary<string, object>(), () => new List<object>(), false); }

		/// <summary>Parses JSON into the given object and array types; null when it is not JSON.</summary>
		internal static object parse(string json, Func<IDictionary> newObject, Func<IList> newArray, bool integers)
		{
			try { return convert(JsonDocument.Parse(json).RootElement, newObject, newArray, integers); }
			catch (JsonException) { return null; }
		}

		static object convert(JsonElement e, Func<IDictionary> newObject, Func<IList> newArray, bool integers)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					IDictionary d = newObject();
					foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = convert(p.Value, newObject, newArray, integers);
					return d;
				case JsonValueKind.Array:
					IList l = newArray();
					foreach (JsonElement i in e.EnumerateArray()) l.Add(convert(i, newObject, newArray, integers));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return integers && e.TryGetInt64(out long n) ? (object)n : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string encode(object obj) { return JsonSerializer.Serialize(obj, obj?.GetType() ?? typeof(object), options); }

		/// <summary>Fills a T from decoded tables by field name.</summary>
		public static T decodeObject<T>(object decoded)
		{
			return decoded == null ? default(T) : JsonSerializer.Deserialize<T>(encode(decoded), options);
		}
	}

	public static class JsonFormatter
	{
		public static string prettyPrint(string json)
		{
			return JsonSerializer.Serialize(JsonDocument.Parse(json).RootElement, new JsonSerializerOptions { WriteIndented = true });
		}
	}

}

public static class ResultLogger
{
	public static void logObject(object result) { UnityEngine.Debug.Log(Prime31.Json.encode(result)); }
}

namespace ANMiniJSON
{
	public static class Json
	{
		/// <summary>Objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;.</summary>
		public static object Deserialize(string json) { return Prime31.Json.parse(json, () => new Dictionary<string, object>(), () => new List<object>(), true); }
	}
}
