// ReSharper disable InconsistentNaming
namespace Gltf.Net.Schema
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    /// <summary>
    /// Metadata about the glTF asset.
    /// </summary>
    public class Asset
    {
        /// <summary>
        /// Gets or sets the glTF version that this asset targets.
        /// </summary>
        [JsonProperty("version", Required = Required.Always)]
        public string Version;

        /// <summary>
        /// Gets or sets tool that generated this glTF model.  Useful for debugging.
        /// </summary>
        [JsonProperty("generator")]
        public string Generator;

        /// <summary>
        /// Gets or sets the minimum glTF version that this asset targets.
        /// </summary>
        [JsonProperty("minVersion")]
        public string MinVersion;

        /// <summary>
        /// The user-defined name of this object.
        /// </summary>
        /// <remarks>
        /// This is not necessarily unique, e.g., an accessor and a buffer could have the same name, or two accessors could even have the same name.
        /// </remarks>
        [JsonProperty("name")]
        public string Name;

        /// <summary>
        /// Gets or sets dictionary object with .extension-specific objects.
        /// </summary>
        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        /// <summary>
        /// Gets or sets dictionary object with .application-specific objects.
        /// </summary>
        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }
}
