/*
 * Converts Matrix3 to and from a flat JSON array of nine numbers. The fields are written in the
 * order m00, m01, m02, then m10 through m12, then m20 through m22.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Gltf.Net.Schema.Converters
{
    class Matrix3Converter : JsonConverter<Matrix3>
    {
        public override Matrix3 ReadJson(JsonReader reader, Type objectType, Matrix3 existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The whole array is loaded first. If it has fewer than nine elements, indexing below
            // throws IndexOutOfRangeException, and elements past the ninth are ignored.
            var temp = JArray.Load(reader).ToObject<float[]>();
            // Array elements 0 through 8 go to the constructor in array order.
            return new Matrix3(temp[0], temp[1], temp[2], temp[3], temp[4], temp[5], temp[6], temp[7], temp[8]);
        }

        public override void WriteJson(JsonWriter writer, Matrix3 value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            {
                serializer.Serialize(writer, value.m00);
                serializer.Serialize(writer, value.m01);
                serializer.Serialize(writer, value.m02);

                serializer.Serialize(writer, value.m10);
                serializer.Serialize(writer, value.m11);
                serializer.Serialize(writer, value.m12);

                serializer.Serialize(writer, value.m20);
                serializer.Serialize(writer, value.m21);
                serializer.Serialize(writer, value.m22);
            }
            writer.WriteEndArray();
        }
    }
}
