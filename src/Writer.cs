using Gltf.Net.Schema;
using Gltf.Net.Schema.Converters;
using System;
using System.Collections.Generic;
using System.Text;
using Buffer = Gltf.Net.Schema.Buffer;

namespace Gltf.Net
{
    public class Writer
    {
        public readonly GltfObject Gltf;

        public Writer(string generator = null)
        {
            Gltf = new GltfObject()
            {
                Asset = new Asset() { Version = "2.0" },
                Scenes = new List<Scene>(), 
                BufferViews = new List<BufferView>(),
                Buffers = new List<Buffer>(), 
                Accessors = new List<Accessor>(), 
                Meshes = new List<Mesh>(), 
                Nodes = new List<Node>()
            };

            if (generator != null)
                Gltf.Asset.Generator = generator.Sanitized();
        }

        /// <summary>
        /// Individual buffers are combined into a single buffer and the buffer views are
        /// updated with the correct offset.
        /// </summary>
        private void FlattenBuffers()
        {
            // Views and buffers are paired by index, one buffer per view, as AddBufferView creates
            // them. Any other count would break that pairing.
            if (Gltf.Buffers.Count != Gltf.BufferViews.Count)
            {
                throw new InvalidOperationException("Buffers and views are not aligned.");
            }

            var offset = 0;

            // First pass: this only lays out offsets and lengths. It must use the same padding
            // rule as the copy loop below, or the view offsets would not match where the bytes
            // land.
            for (var i = 0; i < Gltf.BufferViews.Count; i++)
            {
                var bufferView = Gltf.BufferViews[i];
                // Every buffer in the list is expected to be a WriteBuffer, because only it
                // carries the component type used for alignment.
                var buffer = Gltf.Buffers[i] as WriteBuffer;

                var componentSize = GetComponentSize(buffer.componentType);
                // Rounds the running offset up to the next multiple of this buffer's component
                // size, so each view starts aligned for its own type. For example, an offset of 6
                // with 4-byte floats gives 4 - 6 % 4 = 2 bytes of padding, so the view starts at
                // 8.
                var padding = componentSize - offset % componentSize;
                // When the offset is already aligned, the formula gives a full component size
                // instead of zero. This resets it so no padding is added.
                if (padding == componentSize) {
                    padding = 0;
                }
                offset += padding;

                // Every view now points at index 0, the single combined buffer that replaces the
                // list at the end of this method.
                bufferView.Buffer = 0;
                bufferView.ByteOffset = offset;

                offset += bufferView.ByteLength;
            }

            // The sized array holds every view plus its padding. The total computed by the first
            // pass is reused here.
            var combinedBuffer = new WriteBuffer(new byte[offset], Accessor.AccessorComponentType.BYTE);

            offset = 0;
            // Second pass: copies the bytes in the same order and with the same padding as the
            // layout pass. Only the padding bytes are filled explicitly.
            foreach (var buf in Gltf.Buffers)
            {
                var buffer = buf as WriteBuffer;

                var componentSize = GetComponentSize(buffer.componentType);
                var padding = componentSize - offset % componentSize;
                if (padding == componentSize) {
                    padding = 0;
                }

                for (var i = 0; i < padding; i++)
                {
                    combinedBuffer.data[offset] = 32;
                    offset++;
                }
                Array.Copy(buffer.data, 0, combinedBuffer.data, offset, buffer.data.Length);
                offset += buffer.data.Length;
            }

            // Leaves exactly one buffer. Because of this, a second export call would find one
            // buffer against many views and throw at the count check above.
            Gltf.Buffers = new List<Buffer>() { combinedBuffer };
        }

        private void FinalizeBuffers(bool createDataUri = true)
        {
            foreach (var buffer in Gltf.Buffers)
            {
                (buffer as WriteBuffer).Apply(createDataUri);
            }
        }

        /// <summary>
        /// Converts the in-memory gltf object to a json string.
        /// </summary>
        /// <param name="prettyPrint">Should the json be formatted?</param>
        /// <returns>A json string of the in-memory gltf object</returns>
        public string ToJson(bool prettyPrint = false)
        {
            this.FinalizeExtensions?.Invoke(this, new EventArgs());
            // Order matters here. Extensions are finalized first so they can still add views.
            // Buffers must be flattened before they are finalized, so the uri and length describe
            // the combined buffer.
            this.FlattenBuffers();
            this.FinalizeBuffers();

            return Serializer.Serialize(Gltf, prettyPrint);
        }

