/*
 * Json.NET converter that reads and writes Vec2 as a two-number JSON array [x, y].
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gltf.Net.Schema.Converters
{
	class Vec2Converter : JsonConverter<Vec2>
	{
		public override Vec2 ReadJson(JsonReader reader, System.Type objectType, Vec2 existingValue,
			bool hasExistingValue, JsonSerializer serializer)
		{
			// Load JArray from stream
			var array = JArray.Load(reader);
			// Only the first two numbers are used; extra ones are ignored, and fewer than two
			// throws IndexOutOfRangeException.
			var values = array.ToObject<float[]>();
			return new Vec2(values[0], values[1]);
		}

		public override void WriteJson(JsonWriter writer, Vec2 value, JsonSerializer serializer)
		{
			writer.WriteStartArray();
			serializer.Serialize(writer, value.x);
			serializer.Serialize(writer, value.y);
			writer.WriteEndArray();
		}
	}
}
