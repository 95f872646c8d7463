/*
 * Root of a glTF document: the asset header plus one list per object kind. Objects refer to each
 * other by zero-based position in these lists, so reordering or removing an entry shifts every
 * index that points past it. Because nulls are skipped on write, any list left null is simply
 * omitted from the output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Gltf.Net.Schema
{
    public class GltfObject
    {
        /// <summary>
        /// Asset is the only required member, and reading JSON without it throws.
        /// </summary>
        [JsonProperty("asset", Required = Required.Always)]
        public Asset Asset;

        /// <summary>
        /// These are sets, so duplicate extension names in the input collapse into one entry.
        /// </summary>
        [JsonProperty("extensionsUsed")]
        public HashSet<string> ExtensionsUsed;

        [JsonProperty("extensionsRequired")]
        public HashSet<string> ExtensionsRequired;

        /// <summary>
        /// Lists may be absent on read, and then stay null.
        /// </summary>
        [JsonProperty("buffers")]
        public List<Buffer> Buffers;

        [JsonProperty("bufferViews")]
        public List<BufferView> BufferViews;

        /// <summary>
        /// The default scene; null when the file names none.
        /// </summary>
        [JsonProperty("scene")]
        public int? Scene;

        [JsonProperty("scenes")]
        public List<Scene> Scenes;

        [JsonProperty("accessors")]
        public List<Accessor> Accessors;

        [JsonProperty("cameras")]
        public List<Camera> Cameras;

        [JsonProperty("nodes")]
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
