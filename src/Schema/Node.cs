/*
 * Describes one scene-graph node. It has an optional transform, given either as translation,
 * rotation and scale or as a matrix, and optional mesh and camera indices.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Gltf.Net.Schema
{
    public class Node
    {
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("translation")]
        public Vec3 Translation;

        [JsonProperty("rotation")]
        public Vec4 Rotation;

        [JsonProperty("scale")]
        public Vec3 Scale;

        [JsonProperty("matrix")]
        public Matrix4 Matrix;

        /// <summary>
        /// Entries are indices into GltfObject.Nodes.
        /// </summary>
        [JsonProperty("children")]
        public List<int> Children;

        [JsonProperty("mesh")]
        public int? Mesh;

        [JsonProperty("camera")]
        public int? Camera;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
