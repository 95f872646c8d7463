/*
 * Models one light entry of the KHR_lights_punctual extension for Json.NET. Only the type is
 * required, and the constructor sets it; every other field is optional.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Gltf.Net.Extensions
{
    public class KHR_lights_punctual
    {
        [JsonIgnore]
        public const string EXTENSION_NAME = "KHR_lights_punctual";

        /// <summary>
        /// StringEnumConverter writes member names, so types serialize as "directional", "point" or
        /// "spot" rather than 0-2.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum LightType
        {
            directional = 0,
            point = 1,
            spot = 2
        }

        public class SpotInfo
        {
            [JsonProperty("innerConeAngle")]
            public float? InnerConeAngle;

            [JsonProperty("outerConeAngle")]
            public float? OuterConeAngle;
        }

        [JsonProperty("name")]
        public string Name;

        [JsonProperty("color")]
        public Schema.Vec3 Color;

        [JsonProperty("intensity")]
        public float? Intensity;

        [JsonProperty("range")]
        public float? Range;

        [JsonProperty("spot")]
        public SpotInfo Spot;

        [JsonProperty("type", Required = Required.Always)]
        public LightType Type;

        public KHR_lights_punctual(LightType type)
        {
            Type = type;
        }
    }
}
