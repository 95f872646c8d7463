// ReSharper disable InconsistentNaming
namespace Gltf.Net.Schema
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    /// <summary>
    /// A buffer points to binary geometry, animation, or skins.
    /// </summary>
    public class Buffer
    {
        /// <summary>
        /// Gets or sets the uri of the buffer.  Can refer to a valid file or be a data-uri.
        /// </summary>
        [JsonProperty("uri")]
        public string Uri;

        /// <summary>
        /// Gets or sets the length of the buffer in bytes.
        /// </summary>
        [JsonProperty("byteLength")]
        public int? ByteLength;

        /// <summary>
        /// Gets or sets the name of this object.
        /// </summary>
        /// <remarks>
        /// This is not necessarily unique, e.g., a shader and a technique could have the same name, or two shaders (with different types) could even have the same name.
        /// </remarks>
        [JsonProperty("name")]
        public string Name;

        /// <summary>
        /// Gets or sets dictionary object with extension-specific objects.
        /// </summary>
        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        /// <summary>
        /// Gets or sets dictionary object with application-specific objects.
        /// </summary>
        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
