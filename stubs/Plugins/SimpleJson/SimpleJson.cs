// Stands in for the SimpleJson library (namespace SimpleJson); parsing and writing are handed on to Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJson
{
    // A JSON object; ToString() gives its JSON text.
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }

    // A JSON array; ToString() gives its JSON text.
    public class JsonArray : List<object>
    {
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }

    public static class SimpleJson
    {
        public static string SerializeObject(object json)
        {
            return JsonConvert.SerializeObject(json);
        }

        // Objects come back as JsonObject, arrays as JsonArray, numbers as long or double.
        public static object DeserializeObject(string json)
        {
            var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            return ToValue(JToken.ReadFrom(reader));
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        private static object ToValue(JToken token)
        {
            if (token is JObject obj)
            {
                var result = new JsonObject();
                foreach (var p in obj.Properties())
                {
                    result[p.Name] = ToValue(p.Value);
                }
                return result;
            }
            if (token is JArray arr)
            {
                var result = new JsonArray();
                result.AddRange(arr.Select(ToValue));
                return result;
            }
            return ((JValue)token).Value;
        }
    }
}
