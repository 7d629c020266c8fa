// Plain stand-in for MiniJSON: only the member the game calls; System.Text.Json does the parsing.
using System.Collections;
using System.Text.Json;

public class MiniJSON
{
	// Objects give Hashtable, arrays ArrayList, numbers double; text that is not JSON gives null, as MiniJSON does.
	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return convert(doc.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = convert(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement x in e.EnumerateArray()) list.Add(convert(x));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
