/*
 * Groups root nodes into one scene. GltfObject.Scene picks the default scene by its position in
 * GltfObject.Scenes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Gltf.Net.Schema
{
    public class Scene
    {
        // Optional persistent identifier
        [JsonProperty("name")]
        public string Name;

        // Indices of the nodes
        [JsonProperty("nodes")]
        public List<int> Nodes;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
