using System;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Gltf.Net.Tests
{
    /// <summary>
    /// Reads what a Writer exported: the JSON, the bytes of its one buffer and of each view.
    /// </summary>
    static class GltfOutput
    {
        public static byte[] DataUriBytes(JObject gltf)
        {
            var uri = (string)gltf["buffers"][0]["uri"];
            const string prefix = "data:application/octet-stream;base64,";
            Assert.StartsWith(prefix, uri);
            return Convert.FromBase64String(uri.Substring(prefix.Length));
        }

        public static byte[] ViewBytes(JObject gltf, byte[] buffer, int view)
        {
            var bufferView = gltf["bufferViews"][view];
            var bytes = new byte[(int)bufferView["byteLength"]];
            Array.Copy(buffer, (int)bufferView["byteOffset"], bytes, 0, bytes.Length);
            return bytes;
        }

        public static byte[] AccessorBytes(JObject gltf, byte[] buffer, int accessor)
        {
            return ViewBytes(gltf, buffer, (int)gltf["accessors"][accessor]["bufferView"]);
        }

        /// <summary>
        /// Splits a GLB into its JSON chunk and its BIN chunk, checking the header as it goes.
        /// </summary>
        public static (JObject json, byte[] bin, string jsonText) ReadGlb(byte[] glb)
        {
            Assert.Equal(0x46546C67u, BitConverter.ToUInt32(glb, 0));
            Assert.Equal(2u, BitConverter.ToUInt32(glb, 4));
            Assert.Equal((uint)glb.Length, BitConverter.ToUInt32(glb, 8));
            var jsonLength = BitConverter.ToInt32(glb, 12);
            Assert.Equal(0x4E4F534Au, BitConverter.ToUInt32(glb, 16));
            var jsonText = Encoding.UTF8.GetString(glb, 20, jsonLength);
            var binStart = 20 + jsonLength;
            var binLength = BitConverter.ToInt32(glb, binStart);
            Assert.Equal(0x004E4942u, BitConverter.ToUInt32(glb, binStart + 4));
            Assert.Equal(glb.Length, binStart + 8 + binLength);
            var bin = new byte[binLength];
            Array.Copy(glb, binStart + 8, bin, 0, binLength);
            return (JObject.Parse(jsonText), bin, jsonText);
        }

        public static byte[] Floats(params float[] values)
        {
            var bytes = new byte[values.Length * 4];
            System.Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
