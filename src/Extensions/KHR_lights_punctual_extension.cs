/*
 * Lets a Writer attach punctual lights to new scene nodes. Light definitions are collected per
 * writer in a static dictionary. The first light added for a writer subscribes FinalizeWrite to
 * its FinalizeExtensions event. FinalizeWrite later moves the collected list into the document's
 * root extensions and clears the entry. Each light node stores only the index of its definition in
 * that list.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Gltf.Net.Schema;
using Gltf.Net.Schema.Converters;


namespace Gltf.Net.Extensions
{
    public static class KHR_lights_punctual_extension
    {
        /// <summary>
        /// Serialized as {"lights": [...]}; AddLight returns the new entry's position, which nodes
        /// use as their reference.
        /// </summary>
        private class LightList
        {
            [JsonProperty("lights")]
            public List<KHR_lights_punctual> Lights = new List<KHR_lights_punctual>();

            public int AddLight(KHR_lights_punctual light)
            {
                Lights.Add(light);
                return Lights.Count - 1;
            }
        }

        private class LightReference
        {
            [JsonProperty("light")]
            public int Light;
        }

        /// <summary>
        /// Shared across all writers; an entry lives from a writer's first light until its
        /// finalization.
        /// </summary>
        private static Dictionary<Writer, LightList> writerData = new Dictionary<Writer, LightList>();

        private static void FinalizeWrite(object sender, System.EventArgs args)
        {
            Writer writer = sender as Writer;
            if (writer == null)
            {
                throw new System.ArgumentNullException("Expected writer as the object from FinalizeExtensions");
            }
            //Remove the event to finalize and remove the writer data
            writer.FinalizeExtensions -= FinalizeWrite;
            // The entry is removed before the extension is added, so lights added after
            // finalization start a new list and a new subscription.
            LightList list = writerData[writer];
            writerData.Remove(writer);

            writer.AddExtension(KHR_lights_punctual.EXTENSION_NAME, Unknown.FromObject(list), false);
        }

        private static int AddLightDefinition(this Writer writer, KHR_lights_punctual light)
        {
            if (!writerData.ContainsKey(writer))
            {
                writerData.Add(writer, new LightList());
                writer.FinalizeExtensions += FinalizeWrite;
            }
            return writerData[writer].AddLight(light);
        }

        public static int AddLightToNode(this Writer writer, KHR_lights_punctual definition, int parent, Vec3 translation = null, Vec4 rotation = null, Vec3 scale = null, Matrix4 matrix = null)
        {
            // Only the upper bound is checked; the parent must already be a node in the document.
            if (parent >= writer.Gltf.Nodes.Count)
            {
                throw new System.ArgumentException("Attempted to add a node to a parent that doesn't exist. Add the parent node first.");
            }
            //Add the definition, find the index
            int definitionIndex = writer.AddLightDefinition(definition);
            //Add the node
            writer.Gltf.Nodes.Add(new Node()
            {
                Extensions = new Dictionary<string, Unknown>()
                {
                    {
                        KHR_lights_punctual.EXTENSION_NAME, Unknown.FromObject(new LightReference()
                        {
                            Light = definitionIndex
                        })
                    }
                },
                Translation = translation,
                Rotation = rotation,
                Scale = scale,
                Matrix = matrix
            });
            // The new node was appended last, so its index is the count minus one; the parent's
            // children list is created if absent.
            int index = writer.Gltf.Nodes.Count - 1;
            var parentNode = writer.Gltf.Nodes[parent];
            if (parentNode.Children == null)
            {
                parentNode.Children = new List<int>();
            }
            parentNode.Children.Add(index);
            return index;
        }
    }
}
