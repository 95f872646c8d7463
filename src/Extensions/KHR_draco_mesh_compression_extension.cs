/*
 * Extension methods that add Draco-compressed triangle meshes or point clouds to a Writer's glTF
 * document. Both public methods forward to AddDracoMeshInternal with a fixed primitive mode.
 * AddDracoMeshInternal checks the material and speed arguments and computes per-axis position
 * bounds. It then adds one accessor per present attribute, encodes the arrays with Draco.Net and
 * stores the bytes in a new buffer view. The attribute-to-Draco-id map goes into the primitive's
 * extension, and the result is the index of a new single-primitive mesh. A referenced material
 * must already exist in the writer.
 */
using System.Collections.Generic;

using Gltf.Net.Schema;
using Gltf.Net.Schema.Converters;

using Draco.Net;

using MeshPrimitive = Gltf.Net.Schema.Mesh.MeshPrimitive;

namespace Gltf.Net.Extensions
{
    public static class KHR_draco_mesh_compression_extension
    {
        /// <summary>
        /// Adds an indexed mesh in TRIANGLES mode and returns the new mesh index; encode and decode
        /// speeds must lie in 0-10.
        /// </summary>
        public static int AddDracoMesh(this Writer writer, int[] indices,
            float[] vertices, int? material = null, string name = null,
            float[] normals = null, byte[] vertexColors = null, float[] texCoords = null,
            int encodeSpeed = 5, int decodeSpeed = 5, int positionQuantization = 14, int normalQuantization = 10,
            int textureCoordinateQuantization = 12, int colorQuantization = 8, int genericQuantization = 12)
        {
            return writer.AddDracoMeshInternal(indices, vertices, material, name, normals, vertexColors, texCoords,
                encodeSpeed, decodeSpeed, positionQuantization, normalQuantization,
                textureCoordinateQuantization, colorQuantization, genericQuantization, MeshPrimitive.PrimitiveMode.TRIANGLES);
        }

        /// <summary>
        /// Adds an unindexed point cloud in POINTS mode with optional normals and colors; no
        /// indices accessor or texture coordinates are written.
        /// </summary>
        public static int AddDracoPointCloud(this Writer writer, float[] vertices,
            int? material = null, string name = null,
            float[] normals = null, byte[] vertexColors = null,
            int encodeSpeed = 5, int decodeSpeed = 5, int positionQuantization = 14, int normalQuantization = 10,
            int textureCoordinateQuantization = 12, int colorQuantization = 8, int genericQuantization = 12)
        {
            return writer.AddDracoMeshInternal(null, vertices, material, name, normals, vertexColors, null,
                encodeSpeed, decodeSpeed, positionQuantization, normalQuantization,
                textureCoordinateQuantization, colorQuantization, genericQuantization, MeshPrimitive.PrimitiveMode.POINTS);
        }

