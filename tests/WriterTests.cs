using System;
using System.Linq;
using Gltf.Net.Schema;
using Newtonsoft.Json.Linq;
using Xunit;
using static Gltf.Net.Tests.GltfOutput;

namespace Gltf.Net.Tests
{
    public class WriterTests
    {
        private static readonly int[] TriangleIndices = { 0, 1, 2 };
        private static readonly float[] TriangleVertices = { 0, 0, 0, 2, -1, 0, 0, 3, 5 };

        private static JObject Export(Writer writer)
        {
            return JObject.Parse(writer.ToJson());
        }

        [Fact]
        public void Constructor_WritesVersionAndGeneratorWithNonAsciiRunsReplaced()
        {
            var asset = Export(new Writer("Café ünï tool"))["asset"];

            Assert.Equal("2.0", (string)asset["version"]);
            Assert.Equal("Caf- -n- tool", (string)asset["generator"]);
        }

        [Fact]
        public void ScenesAndNodes_BuildTheHierarchyAndTheFirstSceneIsTheDefault()
        {
            var writer = new Writer();
            Assert.Equal(0, writer.AddScene("first"));
            Assert.Equal(1, writer.AddScene(new Scene() { Name = "second" }));
            var root = writer.AddNodeToScene(0, "root");
            var loose = writer.AddUnreferencedNode();
            Assert.Equal(loose, writer.AddNodeToScene(1, loose));
            var given = writer.AddNodeToScene(1, new Node() { Name = "Ünit" });
            var child = writer.AddNodeChild(root, "child");
            var childNode = writer.AddNodeChild(child, new Node() { Translation = new Vec3(1, 2, 3) });
            var mesh = writer.AddMesh(TriangleIndices, TriangleVertices);
            var meshNode = writer.AddMeshNode(given, mesh);
            var sceneMeshNode = writer.AddMeshNodeToScene(mesh, 1, "meshed");
            Assert.Equal(0, writer.Gltf.Scene);
            writer.SetActiveScene(1);

            var gltf = Export(writer);

            Assert.Equal(1, (int)gltf["scene"]);
            Assert.Equal(new[] { root }, gltf["scenes"][0]["nodes"].ToObject<int[]>());
            Assert.Equal(new[] { loose, given, sceneMeshNode }, gltf["scenes"][1]["nodes"].ToObject<int[]>());
            var nodes = gltf["nodes"];
            Assert.Equal(7, nodes.Count());
            Assert.Equal("-nit", (string)nodes[given]["name"]);
            Assert.Equal(new[] { child }, nodes[root]["children"].ToObject<int[]>());
            Assert.Equal(new[] { childNode }, nodes[child]["children"].ToObject<int[]>());
            Assert.Equal(new[] { 1f, 2f, 3f }, nodes[childNode]["translation"].ToObject<float[]>());
            Assert.Equal(new[] { meshNode }, nodes[given]["children"].ToObject<int[]>());
            Assert.Equal(mesh, (int)nodes[meshNode]["mesh"]);
            Assert.Equal("meshed", (string)nodes[sceneMeshNode]["name"]);
            Assert.Equal(mesh, (int)nodes[sceneMeshNode]["mesh"]);
        }

        [Fact]
        public void IndicesPastTheEnd_Throw()
        {
            var writer = new Writer();
            writer.AddScene();
            writer.AddNodeToScene();

            Assert.Throws<ArgumentException>(() => writer.SetActiveScene(1));
            Assert.Throws<ArgumentException>(() => writer.AddNodeToScene(1, "node"));
            Assert.Throws<ArgumentException>(() => writer.AddNodeToScene(1, 0));
            Assert.Throws<ArgumentException>(() => writer.AddNodeToScene(0, 1));
            Assert.Throws<ArgumentException>(() => writer.AddNodeToScene(1, new Node()));
            Assert.Throws<ArgumentException>(() => writer.AddNodeChild(1, "child"));
            Assert.Throws<ArgumentException>(() => writer.AddMeshNode(1, 0));
            Assert.Single(writer.Gltf.Nodes);
        }

