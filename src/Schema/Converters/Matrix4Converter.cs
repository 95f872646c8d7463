/*
 * Converts Matrix4 to and from a flat JSON array of sixteen numbers. The fields are written four
 * at a time: m00 to m03, then m10 to m13, m20 to m23 and m30 to m33.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Gltf.Net.Schema.Converters
{
    class Matrix4Converter : JsonConverter<Matrix4>
    {
        public override Matrix4 ReadJson(JsonReader reader, Type objectType, Matrix4 existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The whole array is loaded first. If it has fewer than sixteen elements, indexing
            // below throws IndexOutOfRangeException, and any elements after the sixteenth are
            // dropped.
            var temp = JArray.Load(reader).ToObject<float[]>();
            // Elements 0 through 15 are passed to the constructor in array order.
            return new Matrix4(temp[0], temp[1], temp[2], temp[3], temp[4], temp[5], temp[6], temp[7], temp[8], temp[9], temp[10], temp[11], temp[12], temp[13], temp[14], temp[15]);
        }

        public override void WriteJson(JsonWriter writer, Matrix4 value, JsonSerializer serializer)
        {
            // The braces only group the four rows; each field becomes one element of a single flat
            // array.
            writer.WriteStartArray();
            {
                serializer.Serialize(writer, value.m00);
                serializer.Serialize(writer, value.m01);
                serializer.Serialize(writer, value.m02);
                serializer.Serialize(writer, value.m03);

                serializer.Serialize(writer, value.m10);
                serializer.Serialize(writer, value.m11);
                serializer.Serialize(writer, value.m12);
                serializer.Serialize(writer, value.m13);

                serializer.Serialize(writer, value.m20);
                serializer.Serialize(writer, value.m21);
                serializer.Serialize(writer, value.m22);
                serializer.Serialize(writer, value.m23);

                serializer.Serialize(writer, value.m30);
                serializer.Serialize(writer, value.m31);
                serializer.Serialize(writer, value.m32);
                serializer.Serialize(writer, value.m33);
            }
            writer.WriteEndArray();
        }
    }
}
