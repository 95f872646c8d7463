using System.Collections.Generic;
using Newtonsoft.Json;

namespace Gltf.Net.Schema
{
    /// <summary>
    /// Root object. Other members refer to entries in these lists by integer index, so reordering a
    /// list breaks those references.
    /// </summary>
    public class GltfObject
    {
        [JsonProperty("asset", Required = Required.Always)]
        public Asset Asset;

        /// <summary>
        /// HashSet, so an extension name added twice is listed only once.
        /// </summary>
        [JsonProperty("extensionsUsed")]
        public HashSet<string> ExtensionsUsed;

        [JsonProperty("extensionsRequired")]
        public HashSet<string> ExtensionsRequired;

        /// <summary>
        /// Required lists must be present on read, even if they are empty.
        /// </summary>
        [JsonProperty("buffers", Required = Required.Always)]
        public List<Buffer> Buffers;

        [JsonProperty("bufferViews", Required = Required.Always)]
        public List<BufferView> BufferViews;

        /// <summary>
        /// Nullable, but required: reading fails if the key is absent or null.
        /// </summary>
        [JsonProperty("scene", Required = Required.Always)]
        public int? Scene;

        [JsonProperty("scenes", Required = Required.Always)]
        public List<Scene> Scenes;

        [JsonProperty("accessors", Required = Required.Always)]
        public List<Accessor> Accessors;

        [JsonProperty("cameras")]
        public List<Camera> Cameras;

        [JsonProperty("nodes", Required = Required.Always)]
        public List<Node> Nodes;

        [JsonProperty("materials")]
        public List<Material> Materials;

        [JsonProperty("meshes")]
        public List<Mesh> Meshes;

        [JsonProperty("textures")]
        public List<Texture> Textures;

        [JsonProperty("images")]
        public List<Image> Images;

        [JsonProperty("samplers")]
        public List<Sampler> Samplers;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