        [Fact]
        public void AddMesh_WritesAttributesAndTheirBytes()
        {
            var writer = new Writer();
            writer.AddScene();
            var material = writer.AddMaterial(new Material() { Name = "m" });
            var normals = new float[] { 0, 0, 1, 0, 0, 1, 0, 0, 1 };
            var colors = new byte[] { 255, 0, 0, 255, 0, 255, 0, 255, 0, 0, 255, 128 };
            var uvs = new float[] { 0, 0, 1, 0, 0, 1 };
            var mesh = writer.AddMesh(TriangleIndices, TriangleVertices, material, "tri", normals, colors, uvs);

            var gltf = Export(writer);
            var buffer = DataUriBytes(gltf);

            var primitive = gltf["meshes"][mesh]["primitives"][0];
            Assert.Equal("tri", (string)gltf["meshes"][mesh]["name"]);
            Assert.Equal(4, (int)primitive["mode"]);
            Assert.Equal(material, (int)primitive["material"]);
            var attributes = primitive["attributes"];
            var accessors = gltf["accessors"];

            var position = accessors[(int)attributes["POSITION"]];
            Assert.Equal("VEC3", (string)position["type"]);
            Assert.Equal(5126, (int)position["componentType"]);
            Assert.Equal(3, (int)position["count"]);
            Assert.Equal(new[] { 0f, -1f, 0f }, position["min"].ToObject<float[]>());
            Assert.Equal(new[] { 2f, 3f, 5f }, position["max"].ToObject<float[]>());
            Assert.Equal(Floats(TriangleVertices), AccessorBytes(gltf, buffer, (int)attributes["POSITION"]));
            Assert.Equal(Floats(normals), AccessorBytes(gltf, buffer, (int)attributes["NORMAL"]));

            var color = accessors[(int)attributes["COLOR_0"]];
            Assert.Equal(5121, (int)color["componentType"]);
            Assert.Equal("VEC4", (string)color["type"]);
            Assert.True((bool)color["normalized"]);
            Assert.Equal(colors, AccessorBytes(gltf, buffer, (int)attributes["COLOR_0"]));

            var texCoord = accessors[(int)attributes["TEXCOORD_0"]];
            Assert.Equal("VEC2", (string)texCoord["type"]);
            Assert.Equal(3, (int)texCoord["count"]);
            Assert.Null(position["normalized"]);
            Assert.Equal(Floats(uvs), AccessorBytes(gltf, buffer, (int)attributes["TEXCOORD_0"]));

            var indices = accessors[(int)primitive["indices"]];
            Assert.Equal(34963, (int)gltf["bufferViews"][(int)indices["bufferView"]]["target"]);
            Assert.Equal(new byte[] { 0, 1, 2 }, AccessorBytes(gltf, buffer, (int)primitive["indices"]));
        }

        [Theory]
        [InlineData(255, 5121, 1)]
        [InlineData(256, 5123, 2)]
        [InlineData(65536, 5125, 4)]
        public void AddMesh_IndicesTakeTheSmallestTypeThatFits(int largest, int componentType, int size)
        {
            var writer = new Writer();
            writer.AddScene();
            var vertices = new float[(largest + 1) * 3];
            writer.AddMesh(new[] { 0, 1, largest }, vertices);

            var gltf = Export(writer);

            var indices = (int)gltf["meshes"][0]["primitives"][0]["indices"];
            Assert.Equal(componentType, (int)gltf["accessors"][indices]["componentType"]);
            var bytes = AccessorBytes(gltf, DataUriBytes(gltf), indices);
            Assert.Equal(3 * size, bytes.Length);
            Assert.Equal(BitConverter.GetBytes(largest).Take(size), bytes.Skip(2 * size));
        }

        [Fact]
        public void AddMesh_RejectsMissingMaterialAndMismatchedCounts()
        {
            var writer = new Writer();

            Assert.Throws<ArgumentException>(() => writer.AddMesh(TriangleIndices, TriangleVertices, material: 0));
            Assert.Throws<ArgumentException>(() => writer.AddMesh(TriangleIndices, TriangleVertices, normals: new float[6]));
            Assert.Throws<ArgumentException>(() => writer.AddMesh(TriangleIndices, TriangleVertices, vertexColors: new byte[8]));
            Assert.Throws<ArgumentException>(() => writer.AddMesh(TriangleIndices, TriangleVertices, texCoords: new float[4]));
            Assert.Throws<ArgumentException>(() => writer.AddPointCloudMesh(TriangleVertices, 0));
        }

        [Fact]
        public void PointsPolylinesAndLines_HaveTheirModeAndIndicesOnlyWhenGiven()
        {
            var writer = new Writer();
            writer.AddScene();
            var colors = new byte[12];
            var points = writer.AddPointCloudMesh(TriangleVertices, vertexColors: colors, normals: new float[9]);
            var polyline = writer.AddPolylineMesh(TriangleVertices, null);
            var lines = writer.AddLinesMesh(TriangleVertices, null, "lines", colors);
            var indexedLines = writer.AddLinesMesh(TriangleVertices, new[] { 0, 1, 1, 2 }, null);

            var meshes = Export(writer)["meshes"];

            Assert.Equal(0, (int)meshes[points]["primitives"][0]["mode"]);
            Assert.NotNull(meshes[points]["primitives"][0]["attributes"]["COLOR_0"]);
            Assert.NotNull(meshes[points]["primitives"][0]["attributes"]["NORMAL"]);
            Assert.Equal(3, (int)meshes[polyline]["primitives"][0]["mode"]);
            Assert.Equal(1, (int)meshes[lines]["primitives"][0]["mode"]);
            Assert.Equal(1, (int)meshes[indexedLines]["primitives"][0]["mode"]);
            Assert.Null(meshes[points]["primitives"][0]["indices"]);
            Assert.Null(meshes[polyline]["primitives"][0]["indices"]);
            Assert.Null(meshes[lines]["primitives"][0]["indices"]);
            Assert.NotNull(meshes[indexedLines]["primitives"][0]["indices"]);
        }