        /// <summary>
        /// Converts the in-memory gltf object to a binary glb array.
        /// </summary>
        /// <returns>A binary glb array of the in-memory gltf object</returns>
        public byte[] ToBinary()
        {
            this.FinalizeExtensions?.Invoke(this, new EventArgs());
            byte[] binChunkHeader = null;
            int binaryPadding = 0;
            this.FlattenBuffers();
            // The binary container carries the bytes in its own chunk, so no data uri is embedded
            // in the JSON.
            this.FinalizeBuffers(false);
            byte[] binBuffer = null;
            // When there are no buffers, no binary chunk is written at all, and both its padding
            // and header stay at zero or null.
            if (Gltf.Buffers.Count > 0)
            {
                // Only 1 buffer is applicable to glb.
                binBuffer = (Gltf.Buffers[0] as WriteBuffer).data;
                // Chunk lengths must be multiples of 4. For example, a 10-byte buffer gets 2 bytes
                // of padding, and the chunk length field records 12.
                var binRemainder = binBuffer.Length % 4;
                binaryPadding = binRemainder > 0 ? 4 - binRemainder : 0;
                // The chunk header is 8 bytes: a 4-byte length followed by a 4-byte chunk type,
                // written in the byte order of BitConverter.
                binChunkHeader = new byte[8];
                Array.Copy(BitConverter.GetBytes(((uint)(binBuffer.Length)) + binaryPadding), 0, binChunkHeader, 0, 4);
                // BIN
                Array.Copy(BitConverter.GetBytes(5130562u), 0, binChunkHeader, 4, 4);
            }


            // Serializing happens after flattening, so the JSON already contains the final view
            // offsets and buffer length.
            var gltf = Serializer.Serialize(Gltf);
            var result = Encoding.UTF8.GetBytes(gltf);

            // Total Chunk length must be a multiple of 4.
            var gltfRemainder = result.Length % 4;
            var gltfPadding = gltfRemainder > 0 ? 4 - gltfRemainder : 0;

            var jsonChunkHeader = new byte[8];
            Array.Copy(BitConverter.GetBytes(((uint)(result.Length)) + gltfPadding), 0, jsonChunkHeader, 0, 4);
            // JSON
            Array.Copy(BitConverter.GetBytes(1313821514u), 0, jsonChunkHeader, 4, 4);

            // The total is a 12-byte file header, the JSON chunk header, the JSON with its
            // padding, and the optional binary chunk header with its bytes and padding. This same
            // value is written into the header's length field.
            var length = 12 + result.Length + gltfPadding + jsonChunkHeader.Length + (binChunkHeader != null ? binChunkHeader.Length : 0) + binaryPadding + (binBuffer != null ? binBuffer.Length : 0);
            var data = new byte[length];
            var pos = 0;
            // glTF
            Array.Copy(BitConverter.GetBytes(1179937895u), 0, data, pos, 4);
            pos += 4;
            // Version
            Array.Copy(BitConverter.GetBytes(2u), 0, data, pos, 4);
            pos += 4;
            // Length
            Array.Copy(BitConverter.GetBytes((uint)length), 0, data, pos, 4);
            pos += 4;

            // Chunk 0 - JSON Header
            Array.Copy(jsonChunkHeader, 0, data, pos, jsonChunkHeader.Length);
            pos += jsonChunkHeader.Length;

            // Chunk 0 - JSON
            Array.Copy(result, 0, data, pos, result.Length);
            pos += result.Length;

            for (var i = 0; i < gltfPadding; i++)
            {
                // The JSON chunk is padded with spaces, which keeps the text valid JSON.
                data[pos] = 0x20;
                pos++;
            }

            if (binChunkHeader != null)
            {
                // Chunk 1 - BIN Header
                Array.Copy(binChunkHeader, 0, data, pos, binChunkHeader.Length);
                pos += binChunkHeader.Length;

                // Chunk 1 - BIN (Optional)
                Array.Copy(binBuffer, 0, data, pos, binBuffer.Length);
                pos += binBuffer.Length;

                // The binary chunk's padding bytes sit after the data. The recorded chunk length
                // includes them.
                for (var i = 0; i < binaryPadding; i++)
                {
                    data[pos] = 0x00;
                    pos++;
                }
            }
            return data;
        }

