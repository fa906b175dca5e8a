using System.Collections;
using System.Text.Json;

namespace DorroRix
{
	/// <summary>
	/// JSON text to Hashtable (objects), ArrayList (arrays), string, double and bool; null when the
	/// text is not JSON.
	/// </summary>
	public static class MiniJSON
	{
		public static object jsonDecode(string json)
		{
			try { return decode(JsonDocument.Parse(json).RootElement); }
			catch (JsonException) { return null; }
		}

		static object decode(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Hashtable h = new Hashtable();
					foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = decode(p.Value);
					return h;
				case JsonValueKind.Array:
					ArrayList a = new ArrayList();
					foreach (JsonElement i in e.EnumerateArray()) a.Add(decode(i));
					return a;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
