/*
 * Json.NET model of the specular-glossiness material extension: diffuse and specular factors,
 * glossiness and their textures, none marked required.
 */
using Newtonsoft.Json;

namespace Gltf.Net.Extensions
{
    public class KHR_materials_pbrSpecularGlossiness
    {
        [JsonIgnore]
        public const string EXTENSION_NAME = "KHR_materials_pbrSpecularGlossiness";

        [JsonProperty("diffuseFactor")]
        public Schema.Vec4 DiffuseFactor;

        [JsonProperty("diffuseTexture")]
        public Schema.Material.TextureInfo DiffuseTexture;

        [JsonProperty("specularFactor")]
        public Schema.Vec3 SpecularFactor;

        [JsonProperty("glossinessFactor")]
        public float? GlossinessFactor;

        [JsonProperty("specularGlossinessTexture")]
        public Schema.Material.TextureInfo SpecularGlossinessTexture;
    }
}
