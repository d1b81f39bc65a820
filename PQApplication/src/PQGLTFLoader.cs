using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using Siccity.GLTFUtility;
using UnityEngine;

namespace RalvoLiaGLTFLoader
{
    /// <summary>
    /// Loads a model through GLTFUtility's Importer, then gives every node whose glTF extras hold
    /// ElementID (and RoDataType) a PQVariable with those values, so that PQMessageCenter can find
    /// the elements that messages name.
    /// </summary>
    public static class PQGLTFLoader
    {
        /// <summary>
        /// onFinished is called as the Importer calls back, on a later frame, after the PQVariables
        /// are attached.
        /// </summary>
        public static void PQImportGLTFAsync(string filepath, ImportSettings importSettings, Action<GameObject, AnimationClip[]> onFinished)
        {
            JObject gltf = JObject.Parse(File.ReadAllText(filepath));
            Importer.ImportGLTFAsync(filepath, importSettings, (result, clips) =>
            {
                AddVariables(gltf, result);
                onFinished(result, clips);
            });
        }

        /// <summary>Loads a .glb held in memory.</summary>
        public static GameObject PQLoadFromBytes(byte[] bytes, ImportSettings importSettings, out AnimationClip[] clips)
        {
            GameObject result = Importer.LoadFromBytes(bytes, importSettings, out clips);
            // A .glb starts with a 12-byte header, then the JSON chunk: its length, its type, its text.
            int jsonLength = BitConverter.ToInt32(bytes, 12);
            AddVariables(JObject.Parse(Encoding.UTF8.GetString(bytes, 20, jsonLength)), result);
            return result;
        }

        /// <summary>The Importer makes one object per node, children in the order the glTF lists them.</summary>
        static void AddVariables(JObject gltf, GameObject root)
        {
            JArray nodes = (JArray)gltf["nodes"];
            JToken scene = gltf["scenes"][(int?)gltf["scene"] ?? 0];
            int i = 0;
            foreach (JToken index in scene["nodes"])
            {
                AddVariables(nodes, (int)index, root.transform.GetChild(i++));
            }
        }

        static void AddVariables(JArray nodes, int index, Transform obj)
        {
            JToken node = nodes[index];
            JToken extras = node["extras"];
            if (extras != null && extras["ElementID"] != null)
            {
                PQVariable variable = obj.gameObject.AddComponent<PQVariable>();
                variable.ElementID = (int)extras["ElementID"];
                variable.RoDataType = (int?)extras["RoDataType"] ?? 0;
            }
            if (node["children"] != null)
            {
                int i = 0;
                foreach (JToken child in node["children"])
                {
                    AddVariables(nodes, (int)child, obj.GetChild(i++));
                }
            }
        }
    }
}
