/*
 * Maps Image.ImageMimeType to and from the MIME strings that glTF stores. Reading turns a JSON
 * string into the enum, and writing turns the enum back into its string.
 */
using System;
using Newtonsoft.Json;

namespace Gltf.Net.Schema.Converters
{
    class ImageMimeTypeConverter : JsonConverter<Image.ImageMimeType>
    {
        public override Image.ImageMimeType ReadJson(JsonReader reader, Type objectType, Image.ImageMimeType existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null yields null here, and the check below rejects it.
            string mimeType = serializer.Deserialize(reader, typeof(string)) as string;
            if (mimeType == null)
            {
                throw new InvalidCastException("Could not read string as ImageMimeType");
            }
            else
            {
                // Only "image/jpeg" maps to Jpg. Any other string, whether "image/png" or not,
                // maps to Png.
                return (mimeType == "image/jpeg" ? Image.ImageMimeType.Jpg : Image.ImageMimeType.Png);
            }
        }

        public override void WriteJson(JsonWriter writer, Image.ImageMimeType value, JsonSerializer serializer)
        {
            string mimeType;
            switch (value)
            {
                case Image.ImageMimeType.Png:
                    mimeType = "image/png";
                    break;
                case Image.ImageMimeType.Jpg:
                    mimeType = "image/jpeg";
                    break;
                // A value outside the two members, such as an integer cast to the enum, throws
                // instead of being written.
                default:
                    throw new ArgumentException($"{value} is not a supported {nameof(Image.ImageMimeType)}");
            }
            serializer.Serialize(writer, mimeType);
        }
    }
}
