using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Calnotec.Common.Storage
{
    /// <summary>
    /// How the containers keep a value in their JSON object: with isJson as serialized JSON text, for
    /// objects; else as a plain value.
    /// </summary>
    internal static class JsonValues
    {
        internal static T Get<T>(JObject values, string key, T defaultValue, bool isJson)
        {
            JToken token;
            if (!values.TryGetValue(key, out token))
            {
                return defaultValue;
            }
            return isJson ? JsonConvert.DeserializeObject<T>((string)token) : token.ToObject<T>();
        }

        internal static void Set<T>(JObject values, string key, T value, bool isJson)
        {
            values[key] = isJson ? new JValue(JsonConvert.SerializeObject(value)) : (value == null ? JValue.CreateNull() : JToken.FromObject(value));
        }
    }
}
