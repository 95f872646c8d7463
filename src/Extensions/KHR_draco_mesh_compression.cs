/*
 * Models the JSON object stored under a mesh primitive's Draco extension: the buffer view holding
 * the compressed data, and each attribute's Draco id.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Gltf.Net.Extensions
{
    public class KHR_draco_mesh_compression
    {
        [JsonIgnore]
        public const string EXTENSION_NAME = "KHR_draco_mesh_compression";

        [JsonProperty("bufferView", Required = Required.Always)]
        public int BufferView;

        [JsonProperty("attributes", Required = Required.Always)]
        public Dictionary<Schema.Mesh.MeshPrimitive.PrimitiveAttribute, int> Attributes;
    }
}