        /// <summary>
        /// The mode decides whether an indices accessor is created and which Draco encoder runs.
        /// The three argument checks run before anything is added to the writer.
        /// </summary>
        private static int AddDracoMeshInternal(this Writer writer, int[] indices,
            float[] vertices, int? material = null, string name = null,
            float[] normals = null, byte[] vertexColors = null, float[] texCoords = null,
            int encodeSpeed = 5, int decodeSpeed = 5, int positionQuantization = 14, int normalQuantization = 10,
            int textureCoordinateQuantization = 12, int colorQuantization = 8, int genericQuantization = 12,
            MeshPrimitive.PrimitiveMode mode = MeshPrimitive.PrimitiveMode.TRIANGLES)
        {
            //If a material is specified and it hasn't been defined yet
            if (material.HasValue && material >= (writer.Gltf.Materials?.Count ?? 0))
            {
                // A missing material list counts as zero materials, so any material index is
                // rejected until at least one material has been added.
                throw new System.ArgumentException("Attempted to add a mesh with a material that has not yet been added. Add the material first.");
            }
            //Encode speed out of range
            if (encodeSpeed < 0 || encodeSpeed > 10)
            {
                throw new System.ArgumentException("encodeSpeed out of range. Valid range is 0-10 inclusive");
            }
            //Decode speed out of range
            if (decodeSpeed < 0 || decodeSpeed > 10)
            {
                throw new System.ArgumentException("decodeSpeed out of range. Valid range is 0-10 inclusive");
            }

            // Bounds start at the extreme float values so the first vertex on each axis replaces
            // them; with an empty vertex array they stay at these extremes.
            float[] min = new float[]{System.Single.MaxValue, System.Single.MaxValue, System.Single.MaxValue};
            float[] max = new float[]{System.Single.MinValue, System.Single.MinValue, System.Single.MinValue};
            //Populate min/max arrays
            for (int i = 0; i < vertices.Length; i++)
            {
                float value = vertices[i];
                // Positions are packed x,y,z, so i % 3 picks the axis: {1,5,-2, 3,0,4} gives min
                // {1,0,-2} and max {3,5,4}. These bounds go only on the POSITION accessor, whose
                // count is whole vertices (6 floats give 2).
                int axis = i % 3;
                if (value < min[axis])
                {
                    min[axis] = value;
                }
                if (value > max[axis])
                {
                    max[axis] = value;
                }
            }

            //The draco primitive
            var dracoMesh = new MeshPrimitive()
            {
                Mode = mode,
                Material = material
            };
            writer.AddExtensionUsed(KHR_draco_mesh_compression.EXTENSION_NAME, true);
            //The indices accessor
            if (mode == MeshPrimitive.PrimitiveMode.TRIANGLES)
            {
                // Only triangle mode gets an indices accessor; like the attribute accessors it
                // sets count, type and component type but no buffer view, as the compressed data
                // is reached through the extension's buffer view.
                dracoMesh.Indices = Writer.Add(writer.Gltf.Accessors, new Accessor()
                {
                    Count = indices.Length,
                    Type = Accessor.AccessorType.SCALAR,
                    ComponentType = Accessor.AccessorComponentType.UNSIGNED_INT
                });
            }
            //The attributes
            dracoMesh.Attributes = new Dictionary<MeshPrimitive.PrimitiveAttribute, int>()
            {
                {MeshPrimitive.PrimitiveAttribute.POSITION, Writer.Add(writer.Gltf.Accessors, new Accessor()
                {
                    Count = vertices.Length / 3,
                    Type = Accessor.AccessorType.VEC3,
                    ComponentType = Accessor.AccessorComponentType.FLOAT,
                    Min = min,
                    Max = max
                })}
            };
            // Normals are used only when there is one per vertex, i.e. exactly as many floats as
            // positions.
            if (normals != null && normals.Length == vertices.Length)
            {
                dracoMesh.Attributes.Add(MeshPrimitive.PrimitiveAttribute.NORMAL, Writer.Add(writer.Gltf.Accessors, new Accessor()
                {
                    Count = normals.Length / 3,
                    Type = Accessor.AccessorType.VEC3,
                    ComponentType = Accessor.AccessorComponentType.FLOAT
                }));
            }
            // Colors need four bytes per vertex, compared with integer division: 9 position floats
            // (3 vertices) match 12 color bytes. Normalized maps the 0-255 byte values to 0-1.
            if (vertexColors != null && (vertexColors.Length / 4) == (vertices.Length / 3))
            {
                dracoMesh.Attributes.Add(MeshPrimitive.PrimitiveAttribute.COLOR_0, Writer.Add(writer.Gltf.Accessors, new Accessor()
                {
                    Count = vertexColors.Length / 4,
                    Type = Accessor.AccessorType.VEC4,
                    ComponentType = Accessor.AccessorComponentType.UNSIGNED_BYTE,
                    Normalized = true
                }));
            }
            // Texture coordinates need two floats per vertex; the point-cloud path never passes
            // them.
            if (texCoords != null && (texCoords.Length / 2) == (vertices.Length / 3))
            {
                dracoMesh.Attributes.Add(MeshPrimitive.PrimitiveAttribute.TEXCOORD_0, Writer.Add(writer.Gltf.Accessors, new Accessor()
                {
                    Count = texCoords.Length / 2,
                    Type = Accessor.AccessorType.VEC2,
                    ComponentType = Accessor.AccessorComponentType.FLOAT
                }));
            }

            //Encode the draco mesh
            byte[] encodedMesh;
            // Speed settings apply to both encoders; quantization bits are set only for the
            // indexed-mesh encoder.
            var dracoOptions = Draco.Net.Encoder.DracoEncodingOptions.Default;
            dracoOptions.EncodingSpeed = encodeSpeed;
            dracoOptions.DecodingSpeed = decodeSpeed;
            // Point-cloud encoding is chosen for POINTS mode or when no indices are given, and it
            // receives no texture coordinates.
            if (mode == MeshPrimitive.PrimitiveMode.POINTS || indices == null)
            {
                encodedMesh = Draco.Net.Encoder.EncodePointCloud(vertices, normals, vertexColors, encodingOptions: dracoOptions);
            }
            else
            {
                dracoOptions.PositionQuantization = positionQuantization;
                dracoOptions.NormalQuantization = normalQuantization;
                dracoOptions.TextureCoordinateQuantization = textureCoordinateQuantization;
                dracoOptions.ColorQuantization = colorQuantization;
                encodedMesh = Draco.Net.Encoder.EncodeMesh(indices, vertices, normals, vertexColors, texCoords, encodingOptions: dracoOptions);
            }

            //Write the draco buffer
            var bufferView = writer.AddBufferView(new WriteBuffer(encodedMesh, Accessor.AccessorComponentType.BYTE));
            //Write the dracoExtension
            var dracoExtension = new KHR_draco_mesh_compression()
            {
                BufferView = bufferView,
                Attributes = new Dictionary<MeshPrimitive.PrimitiveAttribute, int>()
                {
                    {MeshPrimitive.PrimitiveAttribute.POSITION, 0}
                }
            };

            //Optionally add the rest of the attributes if they are present
            int index = 1;
            // Draco ids run POSITION 0, then NORMAL, COLOR_0 and TEXCOORD_0, numbered
            // consecutively over those present. The tests repeat the accessor conditions so both
            // maps list the same attributes. Example: no normals, but colors and texture
            // coordinates, gives COLOR_0 1 and TEXCOORD_0 2.
            if (normals != null && normals.Length == vertices.Length)
            {
                dracoExtension.Attributes.Add(MeshPrimitive.PrimitiveAttribute.NORMAL, index);
                index++;
            }
            if (vertexColors != null && (vertexColors.Length / 4) == (vertices.Length / 3))
            {
                dracoExtension.Attributes.Add(MeshPrimitive.PrimitiveAttribute.COLOR_0, index);
                index++;
            }
            if (texCoords != null && (texCoords.Length / 2) == (vertices.Length / 3))
            {
                dracoExtension.Attributes.Add(MeshPrimitive.PrimitiveAttribute.TEXCOORD_0, index);
            }
            // Wrapped as an Unknown so it fits the primitive's generic extensions dictionary under
            // the extension name.
            dracoMesh.Extensions = new Dictionary<string, Unknown>()
            {
                {KHR_draco_mesh_compression.EXTENSION_NAME, Unknown.FromObject(dracoExtension)}
            };

            // The name passes through Schema.Utilities.Sanitized before the mesh is stored.
            return Writer.Add(writer.Gltf.Meshes, new Mesh()
            {
                Name = Schema.Utilities.Sanitized(name),
                Primitives = new List<MeshPrimitive>()
                {
                    dracoMesh
                }
            });
        }
    }
}
