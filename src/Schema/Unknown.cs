/*
 * Holds arbitrary JSON object content, such as extensions or extras, as a JObject. It can be read
 * back as a typed object or as JSON text.
 */
using Gltf.Net.Schema.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gltf.Net.Schema
{
    [JsonConverter(typeof(UnknownConverter))]
    public class Unknown
    {
        internal readonly JObject m_obj;

        private Unknown(JObject obj)
        {
            this.m_obj = obj;
        }

        /// <summary>
        /// The value must serialize to a JSON object, because arrays or plain values make
        /// JObject.FromObject throw.
        /// </summary>
        public static Unknown FromObject(object obj)
        {
            return new Unknown(JObject.FromObject(obj, Serializer.jsonSerializer));
        }

        public T ToObject<T>()
        {
            return m_obj.ToObject<T>();
        }

        public string ToJson()
        {
            return m_obj.ToString();
        }
    }
}
