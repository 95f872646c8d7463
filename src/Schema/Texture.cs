/*
 * Pairs an image, given as Source, with an optional sampler index into GltfObject.Samplers.
 */
using Newtonsoft.Json;

namespace Gltf.Net.Schema
{
    public class Texture
    {
        // Optional persistent identifier
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("sampler")]
        public int? Sampler;

        [JsonProperty("source", Required = Required.Always)]
        public int? Source;
    }
}
