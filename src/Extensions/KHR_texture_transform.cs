/*
 * Json.NET model of a texture transform: offset, rotation, scale and an optional texCoord index.
 */
using Newtonsoft.Json;

namespace Gltf.Net.Extensions
{
    public class KHR_texture_transform
    {
        [JsonIgnore]
        public const string EXTENSION_NAME = "KHR_texture_transform";

        [JsonProperty("offset")]
        public Schema.Vec2 Offset;

        /// <summary>
        /// Not nullable, unlike the other fields, so it always holds a value, 0 by default.
        /// </summary>
        [JsonProperty("rotation")]
        public float Rotation;

        [JsonProperty("scale")]
        public Schema.Vec2 Scale;

        [JsonProperty("texCoord")]
        public int? TexCoord;
    }
}
