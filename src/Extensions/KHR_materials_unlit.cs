/*
 * Carries only the extension name; the extension object has no fields.
 */
using Newtonsoft.Json;

namespace Gltf.Net.Extensions
{
    public class KHR_materials_unlit
    {
        [JsonIgnore]
        public const string EXTENSION_NAME = "KHR_materials_unlit";
    }
}
