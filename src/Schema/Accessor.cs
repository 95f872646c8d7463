// ReSharper disable InconsistentNaming
namespace Gltf.Net.Schema
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    /// <summary>
    /// A typed view into a bufferView.  A bufferView contains raw binary data.  An accessor provides a typed view into a bufferView or a subset of a bufferView similar to how WebGL's vertexAttribPointer() defines an attribute in a buffer.
    /// </summary>
    public class Accessor
    {
        /// <summary/>
        public enum AccessorComponentType
        {
            /// <summary/>
            BYTE = 5120,
            
            /// <summary/>
            UNSIGNED_BYTE = 5121,
            
            /// <summary/>
            SHORT = 5122,
            
            /// <summary/>
            UNSIGNED_SHORT = 5123,

            /// <summary/>
            UNSIGNED_INT = 5125,

            /// <summary/>
            FLOAT = 5126
        }

        /// <summary>
        /// Specifies if the attribute is a scalar, vector, or matrix.
        /// </summary>
        /// <remarks>
        /// Specified types are multiplicative identity.  Specified type is purely informal and not strictly enforced.
        /// </remarks>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum AccessorType
        {
            /// <summary/>
            SCALAR = 1,
            
            /// <summary/>
            VEC2 = 2,
            
            /// <summary/>
            VEC3 = 3,
            
            /// <summary/>
            VEC4 = 4,
            
            /// <summary/>
            MAT2 = 5,
            
            /// <summary/>
            MAT3 = 9,
            
            /// <summary/>
            MAT4 = 16
        }
        
        /// <summary>
        /// Gets or sets integer datatype of the vertex attribute components.  This can be restricted by each extention.
        /// </summary>
        /// <remarks>
        /// These enum values are modeled after WebGL constants.
        /// </remarks>
        [JsonProperty("componentType", Required = Required.Always)]
        public AccessorComponentType ComponentType;

        /// <summary>
        /// Gets or sets number of attributes in the buffered view.
        /// </summary>
        [JsonProperty("count", Required = Required.Always)]
        public int Count;

        /// <summary>
        /// Gets or sets specifies if the attribute is a scalar, vector, or matrix.
        /// </summary>
        /// <remarks>
        /// Specified types are multiplicative identity.  Specified type is purely informal and not strictly enforced.
        /// </remarks>
        [JsonProperty("type", Required = Required.Always)]
        public AccessorType Type;

        /// <summary>
        /// Gets or sets the index of the bufferView. When not defined, accessor must be initialized with zeros and sparse property or extensions could override zeros with actual values.
        /// </summary>
        [JsonProperty("bufferView")]
        public int? BufferView;

        /// <summary>
        /// Gets or sets the offset relative to the start of the bufferView in bytes. Must be a multiple of the size of the component datatype.
        /// </summary>
        [JsonProperty("byteOffset")]
        public int? ByteOffset;

        /// <summary>
        /// Gets or sets sparse storage of attributes that deviate from their initialization value.
        /// </summary>
        [JsonProperty("sparse")]
        public SparseAccessor Sparse;

        /// <summary>
        /// Gets or sets minimum value of each component in this attribute.
        /// </summary>
        [JsonProperty("min")]
        public float[] Min;

        /// <summary>
        /// Gets or sets maximum value of each component in this attribute.
        /// </summary>
        [JsonProperty("max")]
        public float[] Max;

        /// <summary>
        /// Gets or sets specifies whether integer data values are normalized before usage.
        /// </summary>
        [JsonProperty("normalized")]
        public bool? Normalized;

        /// <summary>
        /// Gets or sets dictionary object with .extension-specific objects.
        /// </summary>
        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        /// <summary>
        /// Gets or sets dictionary object with .application-specific objects.
        /// </summary>
        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
        
        /// <summary>
        /// Sparse storage of attributes that deviate from their initialization value.
        /// </summary>
        public class SparseAccessor
        {
            /// <summary>
            /// Gets or sets number of entries stored in the sparse array.
            /// </summary>
            [JsonProperty("count", Required = Required.Always)]
            public int? Count;

            /// <summary>
            /// Gets or sets index array of size count that points to those accessor attributes that deviate from their initialization value. Indices must strictly increase.
            /// </summary>
            [JsonProperty("indices", Required = Required.Always)]
            public SparseIndices Indices;

            /// <summary>
            /// Gets or sets array of size count times number of components, storing the displaced accessor attributes pointed by indices. Substituted values must have the same componentType and number of components as the base accessor.
            /// </summary>
            [JsonProperty("values", Required = Required.Always)]
            public SparseValues Values;

            /// <summary>
            /// Array of size <c>accessor.sparse.count</c> times number of components storing the displaced accessor attributes pointed by <c>accessor.sparse.indices</c>.
            /// </summary>
            public class SparseValues
            {
                /// <summary>
                /// Gets or sets the index of the bufferView with sparse values. Referenced bufferView can't have ARRAY_BUFFER or ELEMENT_ARRAY_BUFFER target.
                /// </summary>
                [JsonProperty("bufferView", Required = Required.Always)]
                public int? BufferView;

                /// <summary>
                /// Gets or sets the offset relative to the start of the bufferView in bytes.  Must be aligned.
                /// </summary>
                [JsonProperty("byteOffset")]
                public int? ByteOffset;
            }

            /// <summary>
            /// Index array of size <c>accessor.sparse.count</c> times number of components storing the indices of those attributes that deviate from their initialization value.
            /// </summary>
            public class SparseIndices
            {
                /// <summary>
                /// Gets or sets the index of the bufferView with sparse indices. Referenced bufferView can't have ARRAY_BUFFER or ELEMENT_ARRAY_BUFFER target.
                /// </summary>
                [JsonProperty("bufferView", Required = Required.Always)]
                public int? BufferView;

                /// <summary>
                /// Gets or sets the indices data type.
                /// </summary>
                [JsonProperty("componentType", Required = Required.Always)]
                public AccessorComponentType ComponentType;

                /// <summary>
                /// Gets or sets the offset relative to the start of the bufferView in bytes.  Must be aligned.
                /// </summary>
                [JsonProperty("byteOffset")]
                public int? ByteOffset;
            }
        }
    }
}
