using System;

// Converter classes to instruct Json.Net how to serialize/deserialize complex types
namespace Gltf.Net.Schema.Converters
{
    static class ByteConversionExtensions
    {
        public static byte[] ToByteArray(this float[] floats)
        {
            // Four bytes per float, so 3 floats give 12 bytes. BlockCopy keeps the machine's byte
            // order.
            byte[] temp = new byte[4 * floats.Length];
            System.Buffer.BlockCopy(floats, 0, temp, 0, temp.Length);
            return temp;  
        }
    }
}
