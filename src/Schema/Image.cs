/*
 * Describes an image whose data comes either from Uri or from BufferView, an index into
 * GltfObject.BufferViews. MimeType is optional.
 */
using Gltf.Net.Schema.Converters;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Gltf.Net.Schema
{
    public class Image
    {
        /// <summary>
        /// Supported image MIME types
        /// </summary>
        [JsonConverter(typeof(ImageMimeTypeConverter))]
        public enum ImageMimeType
        {
            /// <summary>
            /// The attached converter writes these members as "image/png" and "image/jpeg".
            /// </summary>
            Png,
            Jpg
        }

        // Optional persistent identifier
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("uri")]
        public string Uri;

        [JsonProperty("mimeType")]
        public ImageMimeType? MimeType;

        [JsonProperty("bufferView")]
        public int? BufferView;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
