/*
 * Describes a byte range inside one buffer. Buffer is an index into GltfObject.Buffers, ByteOffset
 * and ByteLength bound the range, and ByteStride and Target are optional.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Gltf.Net.Schema
{
    public class BufferView
    {
        /// <summary>
        /// These enum members have no string converter, so they serialize as the numbers 34962 and
        /// 34963.
        /// </summary>
        public enum BufferViewTarget
        {
            ARRAY_BUFFER = 34962,
            ELEMENT_ARRAY_BUFFER = 34963
        }

        [JsonProperty("buffer", Required = Required.Always)]
        public int Buffer;

        [JsonProperty("byteLength", Required = Required.Always)]
        public int ByteLength;

        [JsonProperty("byteOffset")]
        public int? ByteOffset;

        [JsonProperty("byteStride")]
        public int? ByteStride;

        [JsonProperty("target")]
        public BufferViewTarget? Target;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
