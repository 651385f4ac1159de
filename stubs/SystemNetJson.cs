// Replacement for System.Net.Json, holding only what the scripts call and handing the JSON work to Newtonsoft.Json.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Net.Json
{
	public abstract class JsonObject
	{
		public string Name;
	}

	public class JsonStringValue : JsonObject
	{
		public string Value;

		public JsonStringValue(string name, string value)
		{
			Name = name;
			Value = value;
		}
	}

	public class JsonObjectCollection : JsonObject
	{
		readonly List<JsonObject> items = new List<JsonObject>();

		public void Add(JsonObject item)
		{
			items.Add(item);
		}

		public int Count => items.Count;

		public JsonObject this[int index] => items[index];

		public override string ToString()
		{
			return new JObject(items.Select(i => new JProperty(i.Name, ((JsonStringValue)i).Value))).ToString(Formatting.None);
		}
	}

	public class JsonTextParser
	{
		/// <summary>
		/// This stub turns each top-level property into a JsonStringValue and handles only a flat
		/// object whose values cast to string. System.Net.Json's parser, unlike it, also builds
		/// nested collections, arrays and numeric or boolean values.
		/// </summary>
		public JsonObject Parse(string text)
		{
			var collection = new JsonObjectCollection();
			foreach (var p in JObject.Parse(text).Properties())
				collection.Add(new JsonStringValue(p.Name, (string)p.Value));
			return collection;
		}
	}
}
