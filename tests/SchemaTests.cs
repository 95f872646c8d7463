using System;
using System.Collections.Generic;
using Gltf.Net.Extensions;
using Gltf.Net.Schema;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Gltf.Net.Tests
{
    public class SchemaTests
    {
        [Fact]
        public void Cameras_AreWrittenWithTheirTypeAndOnlyTheirOwnBlock()
        {
            var writer = new Writer();
            writer.AddScene();
            writer.Gltf.Cameras = new List<Camera>()
            {
                new Camera("wïde", new PerspectiveCameraData() { YFov = 0.8f, ZNear = 0.1f }),
                new Camera(null, new OrthographicCameraData() { XMag = 1, YMag = 2, ZNear = 0, ZFar = 10 })
            };
            writer.AddNodeToScene(0, new Node() { Camera = 1 });

            var gltf = JObject.Parse(writer.ToJson());

            Assert.Equal(JObject.Parse("{\"name\":\"w-de\",\"type\":\"perspective\",\"perspective\":{\"yfov\":0.8,\"znear\":0.1}}"), gltf["cameras"][0]);
            Assert.Equal(JObject.Parse("{\"type\":\"orthographic\",\"orthographic\":{\"xmag\":1.0,\"ymag\":2.0,\"zfar\":10.0,\"znear\":0.0}}"), gltf["cameras"][1]);
            Assert.Equal(1, (int)gltf["nodes"][0]["camera"]);
        }

        [Fact]
        public void Deserialize_ReadsBackVectorsMatricesMimeTypesAndExtensions()
        {
            var node = new Node()
            {
                Translation = new Vec3(1, 2, 3),
                Rotation = new Vec4(0, 0.5f, 0, 1),
                Matrix = new Matrix4(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16),
                Extensions = new Dictionary<string, Unknown>()
                {
                    { KHR_texture_transform.EXTENSION_NAME, Unknown.FromObject(new KHR_texture_transform() { Offset = new Vec2(0.25f, 0.75f), Rotation = 1.5f }) }
                }
            };

            var read = Serializer.Deserialize<Node>(Serializer.Serialize(node));
            var transform = read.Extensions[KHR_texture_transform.EXTENSION_NAME].ToObject<KHR_texture_transform>();
            var matrix3 = Serializer.Deserialize<Matrix3>(Serializer.Serialize(new Matrix3(1, 2, 3, 4, 5, 6, 7, 8, 9)));
            var images = Serializer.Deserialize<List<Image>>(Serializer.Serialize(new[]
            {
                new Image() { MimeType = Image.ImageMimeType.Jpg },
                new Image() { MimeType = Image.ImageMimeType.Png }
            }));

            Assert.Equal(new[] { 1f, 2f, 3f }, new[] { read.Translation.x, read.Translation.y, read.Translation.z });
            Assert.Equal(new[] { 0f, 0.5f, 0f, 1f }, new[] { read.Rotation.x, read.Rotation.y, read.Rotation.z, read.Rotation.w });
            Assert.Null(read.Scale);
            Assert.Equal(new[] { 1f, 2f, 4f, 5f, 13f, 16f }, new[] { read.Matrix.m00, read.Matrix.m01, read.Matrix.m03, read.Matrix.m10, read.Matrix.m30, read.Matrix.m33 });
            Assert.Equal(new[] { 2f, 4f, 9f }, new[] { matrix3.m01, matrix3.m10, matrix3.m22 });
            Assert.Equal(new[] { 0.25f, 0.75f, 1.5f }, new[] { transform.Offset.x, transform.Offset.y, transform.Rotation });
            Assert.Null(transform.Scale);
            Assert.Equal(Image.ImageMimeType.Jpg, images[0].MimeType);
            Assert.Equal(Image.ImageMimeType.Png, images[1].MimeType);
            Assert.Equal(Image.ImageMimeType.Png, Serializer.Deserialize<Image>("{\"mimeType\":\"image/webp\"}").MimeType);
            Assert.Equal("{\n  \"offset\": [\n    0.25,\n    0.75\n  ],\n  \"rotation\": 1.5\n}", read.Extensions[KHR_texture_transform.EXTENSION_NAME].ToJson().Replace("\r", ""));

            // Optional members may be absent: a 2x2 matrix accessor without "normalized", a file with only its asset.
            var accessor = Serializer.Deserialize<Accessor>("{\"componentType\":5126,\"count\":1,\"type\":\"MAT2\"}");
            Assert.Null(accessor.Normalized);
            Assert.Contains("\"type\":\"MAT2\"", Serializer.Serialize(accessor));
            Assert.Null(Serializer.Deserialize<GltfObject>("{\"asset\":{\"version\":\"2.0\"}}").Scene);
        }

        [Fact]
        public void Deserialize_RejectsMissingRequiredMembersAndNonObjectExtensions()
        {
            Assert.Throws<JsonSerializationException>(() => Serializer.Deserialize<Texture>("{\"name\":\"t\"}"));
            Assert.Throws<InvalidCastException>(() => Serializer.Deserialize<Scene>("{\"extensions\":{\"EXT_a\":[1,2]}}"));
        }
    }
}