        internal static int Add<T>(List<T> l, T o)
        {
            l.Add(o);
            // Returns the index of the new item, which other objects use to refer to it. This
            // holds only while items are appended and never removed.
            return l.Count - 1;
        }

        private int AddBuffer(WriteBuffer buffer)
        {
            return Add<Buffer>(Gltf.Buffers, buffer);
        }

        internal int AddBufferView(WriteBuffer buffer, BufferView.BufferViewTarget? target = null)
        {
            // Each view gets its own new buffer whose index matches the view's index.
            // FlattenBuffers relies on that pairing.
            return Add(Gltf.BufferViews, new BufferView()
            {
                Buffer = AddBuffer(buffer), 
                ByteLength = buffer.data.Length,
                Target = target
            });
        }

        private int GetComponentSize(Accessor.AccessorComponentType componentType)
        {
            switch (componentType)
            {
                case Accessor.AccessorComponentType.BYTE:
                    return sizeof(sbyte);
                case Accessor.AccessorComponentType.UNSIGNED_BYTE:
                    return sizeof(byte);
                case Accessor.AccessorComponentType.SHORT:
                    return sizeof(short);
                case Accessor.AccessorComponentType.UNSIGNED_SHORT:
                    return sizeof(ushort);
                case Accessor.AccessorComponentType.UNSIGNED_INT:
                    return sizeof(uint);
                case Accessor.AccessorComponentType.FLOAT:
                    return sizeof(float);
                default:
                    // This throws for any component type not listed here, which also stops
                    // flattening for such a buffer.
                    throw new ArgumentException("Unsupported accessor component type");
            }
        }

        private int GetNumberOfComponents(byte[] data, Accessor.AccessorComponentType componentType)
        {
            // Counts whole components. Trailing bytes that do not fill a component are dropped by
            // integer division.
            return data.Length / GetComponentSize(componentType);
        }

        /// <summary>
        /// Converts a component count into an element count. For example, 9 floats as VEC3 give 3
        /// elements. MAT2 is not handled and falls to the exception.
        /// </summary>
        private int GetNumberOfItems(int componentCount, Accessor.AccessorType type)
        {
            switch (type)
            {
                case Accessor.AccessorType.SCALAR:
                    return componentCount;
                case Accessor.AccessorType.VEC2:
                    return componentCount / 2;
                case Accessor.AccessorType.VEC3:
                    return componentCount / 3;
                case Accessor.AccessorType.VEC4:
                    return componentCount / 4;
                case Accessor.AccessorType.MAT3:
                    return componentCount / 9;
                case Accessor.AccessorType.MAT4:
                    return componentCount / 16;
                default:
                    throw new ArgumentException("Unsupported accessor type");
            }
        }

        private int AddAccessor(byte[] data, Accessor.AccessorComponentType componentType, Accessor.AccessorType type, float[] min = null, float[] max = null, BufferView.BufferViewTarget? target = null, bool normalized = false)
        {
            return Add(Gltf.Accessors, new Accessor()
            {
                ComponentType = componentType,
                Type = type,
                BufferView = AddBufferView(new WriteBuffer(data, componentType), target), 
                Count = GetNumberOfItems(GetNumberOfComponents(data, componentType), type),
                Min = min,
                Max = max,
                Normalized = normalized ? true : (bool?)null
            });
        }

