/*
 * A Buffer subtype that carries raw bytes and their component type for writing. Both fields are
 * excluded from JSON, so only the base Buffer members are written, after Apply fills in ByteLength
 * and, on request, Uri.
 */
using System;
using Newtonsoft.Json;

namespace Gltf.Net.Schema
{
    // Hidden implementation of Buffer
    class WriteBuffer : Buffer
    {
        [JsonIgnore]
        internal readonly byte[] data;
        [JsonIgnore]
        internal readonly Accessor.AccessorComponentType componentType;

        internal WriteBuffer(byte[] raw, Accessor.AccessorComponentType type)
        {
            this.data = raw;
            this.componentType = type;
        }

        /// <summary>
        /// Sets ByteLength from data.Length and, when createDataUri is true, embeds the bytes in
        /// Uri. Once Uri has been set, a second call throws.
        /// </summary>
        internal void Apply(bool createDataUri)
        {
            // Only allow buffer to be finalized once
            if(Uri != null)
            {
                throw new InvalidOperationException("Buffer has already been finalized");
            }
            // Update write-only data
            ByteLength = data.Length;
            // Update datauri
            if(createDataUri)
            {
                Uri = CreateDataUri(data);
            }
        }

        private static string CreateDataUri(byte[] data)
        {
            // Three bytes 1, 2, 3 give "data:application/octet-stream;base64,AQID".
            return "data:application/octet-stream;base64," + Convert.ToBase64String(data);
        }
    }
}
