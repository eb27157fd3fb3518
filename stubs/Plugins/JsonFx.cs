// Replacement for JsonFx: JsonReader/JsonWriter hand on to Newtonsoft.Json (public fields and properties).
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        public static T Deserialize<T>(string value) { return JsonConvert.DeserializeObject<T>(value, settings); }

        public static object Deserialize(string value, System.Type type) { return JsonConvert.DeserializeObject(value, type, settings); }
    }

    public class JsonWriter
    {
        public static string Serialize(object value) { return JsonConvert.SerializeObject(value); }
    }
}
