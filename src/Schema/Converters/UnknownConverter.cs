/*
 * Json.NET converter that moves Unknown values, wrappers around a JSON object, to and from JSON by
 * delegating to a JObjectConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gltf.Net.Schema.Converters
{
    public class UnknownConverter : JsonConverter<Unknown>
    {
        private readonly JObjectConverter jObjectConverter =
            new JObjectConverter(new Newtonsoft.Json.Serialization.DefaultNamingStrategy());

        public override Unknown ReadJson(JsonReader reader, System.Type objectType, Unknown existingValue,
            bool hasExistingValue, JsonSerializer serializer)
        {
            // Any result other than a JObject is rejected with InvalidCastException.
            if (jObjectConverter.ReadJson(reader, objectType, existingValue, serializer) is JObject obj)
            {
                return Unknown.FromObject(obj);
            }

            throw new System.InvalidCastException(System.String.Format("Could not convert json to {0}", typeof(Unknown)));
        }

        public override void WriteJson(JsonWriter writer, Unknown value, JsonSerializer serializer)
        {
            // Writes the wrapped object held in m_obj, not the Unknown wrapper itself.
            jObjectConverter.WriteJson(writer, value.m_obj, serializer);
        }
    }
}
