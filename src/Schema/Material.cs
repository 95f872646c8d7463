/*
 * Models a glTF material. Nested classes hold the metallic-roughness block and the references to
 * normal, occlusion, emissive and other textures. Every nullable or reference-typed member is
 * optional, so it is left out of the output when null. Only the index inside each texture
 * reference is marked required.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Gltf.Net.Schema
{
    public class Material
    {
        /// <summary>
        /// StringEnumConverter writes the member names, so alpha modes appear as "OPAQUE", "MASK"
        /// or "BLEND". Other strings cannot be read into this enum.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum MaterialAlphaMode
        {
            OPAQUE,
            MASK,
            BLEND
        }

        public class MaterialPBRMetallicRoughness
        {
            [JsonProperty("baseColorFactor")]
            public Vec4 BaseColorFactor;

            [JsonProperty("baseColorTexture")]
            public TextureInfo BaseColorTexture;

            [JsonProperty("metallicFactor")]
            public float? MetallicFactor;

            [JsonProperty("roughnessFactor")]
            public float? RoughnessFactor;

            [JsonProperty("metallicRoughnessTexture")]
            public TextureInfo MetallicRoughnessTexture;

            [JsonProperty("extensions")]
            public Dictionary<string, Unknown> Extensions;

            [JsonProperty("extras")]
            public Dictionary<string, Unknown> Extras;
        }

        /// <summary>
        /// Index points into GltfObject.Textures, and TexCoord chooses which TEXCOORD_n attribute
        /// set supplies the coordinates.
        /// </summary>
        public class TextureInfo
        {
            [JsonProperty("index", Required = Required.Always)]
            public int? Index;

            [JsonProperty("texCoord")]
            public int? TexCoord;

            [JsonProperty("extensions")]
            public Dictionary<string, Unknown> Extensions;
        }

        public class OcclusionTextureInfo
        {
            [JsonProperty("index", Required = Required.Always)]
            public int? Index;

            [JsonProperty("texCoord")]
            public int? TexCoord;

            [JsonProperty("strength")]
            public float? Strength;
        }

        public class NormalTextureInfo
        {
            [JsonProperty("index", Required = Required.Always)]
            public int? Index;

            [JsonProperty("texCoord")]
            public int? TexCoord;

            [JsonProperty("scale")]
            public float? Scale;
        }

        [JsonProperty("name")]
        public string Name;

        [JsonProperty("pbrMetallicRoughness")]
        public MaterialPBRMetallicRoughness PBRMetallicRoughness;

        [JsonProperty("normalTexture")]
        public NormalTextureInfo NormalTexture;

        [JsonProperty("occlusionTexture")]
        public OcclusionTextureInfo OcclusionTexture;

        /// <summary>
        /// The JSON key is "emissiveTexture" whatever the field is called, so renaming the field
        /// leaves the format unchanged.
        /// </summary>
        [JsonProperty("emissiveTexture")]
        public TextureInfo EmmisiveTexture;

        [JsonProperty("emissiveFactor")]
        public Vec3 EmissiveFactor;

        [JsonProperty("alphaMode")]
        public MaterialAlphaMode? AlphaMode;

        /// <summary>
        /// Under glTF, the cutoff only matters when AlphaMode is MASK.
        /// </summary>
        [JsonProperty("alphaCutoff")]
        public float? AlphaCutoff;

        [JsonProperty("doubleSided")]
        public bool? DoubleSided;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
