using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Gltf.Net.Extensions;
using Newtonsoft.Json.Linq;
using Xunit;
using static Gltf.Net.Tests.GltfOutput;

namespace Gltf.Net.Tests
{
    public class DracoTests
    {
        // A closed tetrahedron: 4 points, 4 faces.
        private static readonly float[] Vertices = { 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1 };
        private static readonly int[] Indices = { 0, 2, 1, 0, 1, 3, 0, 3, 2, 1, 2, 3 };

        /// <summary>
        /// Decodes the bytes with Debian's draco_decoder and counts the points and faces of the
        /// PLY file it writes.
        /// </summary>
        private static (int points, int faces) Decode(byte[] encoded)
        {
            var input = Path.GetTempFileName();
            var output = input + ".ply";
            try
            {
                File.WriteAllBytes(input, encoded);
                using (var decoder = Process.Start(new ProcessStartInfo("draco_decoder", $"-i {input} -o {output}") { RedirectStandardOutput = true }))
                {
                    decoder.StandardOutput.ReadToEnd();
                    decoder.WaitForExit();
                    Assert.Equal(0, decoder.ExitCode);
                }
                var header = File.ReadLines(output).TakeWhile(line => line != "end_header").ToList();
                int Count(string element) => header.Where(line => line.StartsWith("element " + element + " ")).Select(line => int.Parse(line.Split(' ')[2])).SingleOrDefault();
                return (Count("vertex"), Count("face"));
            }
            finally
            {
                File.Delete(input);
                File.Delete(output);
            }
        }

        [Fact]
        public void DracoMeshAndPointCloud_AreCompressedIntoViewsThatDecode()
        {
            var writer = new Writer();
            writer.AddScene();
            var normals = new float[] { -1, -1, -1, 1, 0, 0, 0, 1, 0, 0, 0, 1 };
            var colors = Enumerable.Range(0, 16).Select(i => (byte)(i * 16)).ToArray();
            var uvs = new float[] { 0, 0, 1, 0, 0, 1, 1, 1 };
            var mesh = writer.AddDracoMesh(Indices, Vertices, name: "tetra", normals: normals, vertexColors: colors, texCoords: uvs);
            var cloud = writer.AddDracoPointCloud(Vertices, vertexColors: colors);

            var (gltf, bin, _) = ReadGlb(writer.ToBinary());

            Assert.Equal(new[] { "KHR_draco_mesh_compression" }, gltf["extensionsRequired"].ToObject<string[]>());
            Assert.All(gltf["accessors"], accessor => Assert.Null(accessor["bufferView"]));
            var meshPrimitive = gltf["meshes"][mesh]["primitives"][0];
            Assert.Equal(12, (int)gltf["accessors"][(int)meshPrimitive["indices"]]["count"]);
            Assert.Equal(4, (int)gltf["accessors"][(int)meshPrimitive["attributes"]["POSITION"]]["count"]);
            Assert.Equal(new[] { 1f, 1f, 1f }, gltf["accessors"][(int)meshPrimitive["attributes"]["POSITION"]]["max"].ToObject<float[]>());
            Assert.True((bool)gltf["accessors"][(int)meshPrimitive["attributes"]["COLOR_0"]]["normalized"]);
            var meshDraco = meshPrimitive["extensions"]["KHR_draco_mesh_compression"];
            Assert.Equal(JObject.Parse("{\"POSITION\":0,\"NORMAL\":1,\"COLOR_0\":2,\"TEXCOORD_0\":3}"), meshDraco["attributes"]);
            Assert.Equal((4, 4), Decode(ViewBytes(gltf, bin, (int)meshDraco["bufferView"])));

            var cloudPrimitive = gltf["meshes"][cloud]["primitives"][0];
            Assert.Equal(0, (int)cloudPrimitive["mode"]);
            Assert.Null(cloudPrimitive["indices"]);
            var cloudDraco = cloudPrimitive["extensions"]["KHR_draco_mesh_compression"];
            Assert.Equal(JObject.Parse("{\"POSITION\":0,\"COLOR_0\":1}"), cloudDraco["attributes"]);
            Assert.Equal((4, 0), Decode(ViewBytes(gltf, bin, (int)cloudDraco["bufferView"])));
        }

        [Fact]
        public void DracoSpeedsOutsideZeroToTen_Throw()
        {
            var writer = new Writer();

            Assert.Throws<ArgumentException>(() => writer.AddDracoMesh(Indices, Vertices, encodeSpeed: 11));
            Assert.Throws<ArgumentException>(() => writer.AddDracoPointCloud(Vertices, decodeSpeed: -1));
            Assert.Empty(writer.Gltf.Meshes);
        }
    }
}
