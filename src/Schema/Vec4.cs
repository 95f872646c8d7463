using Gltf.Net.Schema.Converters;
using Newtonsoft.Json;

namespace Gltf.Net.Schema
{
    /// <summary>
    /// Four floats, written as a JSON array by Vec4Converter.
    /// </summary>
    [JsonConverter(typeof(Vec4Converter))]
    public class Vec4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vec4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }
}
