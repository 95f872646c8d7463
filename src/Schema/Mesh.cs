/*
 * Models a mesh as a list of primitives. Each primitive maps vertex attribute names to indices
 * into GltfObject.Accessors. It may also name an index accessor, a material index and a drawing
 * mode.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Gltf.Net.Schema
{
    public class Mesh
    {
        public class MeshPrimitive
        {
            /// <summary>
            /// No converter is attached, so modes serialize as integers from 0 for POINTS to 6 for
            /// TRIANGLE_FAN, with TRIANGLES being 4.
            /// </summary>
            public enum PrimitiveMode
            {
                POINTS,
                LINES,
                LINE_LOOP,
                LINE_STRIP,
                TRIANGLES,
                TRIANGLE_STRIP,
                TRIANGLE_FAN
            }

            [JsonConverter(typeof(StringEnumConverter))]
            public enum PrimitiveAttribute
            {
                POSITION, NORMAL, TANGENT,
                TEXCOORD_0, TEXCOORD_1,
                COLOR_0, JOINTS_0, WEIGHTS_0,
            }

            [JsonProperty("material")]
            public int? Material;

            [JsonProperty("mode")]
            public PrimitiveMode? Mode;

            [JsonProperty("indices")]
            public int? Indices;

            /// <summary>
            /// Keys are written and read as the member names, such as "POSITION". A name outside
            /// the enum, such as "TEXCOORD_2", cannot be read.
            /// </summary>
            [JsonProperty("attributes", Required = Required.Always)]
            public Dictionary<PrimitiveAttribute, int> Attributes;

            [JsonProperty("extensions")]
            public Dictionary<string, Unknown> Extensions;

            [JsonProperty("extras")]
            public Dictionary<string, Unknown> Extras;
        }

        [JsonProperty("name")]
        public string Name;

        [JsonProperty("primitives", Required = Required.Always)]
        public List<MeshPrimitive> Primitives;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
