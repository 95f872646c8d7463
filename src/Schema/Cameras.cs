/*
 * Models a glTF camera as a type tag plus one of two projection blocks, perspective or
 * orthographic. Each Camera constructor sets the tag, fills the matching block and sets the other
 * to null. The serializer skips nulls, so only the block the tag names is written. Names pass
 * through Sanitized, which replaces non-ASCII runs with hyphens.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Gltf.Net.Schema
{
    /// <summary>
    /// If a field marked Required.Always is absent from the input, deserialization throws.
    /// </summary>
    public class PerspectiveCameraData
    {
        [JsonProperty("yfov", Required = Required.Always)]
        public float? YFov;

        [JsonProperty("znear", Required = Required.Always)]
        public float? ZNear;

        [JsonProperty("aspectRatio")]
        public float? AspectRatio;

        [JsonProperty("zfar")]
        public float? ZFar;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }

    public class OrthographicCameraData
    {
        [JsonProperty("xmag", Required = Required.Always)]
        public float? XMag;

        [JsonProperty("ymag", Required = Required.Always)]
        public float? YMag;

        [JsonProperty("zfar", Required = Required.Always)]
        public float? ZFar;

        [JsonProperty("znear", Required = Required.Always)]
        public float? ZNear;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;
    }


    public class Camera
    {
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("type", Required = Required.Always)]
        public CameraType Type;

        [JsonProperty("orthographic")]
        public OrthographicCameraData Orthographic;

        [JsonProperty("perspective")]
        public PerspectiveCameraData Perspective;

        [JsonProperty("extensions")]
        public Dictionary<string, Unknown> Extensions;

        [JsonProperty("extras")]
        public Dictionary<string, Unknown> Extras;

        /// <summary>
        /// Builds a perspective camera. A null name stays null, and "Kaméra" becomes "Kam-ra".
        /// </summary>
        public Camera(string name, PerspectiveCameraData perspective)
        {
            this.Type = CameraType.perspective;
            this.Name = name.Sanitized();
            this.Perspective = perspective;
            this.Orthographic = null;
        }

        /// <summary>
        /// Builds an orthographic camera and sets the perspective block to null, so that block is
        /// left out of the written JSON.
        /// </summary>
        public Camera(string name, OrthographicCameraData orthographic)
        {
            this.Type = CameraType.orthographic;
            this.Name = name.Sanitized();
            this.Perspective = null;
            this.Orthographic = orthographic;
        }
    }

}
