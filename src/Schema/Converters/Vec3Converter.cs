/*
 * Json.NET converter that reads and writes Vec3 as a three-number JSON array [x, y, z].
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gltf.Net.Schema.Converters
{
	class Vec3Converter : JsonConverter<Vec3>
	{
		public override Vec3 ReadJson(JsonReader reader, System.Type objectType, Vec3 existingValue,
			bool hasExistingValue, JsonSerializer serializer)
		{
			// Load JArray from stream
			var array = JArray.Load(reader);
			// Only the first three numbers are used; extra ones are ignored, and fewer than three
			// throws IndexOutOfRangeException.
			var values = array.ToObject<float[]>();
			return new Vec3(values[0], values[1], values[2]);
		}

		public override void WriteJson(JsonWriter writer, Vec3 value, JsonSerializer serializer)
		{
			writer.WriteStartArray();
			serializer.Serialize(writer, value.x);
			serializer.Serialize(writer, value.y);
			serializer.Serialize(writer, value.z);
			writer.WriteEndArray();
		}
	}
}
