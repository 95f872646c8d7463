using Gltf.Net.Schema.Converters;
using Newtonsoft.Json;

namespace Gltf.Net.Schema
{
    /// <summary>
    /// Nine floats, taken and written by Matrix3Converter in the order of the constructor.
    /// </summary>
    [JsonConverter(typeof(Matrix3Converter))]
    public class Matrix3
    {
        public float m00, m01, m02;
        public float m10, m11, m12;
        public float m20, m21, m22;

        public Matrix3(float m00, float m01, float m02,
            float m10, float m11, float m12,
            float m20, float m21, float m22)
        {
            this.m00 = m00; this.m01 = m01; this.m02 = m02;
            this.m10 = m10; this.m11 = m11; this.m12 = m12;
            this.m20 = m20; this.m21 = m21; this.m22 = m22;
        }
    }
}
