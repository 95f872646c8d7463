/*
 * Holds the texture sampling settings that Texture.Sampler refers to by index. Every field is
 * optional and is omitted from output when null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Gltf.Net.Schema
{
    public class Sampler
    {
        [JsonProperty("magFilter")]
        public MagFilters? MagFilter;

        [JsonProperty("minFilter")]
        public MinFilters? MinFilter;

        [JsonProperty("wrapS")]
        public WrapMode? WrapS;

        [JsonProperty("wrapT")]
        public WrapMode? WrapT;

        // Optional persistent identifier
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