        /// <summary>
        /// Picks the smallest component type that fits every value, and stores each one as the low
        /// bytes of its little-endian int.
        /// </summary>
        private int AddScalarAccessor(int[] data)
        {
            // For an empty array, min stays at int.MaxValue and max at int.MinValue. The first
            // test then passes and the accessor becomes an empty UNSIGNED_BYTE one.
            var max = int.MinValue;
            var min = int.MaxValue;
            for (var i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                {
                    max = data[i];
                }
                if (data[i] < min)
                {
                    min = data[i];
                }
            }
            Accessor.AccessorComponentType componentType;
            // The order of the checks matters. Unsigned ranges are tried before signed ones of the
            // same width, so non-negative data prefers the unsigned type.
            if (min >= 0 && max <= byte.MaxValue)
            {
                componentType = Accessor.AccessorComponentType.UNSIGNED_BYTE;
            }
            else if (min >= sbyte.MinValue && max <= sbyte.MaxValue)
            {
                componentType = Accessor.AccessorComponentType.BYTE;
            }
            else if (min >= 0 && max <= ushort.MaxValue)
            {
                componentType = Accessor.AccessorComponentType.UNSIGNED_SHORT;
            }
            else if (min >= short.MinValue && max <= short.MaxValue)
            {
                componentType = Accessor.AccessorComponentType.SHORT;
            }
            else if (min >= 0)
            {
                componentType = Accessor.AccessorComponentType.UNSIGNED_INT;
            }
            else
            {
                componentType = Accessor.AccessorComponentType.FLOAT;
            }

            var componentSize = GetComponentSize(componentType);
            var resultData = new byte[data.Length * componentSize];
            for (var i = 0; i < data.Length; i++)
            {
                // This copies only the first componentSize bytes of each int. That is correct
                // because the range checks above guarantee the value fits in that width.
                Array.Copy(BitConverter.GetBytes(data[i]), 0, resultData, i * componentSize, componentSize);
            }

            return AddAccessor(resultData, componentType, Accessor.AccessorType.SCALAR, target: BufferView.BufferViewTarget.ELEMENT_ARRAY_BUFFER);
        }

        /// <summary>
        /// Adds a <see cref="Gltf.Net.Schema.Scene"/>. The first scene added will be set as the 
        /// default scene.
        /// </summary>
        /// <param name="scene">A <see cref="Gltf.Net.Schema.Scene"/> to add to the gltf object</param>
        /// <returns>The index of the added scene</returns>
        public int AddScene(Scene scene)
        {
            var result = Add(Gltf.Scenes, scene);
            // Only the first scene becomes the default automatically. Later scenes need
            // SetActiveScene.
            if (result == 0)
            {
                SetActiveScene(0);
            }
            return result;
        }

        /// <summary>
        /// Adds a <see cref="Gltf.Net.Schema.Scene"/> to the Gltf scene array. The first scene added
        /// will be set as the default scene.
        /// </summary>
        /// <param name="name">The name of the scene that will be added</param>
        /// <returns>The index of the added scene</returns>
        public int AddScene(string name = null)
        {
            return AddScene(new Scene() { Name = name });
        }

        /// <summary>
        /// Sets the active scene of the Gltf.
        /// </summary>
        /// <param name="scene">The index of the scene that will be set as active. (Zero-based)</param>
        public void SetActiveScene(int scene)
        {
            // Only the upper bound is checked here. A negative index is not rejected.
            if (scene >= Gltf.Scenes.Count)
            {
                throw new ArgumentException("Attempted to set the active scene to an index greater than the current scene count. Add the scene first.");
            }

            Gltf.Scene = scene;
        }

        /// <summary>
        /// Adds a new <see cref="Gltf.Net.Schema.Node"/> to a specified
        /// <see cref="Gltf.Net.Schema.Scene"/> in the Gltf.
        /// </summary>
        /// <param name="scene">The index of the <see cref="Gltf.Net.Schema.Scene"/> that the new node will be added to</param>
        /// <param name="name">The optional name of the new node</param>
        /// <returns>The index of the added <see cref="Gltf.Net.Schema.Node"/></returns>
        public int AddNodeToScene(int scene = 0, string name = null)
        {
            // Creates the node and appends its index to the scene's root list, creating the list
            // on first use.
            if (scene >= Gltf.Scenes.Count)
            {
                throw new ArgumentException("Attempted to add a node to a scene index that doesn't exist. Add the scene first.");
            }

            var node = new Node()
            {
                Name = name.Sanitized()
            };

            var sceneObj = Gltf.Scenes[scene];
            if (sceneObj.Nodes == null)
            {
                sceneObj.Nodes = new List<int>();
            }
           
            var nodeId = Add(Gltf.Nodes, node);
            sceneObj.Nodes.Add(nodeId);
            return nodeId;
        }