        [Fact]
        public void ImagesSamplersTexturesAndMaterials_AreIndexedAndWritten()
        {
            var writer = new Writer();
            writer.AddScene();
            var png = new byte[] { 137, 80, 78, 71, 1 };
            Assert.Equal(0, writer.AddImage(png, Image.ImageMimeType.Png, "pngé"));
            Assert.Equal(1, writer.AddImage(new byte[] { 255, 216 }, Image.ImageMimeType.Jpg));
            var sampler = writer.AddTextureSampler(new Sampler() { MagFilter = MagFilters.LINEAR, WrapS = WrapMode.CLAMP_TO_EDGE });
            Assert.Equal(0, writer.AddTexture(0));
            Assert.Equal(1, writer.AddTexture(1, "jpg", sampler));
            Assert.Equal(0, writer.AddMaterial(new Material()
            {
                PBRMetallicRoughness = new Material.MaterialPBRMetallicRoughness() { BaseColorTexture = new Material.TextureInfo() { Index = 1 } },
                EmissiveFactor = new Vec3(1, 0.5f, 0),
                AlphaMode = Material.MaterialAlphaMode.BLEND
            }));

            var gltf = Export(writer);

            var images = gltf["images"];
            Assert.Equal("image/png", (string)images[0]["mimeType"]);
            Assert.Equal("png-", (string)images[0]["name"]);
            Assert.Equal("image/jpeg", (string)images[1]["mimeType"]);
            Assert.Equal(png, ViewBytes(gltf, DataUriBytes(gltf), (int)images[0]["bufferView"]));
            Assert.Equal(9729, (int)gltf["samplers"][0]["magFilter"]);
            Assert.Equal(33071, (int)gltf["samplers"][0]["wrapS"]);
            Assert.Equal(0, (int)gltf["textures"][0]["source"]);
            Assert.Null(gltf["textures"][0]["sampler"]);
            Assert.Equal(1, (int)gltf["textures"][1]["source"]);
            Assert.Equal(sampler, (int)gltf["textures"][1]["sampler"]);
            var material = gltf["materials"][0];
            Assert.Equal(1, (int)material["pbrMetallicRoughness"]["baseColorTexture"]["index"]);
            Assert.Equal(new[] { 1f, 0.5f, 0f }, material["emissiveFactor"].ToObject<float[]>());
            Assert.Equal("BLEND", (string)material["alphaMode"]);
        }

        [Fact]
        public void ToJson_CombinesAllViewsIntoOneAlignedDataUriBuffer()
        {
            var writer = new Writer();
            writer.AddScene();
            var image = new byte[] { 1, 2, 3, 4, 5, 6 };
            writer.AddImage(image, Image.ImageMimeType.Png);
            writer.AddMesh(TriangleIndices, TriangleVertices);

            var pretty = writer.ToJson(true);
            var gltf = JObject.Parse(pretty);

            Assert.Contains("\n", pretty);
            Assert.Single(gltf["buffers"]);
            var buffer = DataUriBytes(gltf);
            Assert.Equal(buffer.Length, (int)gltf["buffers"][0]["byteLength"]);
            var views = gltf["bufferViews"];
            Assert.All(views, view => Assert.Equal(0, (int)view["buffer"]));
            Assert.Equal(new[] { 0, 6, 12 }, views.Select(view => (int)view["byteOffset"]));
            Assert.Equal(image, ViewBytes(gltf, buffer, 0));
            Assert.Equal(new byte[] { 0, 1, 2 }, ViewBytes(gltf, buffer, 1));
            Assert.Equal(Floats(TriangleVertices), ViewBytes(gltf, buffer, 2));
            Assert.Equal(12 + 36, buffer.Length);
        }

        [Fact]
        public void ToBinary_WritesHeaderPaddedJsonChunkAndBinChunk()
        {
            var writer = new Writer("glb");
            writer.AddScene();
            writer.AddMesh(TriangleIndices, TriangleVertices);
            writer.AddImage(new byte[] { 9, 8, 7, 6, 5, 4, 3 }, Image.ImageMimeType.Png);

            var (gltf, bin, jsonText) = ReadGlb(writer.ToBinary());

            var unpadded = jsonText.TrimEnd(' ');
            Assert.Equal(0, jsonText.Length % 4);
            Assert.InRange(jsonText.Length - unpadded.Length, 1, 3);
            Assert.EndsWith("}", unpadded);
            var buffer = gltf["buffers"][0];
            Assert.Null(buffer["uri"]);
            Assert.Equal(40 + 7, (int)buffer["byteLength"]);
            Assert.Equal(48, bin.Length);
            Assert.Equal(Floats(TriangleVertices), ViewBytes(gltf, bin, 1));
            Assert.Equal(new byte[] { 9, 8, 7, 6, 5, 4, 3 }, ViewBytes(gltf, bin, 2));
            Assert.Equal(0, bin[47]);
            Assert.Null(Serializer.Deserialize<GltfObject>(jsonText).Buffers[0].Uri);
        }
    }
}
