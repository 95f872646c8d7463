/*
 * Reads and writes glTF JSON with Json.NET. Both settings objects ignore nulls, so unset optional
 * members are left out of the output.
 */
using Newtonsoft.Json;

namespace Gltf.Net.Schema
{
    // Wrapper class for serializing and deserializing gltf
    public class Serializer
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };
        /// <summary>
        /// Unknown.FromObject also uses this instance, so wrapped extension objects drop their null
        /// fields too.
        /// </summary>
        internal static readonly JsonSerializer jsonSerializer = new JsonSerializer
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        public static string Serialize(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj,
                prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T Deserialize<T>(string str)
        {
            return JsonConvert.DeserializeObject<T>(str, settings);
        }
    }
}
