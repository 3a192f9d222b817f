// Stands in for fastJSON: JSON.Instance.Parse hands the text on to Newtonsoft.Json and returns what fastJSON returns:
// Dictionary<string, object> for an object, List<object> for an array, long or double for a number, string, bool, null.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace fastJSON
{
	public class JSON
	{
		public static readonly JSON Instance = new JSON();

		public object Parse(string json)
		{
			JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
			return Plain(JToken.ReadFrom(reader));
		}

		static object Plain(JToken token)
		{
			if (token is JObject obj)
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (JProperty p in obj.Properties()) d[p.Name] = Plain(p.Value);
				return d;
			}
			if (token is JArray arr)
			{
				List<object> list = new List<object>();
				foreach (JToken t in arr) list.Add(Plain(t));
				return list;
			}
			return ((JValue)token).Value;
		}
	}
}
