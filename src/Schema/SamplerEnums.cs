/*
 * Texture sampler wrap and filter modes; with no StringEnumConverter attached, Json.NET writes
 * them as their integer values by default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gltf.Net.Schema
{
    public enum WrapMode
    {
        REPEAT = 10497,

        CLAMP_TO_EDGE = 33071,
        MIRRORED_REPEAT = 33648
    }

    public enum MagFilters
    {
        NEAREST = 9728,
        LINEAR = 9729
    }

    public enum MinFilters
    {
        NEAREST = 9728,
        LINEAR = 9729,
        NEAREST_MIPMAP_NEAREST = 9984,
        LINEAR_MIPMAP_NEAREST = 9985,
        NEAREST_MIPMAP_LINEAR = 9986,
        LINEAR_MIPMAP_LINEAR = 9987
    }
}
