// Stands in for JsonFx (JsonFx.Json.JsonReader); the parsing is handed on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        // Fills the public fields and properties of T by name.
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