        /// <summary>
        /// Adds a node to a specified scene in the Gltf.
        /// </summary>
        /// <param name="scene">The index of the scene that the node index will be added to. (Zero-based)</param>
        /// <param name="node">The index of the Node that will be added to the scene. (Zero-based)</param>
        /// <returns>The index of the added Node</returns>
        public int AddNodeToScene(int scene, int node)
        {
            if (scene >= Gltf.Scenes.Count)
            {
                throw new ArgumentException("Attempted to add a node to a scene index that doesn't exist. Add the scene first.");
            }

            // The node must already exist. The same index may be added more than once, because the
            // list does not reject duplicates.
            if (node >= Gltf.Nodes.Count)
            {
                throw new ArgumentException("Attempted to add a node to a scene index that doesn't exist. Add the node first.");
            }

            var sceneObj = Gltf.Scenes[scene];
            if (sceneObj.Nodes == null)
            {
                sceneObj.Nodes = new List<int>();
            }

            sceneObj.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Adds the node to a specified scene in the Gltf.
        /// </summary>
        /// <param name="scene">The index of the scene that the node will be added to. (Zero-based)</param>
        /// <param name="node">The node that will be added to the scene.</param>
        /// <returns>The index of the added node</returns>
        public int AddNodeToScene(int scene, Node node)
        {
            // The name is sanitized before the scene check, so the passed node is modified even
            // when this call throws.
            node.Name = node.Name.Sanitized();
            if (scene >= Gltf.Scenes.Count)
            {
                throw new ArgumentException("Attempted to add a node to a scene index that doesn't exist. Add the scene first.");
            }

            var sceneObj = Gltf.Scenes[scene];
            if (sceneObj.Nodes == null)
            {
                sceneObj.Nodes = new List<int>();
            }

            var nodeIdx = Add(Gltf.Nodes, node);
            sceneObj.Nodes.Add(nodeIdx);
            return nodeIdx;
        }

        /// <summary>
        /// Create a node with a transformation that is not part of the scene hierarchy so it will not be rendered.
        /// </summary>
        /// <param name="node">The transformation or null for identity</param>
        /// <returns>The index of the added node to reference as a child to another node</returns>
        public int AddUnreferencedNode(Node node = null)
        {
            // The node is added to the node list but to no scene. It only becomes part of the
            // hierarchy if another node lists it as a child.
            return Add(Gltf.Nodes, node ?? new Node());
        }

        /// <summary>
        /// Adds a node as a child to a specified parent node of the Gltf.
        /// </summary>
        /// <param name="node">The index of the parent node that the new node will be added to</param>
        /// <param name="name">The optional name of the new node</param>
        /// <returns>The index of the added new node</returns>
        public int AddNodeChild(int node, string name = null)
        {
            return AddNodeChild(node, new Node() { Name = name.Sanitized() });
        }

        /// <summary>
        /// Adds a node as a child to a specified node to the Gltf.
        /// </summary>
        /// <param name="node">The index of the parent node of the child node that will be created</param>
        /// <param name="newNode">The node that will be added as a child to the parent node</param>
        /// <returns>The index of the added child node</returns>
        public int AddNodeChild(int node, Node newNode)
        {
            // The parent must already exist. The child is appended after it, so its index is
            // always greater than the parent's.
            if (node >= Gltf.Nodes.Count)
            {
                throw new ArgumentException("Attempted to add a node to a parent that doesn't exist. Add the parent node first.");
            }

            var pnode = Gltf.Nodes[node];
            if (pnode.Children == null)
            {
                pnode.Children = new List<int>();
            }

            var cNode = Add(Gltf.Nodes, newNode);
            pnode.Children.Add(cNode);
            return cNode;
        }

        /// <summary>
        /// Adds an image to the Gltf.
        /// </summary>
        /// <param name="data">The image data as byte array</param>
        /// <param name="mimeType">The mime type of the image</param>
        /// <param name="name">The optional name of the image</param>
        /// <returns>The index of the added image</returns>
        public int AddImage(byte[] data, Image.ImageMimeType mimeType, string name = null)
        {
            if (Gltf.Images == null)
            {
                Gltf.Images = new List<Image>();
            }

            return Add(Gltf.Images, new Image() {
                BufferView = AddBufferView(new WriteBuffer(data, Accessor.AccessorComponentType.BYTE)),
                MimeType = mimeType, 
                Name = name.Sanitized()
            });
        }

        /// <summary>
        /// Adds a texture sampler to the Gltf.
        /// </summary>
        /// <param name="sampler">The texture sampler to add</param>
        /// <returns>The index of the added sampler</returns>
        public int AddTextureSampler(Sampler sampler)
        {
            if (Gltf.Samplers == null)
            {
                Gltf.Samplers = new List<Sampler>();
            }

            return Add(Gltf.Samplers, sampler);
        }

        /// <summary>
        /// Adds a texture to the Gltf.
        /// </summary>
        /// <param name="image">The index of the image used for the texture</param>
        /// <param name="name">The optional name of the texture</param>
        /// <param name="sampler">The optional index of a texture sampler to use for the texture</param>
        /// <returns>The index of the added texture</returns>
        public int AddTexture(int image, string name = null, int? sampler = null)
        {
            if (Gltf.Textures == null)
            {
                Gltf.Textures = new List<Texture>();
            }

            return Add(Gltf.Textures, new Texture()
            {
                Name = name.Sanitized(),
                Sampler = sampler,
                Source = image
            });
        }

        /// <summary>
        /// Adds a material to the Gltf.
        /// </summary>
        /// <param name="material">The material that will be added</param>
        /// <returns>The index of the added material</returns>
        public int AddMaterial(Material material)
        {
            if (Gltf.Materials == null)
            {
                Gltf.Materials = new List<Material>();
            }

            return Add(Gltf.Materials, material);
        }

        /// <summary>
        /// Adds a mesh to the gltf.
        /// </summary>
        /// <param name="indices">An array of vertex indices. (Zero-based)</param>
        /// <param name="vertices">A flattened array of vertex coordinates. Expected coordinate space depends on usage.</param>
        /// <param name="material">The index of the material that should be used for the mesh</param>
        /// <param name="name">The optional name of the mesh</param>
        /// <param name="normals">Optional array of normals. Should be the same length as <paramref name="vertices"/></param>
        /// <param name="vertexColors">Optional array of vertex color data of bytes in the format of RGBA. Should be 1/3 the length of <paramref name="vertices"/></param>
        /// <param name="texCoords">Optional array of texture coordinates that are used to map a texture to the geometry. Should be 2/3 the length of the <paramref name="vertices"/> and expected to have normalized coordinate that is local to the polygon (think UV coordinates)</param>
        /// <returns>The index of the added mesh</returns>
        public int AddMesh(int[] indices, float[] vertices, int? material = null, string name = null, float[] normals = null, byte[] vertexColors = null, float[] texCoords = null)
        {
            return AddMeshInternal(indices, vertices, material, name, normals, vertexColors, texCoords, Mesh.MeshPrimitive.PrimitiveMode.TRIANGLES);
        }

        /// <summary>
        /// Base method that adds a mesh to the Gltf.
        /// </summary>
        /// <param name="indices">An array of vertex indices. (Zero-based)</param>
        /// <param name="vertices">A flattened array of vertex coordinates. Expected coordinate space depends on usage.</param>
        /// <param name="material">The index of the material that should be used for the mesh</param>
        /// <param name="name">The optional name of the mesh</param>
        /// <param name="normals">Optional array of normals. Should be the same length as <paramref name="vertices"/></param>
        /// <param name="vertexColors">Optional array of vertex color data of bytes in the format of RGBA. Should be 1/3 the length of <paramref name="vertices"/></param>
        /// <param name="texCoords">Optional array of texture coordinates that are used to map a texture to the geometry. Should be 2/3 the length of the <paramref name="vertices"/> and expected to have normalized coordinate that is local to the polygon (think UV coordinates)</param>
        /// <param name="mode">Optional primitive mode(e.g. TRIANGLES, POINT, LINE)</param>
        /// <returns>The index of the added mesh</returns>
        private int AddMeshInternal(int[] indices, float[] vertices, int? material = null, string name = null, float[] normals = null, byte[] vertexColors = null, float[] texCoords = null, Mesh.MeshPrimitive.PrimitiveMode mode = Mesh.MeshPrimitive.PrimitiveMode.TRIANGLES)
        {
            // A material index must refer to a material that has already been added. Having no
            // materials at all counts as zero.
            if (material != null && material >= (Gltf.Materials?.Count ?? 0))
            {
                throw new ArgumentException("Attempted to add a mesh with a material that has not yet been added. Add the material first.");
            }

            // Per-axis bounds for POSITION, with vertices read as x, y, z triples. The index
            // modulo 3 picks the axis.
            var min = new Single[] { Single.MaxValue, Single.MaxValue, Single.MaxValue };
            var max = new Single[] { Single.MinValue, Single.MinValue, Single.MinValue };

            for (int i = 0; i < vertices.Length; i++)
            {
                var val = vertices[i];
                var j = i % 3;
                if (val < min[j])
                {
                    min[j] = val;
                }
                if (val > max[j])
                {
                    max[j] = val;
                }
            }

            var primitive = new Mesh.MeshPrimitive()
            {
                Mode = mode,
                Material = material
            };

            // Triangles always get an index accessor. Lines get one only when indices are given.
            // Points and line strips never use indices.
            if (mode == Mesh.MeshPrimitive.PrimitiveMode.TRIANGLES || (mode == Mesh.MeshPrimitive.PrimitiveMode.LINES && indices != null))
            {
                primitive.Indices = AddScalarAccessor(indices);
            }

            primitive.Attributes = new Dictionary<Mesh.MeshPrimitive.PrimitiveAttribute, int>()
            {
                { Mesh.MeshPrimitive.PrimitiveAttribute.POSITION, AddAccessor(vertices.ToByteArray(), Accessor.AccessorComponentType.FLOAT, Accessor.AccessorType.VEC3, min, max) }
            };

            if (normals != null)
            {
                if (normals.Length != vertices.Length)
                {
                    throw new ArgumentException("Normal count did not match vertex count.");
                }
                primitive.Attributes.Add(Mesh.MeshPrimitive.PrimitiveAttribute.NORMAL, AddAccessor(normals.ToByteArray(), Accessor.AccessorComponentType.FLOAT, Accessor.AccessorType.VEC3));
            }

            if (vertexColors != null)
            {
                // Colors are RGBA bytes, 4 per vertex. The check compares vertex counts, so 12
                // floats need 16 color bytes.
                if (vertexColors.Length / 4 != vertices.Length / 3)
                {
                    throw new ArgumentException("Vertex Color count did not match vertex count.");
                }
                // Colors are stored as normalized unsigned bytes, so 255 maps to 1.0.
                primitive.Attributes.Add(Mesh.MeshPrimitive.PrimitiveAttribute.COLOR_0, AddAccessor(vertexColors, Accessor.AccessorComponentType.UNSIGNED_BYTE, Accessor.AccessorType.VEC4, normalized: true));
            }

            if (texCoords != null)
            {
                // UVs are 2 floats per vertex. For example, 12 position floats need 8 texture
                // coordinate floats.
                if (texCoords.Length / 2 != vertices.Length / 3)
                {
                    throw new ArgumentException("Texture coordinate count did not match vertex count.");
                }
                primitive.Attributes.Add(Mesh.MeshPrimitive.PrimitiveAttribute.TEXCOORD_0, AddAccessor(texCoords.ToByteArray(), Accessor.AccessorComponentType.FLOAT, Accessor.AccessorType.VEC2));
            }

            return Add(Gltf.Meshes, new Mesh()
            {
                Name = name.Sanitized(),
                Primitives = new List<Mesh.MeshPrimitive>()
                    {
                        primitive
                    }
            });

        }

        public int AddPointCloudMesh(float[] vertices, int? material = null, string name = null, byte[] vertexColors = null, float[] normals = null)
        {
            return AddMeshInternal(null, vertices, material, name, normals, vertexColors, null, Mesh.MeshPrimitive.PrimitiveMode.POINTS);
        }

        public int AddPolylineMesh(float[] vertices, int? material, string name = null, byte[] vertexColors = null)
        {
            return AddMeshInternal(null, vertices, material, name, null, vertexColors, null, Mesh.MeshPrimitive.PrimitiveMode.LINE_STRIP);
        }

        /// <summary>
        /// Passes null indices, so the lines are drawn from consecutive vertex pairs.
        /// </summary>
        public int AddLinesMesh(float[] vertices, int? material, string name = null, byte[] vertexColors = null)
        {
            return AddLinesMesh(vertices, null, material, name, vertexColors);
        }


        public int AddLinesMesh(float[] vertices, int[] indices, int? material, string name = null, byte[] vertexColors = null)
        {
            return AddMeshInternal(indices, vertices, material, name, null, vertexColors, null, Mesh.MeshPrimitive.PrimitiveMode.LINES);
        }

        /// <summary>
        /// Adds a mesh to node in the Gltf scene hierarchy with identity transformation.
        /// </summary>
        /// <param name="node">The index of the node that the mesh will be added to as a child</param>
        /// <param name="mesh">The index of the mesh to add to the node</param>
        /// <returns>The index of the node that the mesh was added to</returns>
        public int AddMeshNode(int node, int mesh)
        {
            // Only the parent index is checked. The mesh index is not validated.
            if (node >= Gltf.Nodes.Count)
            {
                throw new ArgumentException("Node parent index exceeded node count");
            }

            var newNode = Add(Gltf.Nodes, new Node()
            {
                Mesh = mesh
            });

            var pnode = Gltf.Nodes[node];
            if (pnode.Children == null)
            {
                pnode.Children = new List<int>();
            }
            pnode.Children.Add(newNode);
            return newNode;
        }

        /// <summary>
        /// Adds a mesh to the default Gltf scene with and identity transformation.
        /// </summary>
        /// <param name="mesh">The index of the mesh to add</param>
        /// <param name="scene">The optional index of the scene that the api will add the mesh to</param>
        /// <param name="name">The optional name of the node that the mesh will be attached to</param>
        /// <returns>The index of the node that the mesh was added to</returns>
        public int AddMeshNodeToScene(int mesh, int scene = 0, string name = null)
        {
            // Creates a new root node in the scene and attaches the mesh to it. The returned value
            // is the node index, not the mesh index.
            var nodeIndex = AddNodeToScene(scene, name);
            Gltf.Nodes[nodeIndex].Mesh = mesh;
            return nodeIndex;
        }

        /// <summary>
        /// This function allows the consumer to specify extensions that are correctly serialized by the framework.
        /// </summary>
        /// <param name="extensionName">The name of the extension that will be added (the name specified in the extension schema)</param>
        /// <param name="extension">The extension value as a <see cref="Gltf.Net.Schema.Unknown"/>. The value does not need to specify a name.</param>
        /// <param name="isRequired">Indicates if the extension is required to consume the glTF.</param>
        public void AddExtension(string extensionName, Unknown extension, bool isRequired)
        {
            AddExtensionUsed(extensionName, isRequired);
            
            if (Gltf.Extensions == null)
            {
                Gltf.Extensions = new Dictionary<string, Unknown>();
            }
            // A second call with the same name replaces the earlier value.
            Gltf.Extensions[extensionName] = extension;
        }
       
        /// <summary>
        /// This function allows the consumer to indicate that an extension is used.  
        /// Even though the consumer does not technically need to call this function, it is recommended as
        /// it is good to indicate what extensions your glTF uses.
        /// </summary>
        /// <param name="extensionName">The name of the extension that will be added (the name specified in the extension schema)</param>
        /// <param name="isRequired">Indicates if the extension is required to consume the glTF.</param>
        public void AddExtensionUsed(string extensionName, bool isRequired)
        {
            if (Gltf.ExtensionsUsed == null)
            {
                Gltf.ExtensionsUsed = new HashSet<string>();
            }
            // The sets ignore duplicates, so repeated calls are harmless. A required extension is
            // always also listed as used.
            Gltf.ExtensionsUsed.Add(extensionName);
            
            if (isRequired)
            {
                if (Gltf.ExtensionsRequired == null)
                {
                    Gltf.ExtensionsRequired = new HashSet<string>();
                }
                Gltf.ExtensionsRequired.Add(extensionName);
            }
        }

        /// <summary>
        /// Event that will be invoked when a call to one of the export functions
        /// executes.  This is a good opportunity to finalize extensions.
        /// </summary>
        public event EventHandler FinalizeExtensions;
    }
}
