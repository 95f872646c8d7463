/*
 * Camera projection kinds, written by name rather than number through StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Gltf.Net.Schema
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CameraType
    {
        perspective = 0,
        orthographic = 1
    }
}
