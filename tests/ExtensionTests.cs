using System;
using System.Collections.Generic;
using Gltf.Net.Extensions;
using Gltf.Net.Schema;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Gltf.Net.Tests
{
    public class ExtensionTests
    {
        [Fact]
        public void AddExtension_ListsUsedAndRequiredNamesAndFinalizeRunsOnExport()
        {
            var writer = new Writer();
            writer.AddScene();
            writer.AddExtension("EXT_required", Unknown.FromObject(new { level = 2, skipped = (string)null }), true);
            writer.AddExtensionUsed("EXT_optional", false);
            writer.AddExtensionUsed("EXT_optional", false);
            var finalized = 0;
            writer.FinalizeExtensions += (sender, args) =>
            {
                finalized++;
                ((Writer)sender).AddExtension("EXT_late", Unknown.FromObject(new { done = true }), false);
            };

            var gltf = JObject.Parse(writer.ToJson());

            Assert.Equal(1, finalized);
            Assert.Equal(new[] { "EXT_required", "EXT_optional", "EXT_late" }, gltf["extensionsUsed"].ToObject<string[]>());
            Assert.Equal(new[] { "EXT_required" }, gltf["extensionsRequired"].ToObject<string[]>());
            Assert.Equal(JObject.Parse("{\"level\":2}"), gltf["extensions"]["EXT_required"]);
            Assert.True((bool)gltf["extensions"]["EXT_late"]["done"]);
        }

        [Fact]
        public void MaterialAndTextureExtensions_AreWrittenAsObjects()
        {
            var writer = new Writer();
            writer.AddScene();
            writer.AddExtensionUsed(KHR_materials_unlit.EXTENSION_NAME, false);
            writer.AddMaterial(new Material()
            {
                Extensions = new Dictionary<string, Unknown>()
                {
                    { KHR_materials_unlit.EXTENSION_NAME, Unknown.FromObject(new KHR_materials_unlit()) },
                    { KHR_materials_pbrSpecularGlossiness.EXTENSION_NAME, Unknown.FromObject(new KHR_materials_pbrSpecularGlossiness()
                        {
                            DiffuseFactor = new Vec4(1, 0.5f, 0.25f, 1),
                            SpecularFactor = new Vec3(0, 0, 1),
                            DiffuseTexture = new Material.TextureInfo() { Index = 0 }
                        })
                    }
                },
                EmmisiveTexture = new Material.TextureInfo()
                {
                    Index = 0,
                    Extensions = new Dictionary<string, Unknown>()
                    {
                        { KHR_texture_transform.EXTENSION_NAME, Unknown.FromObject(new KHR_texture_transform() { Offset = new Vec2(0.5f, 0), TexCoord = 1 }) }
                    }
                }
            });

            var material = JObject.Parse(writer.ToJson())["materials"][0];

            Assert.Equal(new JObject(), material["extensions"]["KHR_materials_unlit"]);
            var specularGlossiness = material["extensions"]["KHR_materials_pbrSpecularGlossiness"];
            Assert.Equal(new[] { 1f, 0.5f, 0.25f, 1f }, specularGlossiness["diffuseFactor"].ToObject<float[]>());
            Assert.Equal(new[] { 0f, 0f, 1f }, specularGlossiness["specularFactor"].ToObject<float[]>());
            Assert.Equal(0, (int)specularGlossiness["diffuseTexture"]["index"]);
            Assert.Null(specularGlossiness["glossinessFactor"]);
            var transform = material["emissiveTexture"]["extensions"]["KHR_texture_transform"];
            Assert.Equal(JObject.Parse("{\"offset\":[0.5,0.0],\"rotation\":0.0,\"texCoord\":1}"), transform);
        }

        [Fact]
        public void AddLightToNode_AddsAChildWithTheLightAndWritesTheLightList()
        {
            var writer = new Writer();
            writer.AddScene();
            var root = writer.AddNodeToScene();
            var sun = writer.AddLightToNode(new KHR_lights_punctual(KHR_lights_punctual.LightType.directional) { Name = "sun" }, root,
                rotation: new Vec4(0, 0, 0, 1), matrix: new Matrix4(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 4, 5, 6, 1));
            var lamp = writer.AddLightToNode(new KHR_lights_punctual(KHR_lights_punctual.LightType.spot)
            {
                Color = new Vec3(1, 0.5f, 0),
                Intensity = 3,
                Spot = new KHR_lights_punctual.SpotInfo() { OuterConeAngle = 0.5f }
            }, sun, new Vec3(1, 2, 3), scale: new Vec3(2, 2, 2));

            Assert.Throws<ArgumentException>(() => writer.AddLightToNode(new KHR_lights_punctual(KHR_lights_punctual.LightType.point), 3));

            var gltf = JObject.Parse(writer.ToJson());

            var nodes = gltf["nodes"];
            Assert.Equal(new[] { sun }, nodes[root]["children"].ToObject<int[]>());
            Assert.Equal(new[] { lamp }, nodes[sun]["children"].ToObject<int[]>());
            Assert.Equal(0, (int)nodes[sun]["extensions"]["KHR_lights_punctual"]["light"]);
            Assert.Equal(new[] { 0f, 0f, 0f, 1f }, nodes[sun]["rotation"].ToObject<float[]>());
            Assert.Equal(new[] { 1f, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 4, 5, 6, 1 }, nodes[sun]["matrix"].ToObject<float[]>());
            Assert.Equal(1, (int)nodes[lamp]["extensions"]["KHR_lights_punctual"]["light"]);
            Assert.Equal(new[] { 1f, 2f, 3f }, nodes[lamp]["translation"].ToObject<float[]>());
            Assert.Equal(new[] { 2f, 2f, 2f }, nodes[lamp]["scale"].ToObject<float[]>());
            Assert.Contains("KHR_lights_punctual", gltf["extensionsUsed"].ToObject<string[]>());
            Assert.Null(gltf["extensionsRequired"]);
            var lights = gltf["extensions"]["KHR_lights_punctual"]["lights"];
            Assert.Equal(JObject.Parse("{\"name\":\"sun\",\"type\":\"directional\"}"), lights[0]);
            Assert.Equal(JObject.Parse("{\"color\":[1.0,0.5,0.0],\"intensity\":3.0,\"spot\":{\"outerConeAngle\":0.5},\"type\":\"spot\"}"), lights[1]);
        }
    }
}
