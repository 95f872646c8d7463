/*
 * Json.NET converter that reads and writes Vec4 as a four-number JSON array [x, y, z, w].
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gltf.Net.Schema.Converters
{
	class Vec4Converter : JsonConverter<Vec4>
	{
		public override Vec4 ReadJson(JsonReader reader, System.Type objectType, Vec4 existingValue,
			bool hasExistingValue, JsonSerializer serializer)
		{
			var array = JArray.Load(reader);
			// Only the first four numbers are used; extra ones are ignored, and fewer than four
			// throws IndexOutOfRangeException.
			var values = array.ToObject<float[]>();
			return new Vec4(values[0], values[1], values[2], values[3]);
		}

		public override void WriteJson(JsonWriter writer, Vec4 value, JsonSerializer serializer)
		{
			writer.WriteStartArray();
			serializer.Serialize(writer, value.x);
			serializer.Serialize(writer, value.y);
			serializer.Serialize(writer, value.z);
			serializer.Serialize(writer, value.w);
			writer.WriteEndArray();
		}
	}
}
