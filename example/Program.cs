using System;
using System.IO;
using Gltf.Net;
using Gltf.Net.Schema;

// Writes one red triangle as triangle.gltf and triangle.glb in the system's temporary folder.
// A writer exports once (its buffers are combined on export), so each file gets its own writer.
static byte[] Write(bool binary)
{
    var writer = new Writer("Gltf.Net example");
    writer.AddScene("Scene");
    var material = writer.AddMaterial(new Material()
    {
        Name = "Red",
        PBRMetallicRoughness = new Material.MaterialPBRMetallicRoughness() { BaseColorFactor = new Vec4(1, 0, 0, 1) }
    });
    var mesh = writer.AddMesh(new[] { 0, 1, 2 }, new float[] { 0, 0, 0, 1, 0, 0, 0, 1, 0 }, material, "Triangle",
        normals: new float[] { 0, 0, 1, 0, 0, 1, 0, 0, 1 });
    writer.AddMeshNodeToScene(mesh, 0, "Triangle");
    return binary ? writer.ToBinary() : System.Text.Encoding.UTF8.GetBytes(writer.ToJson(true));
}

foreach (var (file, binary) in new[] { ("triangle.gltf", false), ("triangle.glb", true) })
{
    var path = Path.Combine(Path.GetTempPath(), file);
    File.WriteAllBytes(path, Write(binary));
    Console.WriteLine($"{path}: {new FileInfo(path).Length} bytes");
}
