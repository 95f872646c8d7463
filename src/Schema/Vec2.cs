using Gltf.Net.Schema.Converters;
using Newtonsoft.Json;

namespace Gltf.Net.Schema
{
    /// <summary>
    /// Two floats, written as a JSON array by Vec2Converter.
    /// </summary>
    [JsonConverter(typeof(Vec2Converter))]
    public class Vec2
    {
        public float x;
        public float y;

        public Vec2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
