using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Gltf.Net.Schema.Converters
{
	/// <summary>
	/// Reads any JSON token and writes a JObject with its property names passed through the naming
	/// strategy.
	/// </summary>
	class JObjectConverter : JsonConverter
	{
		private readonly NamingStrategy namingStrategy;

		public JObjectConverter(NamingStrategy namingStrategy)
		{
			this.namingStrategy = namingStrategy;
		}

		public override bool CanConvert(System.Type objectType)
		{
			return typeof(JObject).IsAssignableFrom(objectType);
		}

		public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue,
			JsonSerializer serializer)
		{
			// A JObject for an object; an array or a plain value comes back as its own token.
			return JToken.Load(reader);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteStartObject();
			foreach (var property in ((JObject)value).Properties())
			{
				writer.WritePropertyName(namingStrategy.GetPropertyName(property.Name, false));
				if (property.Value is JObject obj)
				{
					WriteJson(writer, obj, serializer);
				}
				else
				{
					property.Value.WriteTo(writer);
				}
			}
			writer.WriteEndObject();
		}
	}
}
