// Replacement for JsonFx as bundled with the A* Pathfinding Project (Pathfinding.Serialization.JsonFx),
// holding only what the scripts call and handing the JSON work to Newtonsoft.Json.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Pathfinding.Serialization.JsonFx
{
	public class JsonReaderSettings
	{
		public string TypeHintName;
	}

	public class JsonWriterSettings
	{
		public bool PrettyPrint;
	}

	public class JsonReader
	{
		public JsonReader(string input, JsonReaderSettings settings)
		{
		}

		// a JSON object comes back as Dictionary<string, object>, keys in the text's order
		public static object Deserialize(string value)
		{
			return plain(JToken.Parse(value));
		}

		static object plain(JToken token)
		{
			if (token is JObject o)
				return o.Properties().ToDictionary(p => p.Name, p => plain(p.Value));
			if (token is JArray a)
				return a.Select(plain).ToArray();
			return ((JValue)token).Value;
		}
	}

	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}

// monsterAttack.cs names the namespace of the original JsonFx
namespace JsonFx.Json
{
	class placeholder
	{
	}
}
