// Stand-in for Siccity.GLTFUtility (a glTF importer for Unity that no registry serves): the
// importer and JSON converters that 005's scripts call, handing the glTF reading on to
// SharpGLTF.Core. Each glTF node becomes a GameObject with its name and local translation and
// rotation; a node with a mesh gets a MeshRenderer with one Material of its base colour per
// primitive.
using System;
using System.IO;
using System.Linq;
using SharpGLTF.Schema2;
using UnityEngine;

namespace Siccity.GLTFUtility
{
    public class ImportSettings
    {
        public bool useLegacyClips;
    }

    public static class Importer
    {
        /// <summary>Loads on a later frame, on the main thread (StandInHost.RunFrame), then calls onFinished.</summary>
        public static void ImportGLTFAsync(string filepath, ImportSettings importSettings, Action<GameObject, AnimationClip[]> onFinished)
        {
            StandInHost.Post(() => onFinished(Build(ModelRoot.Load(filepath, Settings()), Path.GetFileNameWithoutExtension(filepath)), new AnimationClip[0]));
        }

        public static void ImportGLBAsync(string filepath, ImportSettings importSettings, Action<GameObject, AnimationClip[]> onFinished)
        {
            StandInHost.Post(() =>
            {
                using (FileStream stream = File.OpenRead(filepath))
                    onFinished(Build(ModelRoot.ReadGLB(stream, Settings()), Path.GetFileNameWithoutExtension(filepath)), new AnimationClip[0]);
            });
        }

        /// <summary>Loads a .glb held in memory.</summary>
        public static GameObject LoadFromBytes(byte[] bytes, ImportSettings importSettings, out AnimationClip[] animations)
        {
            animations = new AnimationClip[0];
            return Build(ModelRoot.ParseGLB(new ArraySegment<byte>(bytes), Settings()), "GLTF");
        }

        static ReadSettings Settings()
        {
            return new ReadSettings { Validation = SharpGLTF.Validation.ValidationMode.Skip };
        }

        static GameObject Build(ModelRoot model, string name)
        {
            var root = new GameObject(name);
            foreach (Node node in model.DefaultScene.VisualChildren)
                Add(node, root.transform);
            return root;
        }

        static void Add(Node node, Transform parent)
        {
            var obj = new GameObject(node.Name ?? "Node");
            obj.transform.SetParent(parent);
            var local = node.LocalTransform;
            obj.transform.localPosition = new Vector3(local.Translation.X, local.Translation.Y, local.Translation.Z);
            obj.transform.localRotation = new UnityEngine.Quaternion(local.Rotation.X, local.Rotation.Y, local.Rotation.Z, local.Rotation.W);
            if (node.Mesh != null)
            {
                obj.AddComponent<MeshRenderer>().materials = node.Mesh.Primitives.Select(p =>
                {
                    var color = p.Material == null ? System.Numerics.Vector4.One : p.Material.FindChannel("BaseColor")?.Color ?? System.Numerics.Vector4.One;
                    return new UnityEngine.Material { name = p.Material?.Name, color = new Color(color.X, color.Y, color.Z, color.W) };
                }).ToArray();
            }
            foreach (Node child in node.VisualChildren)
                Add(child, obj.transform);
        }
    }
}
