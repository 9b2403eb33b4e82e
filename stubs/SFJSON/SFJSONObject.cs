// Stand-in for the SFJSON library: SFJSONObject, a parsed JSON object (parsing by System.Text.Json).
using System.Collections.Generic;
using System.Text.Json;

namespace SFJSON
{
	public class SFJSONObject
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public SFJSONObject (string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new JsonException("SFJSONObject text must be a JSON object");
				Fill(doc.RootElement);
			}
		}

		SFJSONObject (JsonElement element) { Fill(element); }

		void Fill (JsonElement element)
		{
			foreach (JsonProperty p in element.EnumerateObject()) values[p.Name] = Convert(p.Value);
		}

		static object Convert (JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Object: return new SFJSONObject(e);
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
					return list;
				default: return null;
			}
		}

		public object get (string key)
		{
			object value;
			return values.TryGetValue(key, out value) ? value : null;
		}
	}
}
