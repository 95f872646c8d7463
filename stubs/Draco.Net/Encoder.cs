// Stand-in for the Draco.Net package, with only the members that Gltf.Net calls. The encoding
// itself is done by Debian's libdraco, through the small native library built from draco_net.cpp.
using System;
using System.Runtime.InteropServices;

namespace Draco.Net
{
    public static class Encoder
    {
        public struct DracoEncodingOptions
        {
            public int EncodingSpeed;
            public int DecodingSpeed;
            public int PositionQuantization;
            public int NormalQuantization;
            public int TextureCoordinateQuantization;
            public int ColorQuantization;

            public static DracoEncodingOptions Default => new DracoEncodingOptions
            {
                EncodingSpeed = 5,
                DecodingSpeed = 5,
                PositionQuantization = 14,
                NormalQuantization = 10,
                TextureCoordinateQuantization = 12,
                ColorQuantization = 8
            };
        }

        [DllImport("draco_net")]
        private static extern int draco_net_encode(int[] indices, int indexCount, float[] vertices, int vertexCount,
            float[] normals, int normalCount, byte[] colors, int colorCount, float[] texCoords, int texCoordCount,
            ref DracoEncodingOptions options, out IntPtr data, out int length);

        [DllImport("draco_net")]
        private static extern void draco_net_free(IntPtr data);

        /// <summary>
        /// Encodes an indexed triangle mesh; a null array leaves that attribute out.
        /// </summary>
        public static byte[] EncodeMesh(int[] indices, float[] vertices, float[] normals, byte[] colors, float[] texCoords, DracoEncodingOptions encodingOptions)
        {
            return Encode(indices, vertices, normals, colors, texCoords, encodingOptions);
        }

        /// <summary>
        /// Encodes points without faces; a null array leaves that attribute out.
        /// </summary>
        public static byte[] EncodePointCloud(float[] vertices, float[] normals, byte[] colors, DracoEncodingOptions encodingOptions)
        {
            return Encode(null, vertices, normals, colors, null, encodingOptions);
        }

        private static byte[] Encode(int[] indices, float[] vertices, float[] normals, byte[] colors, float[] texCoords, DracoEncodingOptions options)
        {
            // On failure the returned bytes hold libdraco's error message.
            var status = draco_net_encode(indices, indices?.Length ?? 0, vertices, vertices.Length,
                normals, normals?.Length ?? 0, colors, colors?.Length ?? 0, texCoords, texCoords?.Length ?? 0,
                ref options, out var data, out var length);
            var result = new byte[length];
            Marshal.Copy(data, result, 0, length);
            draco_net_free(data);
            if (status != 0)
            {
                throw new InvalidOperationException("Draco encoding failed: " + System.Text.Encoding.UTF8.GetString(result));
            }
            return result;
        }
    }
}
