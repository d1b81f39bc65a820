/*
 * Loads a small glTF model from the output directory through PQGLTFLoader and checks the node
 * hierarchy, PQVariable IDs and types, positions and material colours. Load shows that the async
 * import calls back only once a frame runs. A GLB built in memory by SharpGLTF must give the same
 * nodes. PQMessageCenter queues JSON messages in AddMsg and applies them in InvokeMsg, and the
 * tests check moves, colours, unknown IDs and malformed input.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using RalvoLiaGLTFLoader;
using Siccity.GLTFUtility;
using UnityEngine;
using Xunit;

// The engine stand-in's frame loop is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PQApplication.Tests
{
    /// <summary>
    /// The model side of 005: PQGLTFLoader on a small .gltf whose nodes carry ElementIDs in their
    /// extras, and PQMessageCenter applying messages to the elements it finds.
    /// </summary>
    public class PQModelTests
    {
        static readonly string ModelPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "model.gltf");

        static GameObject Load()
        {
            GameObject root = null;
            PQGLTFLoader.PQImportGLTFAsync(ModelPath, new ImportSettings(), (result, clips) => root = result);
            // Still null right after the call, so the callback does not run synchronously.
            Assert.Null(root);
            // Running one frame completes the import and invokes the callback.
            StandInHost.RunFrame();
            Assert.NotNull(root);
            return root;
        }

        static Transform Child(Transform parent, string name)
        {
            // Single fails unless exactly one direct child has that name.
            return parent.Cast<Transform>().Single(t => t.name == name);
        }

        static void AssertVariable(Transform obj, int elementID, int dataType)
        {
            PQVariable variable = obj.GetComponent<PQVariable>();
            Assert.Equal(elementID, variable.ElementID);
            Assert.Equal(dataType, variable.RoDataType);
        }

        static void AssertNodes(GameObject root)
        {
            Transform baseObj = Child(root.transform, "Base");
            Transform arm = Child(baseObj, "Arm");
            AssertVariable(baseObj, 1, 0);
            AssertVariable(arm, 2, 1);
            AssertVariable(Child(arm, "Gripper"), 3, 1);
            AssertVariable(Child(root.transform, "Conveyor"), 10, 2);
            // A node without an ElementID gets no PQVariable.
            Assert.Null(Child(root.transform, "Label").GetComponent<PQVariable>());
            Assert.Equal(1.5f, arm.localPosition.y);
            Assert.Equal(0.5f, arm.GetComponent<MeshRenderer>().materials[0].color.g);
        }

        [Fact]
        public void LoaderCallsBackOnALaterFrameWithTheElementIDs()
        {
            AssertNodes(Load());
        }

        [Fact]
        public void LoaderReadsAGlbFromBytes()
        {
            var glb = new MemoryStream();
            // Converts the same model to binary GLB in memory, so both load paths must give
            // identical nodes.
            SharpGLTF.Schema2.ModelRoot.Load(ModelPath).WriteGLB(glb);
            AnimationClip[] clips;
            AssertNodes(PQGLTFLoader.PQLoadFromBytes(glb.ToArray(), new ImportSettings(), out clips));
        }

        [Fact]
        public void MessagesMoveAndColourTheElementsFoundUnderTheRoot()
        {
            GameObject root = Load();
            Transform baseObj = Child(root.transform, "Base");
            Transform arm = Child(baseObj, "Arm");
            Transform gripper = Child(arm, "Gripper");
            Transform conveyor = Child(root.transform, "Conveyor");
            var center = new PQMessageCenter { RootGameObj = root };

            // Element 99 matches no node and is skipped; rotations are read in x, y, z, w order.
            center.AddMsg("{\"positions\":[{\"elemID\":2,\"translation\":[1,2,3],\"rotation\":[0,0,0,1]},{\"elemID\":10,\"translation\":[5,0,-1],\"rotation\":[0,1,0,0]},{\"elemID\":99,\"translation\":[9,9,9],\"rotation\":[0,0,0,1]}]," +
                          "\"colors\":[{\"elemID\":1,\"color\":[1,0,0,1]},{\"elemID\":3,\"color\":[0,1,0,1]}]}");
            // AddMsg only queues the message, and nothing moves until InvokeMsg runs.
            Assert.Equal(1.5f, arm.localPosition.y);
            center.InvokeMsg();

            Assert.Equal(new[] { 1f, 2f, 3f }, new[] { arm.localPosition.x, arm.localPosition.y, arm.localPosition.z });
            Assert.Equal(1f, arm.localRotation.w);
            Assert.Equal(new[] { 5f, 0f, -1f }, new[] { conveyor.localPosition.x, conveyor.localPosition.y, conveyor.localPosition.z });
            Assert.Equal(1f, conveyor.localRotation.y);
            Assert.Equal(new Color(1, 0, 0, 1), baseObj.GetComponent<MeshRenderer>().materials[0].color);
            // The Gripper is below the grandchildren, where the search does not reach.
            Assert.Equal(new Color(1, 0.5f, 0, 1), gripper.GetComponent<MeshRenderer>().materials[0].color);
            Assert.Equal(0.5f, gripper.localPosition.y);
        }

        [Fact]
        public void MalformedMessageThrowsAndIsNotQueued()
        {
            GameObject root = Load();
            Transform conveyor = Child(root.transform, "Conveyor");
            var center = new PQMessageCenter { RootGameObj = root };
            // Truncated JSON and a string where an array belongs both throw from AddMsg.
            Assert.ThrowsAny<JsonException>(() => center.AddMsg("{\"positions\":[{\"elemID\":10,\"translation\":[7,7,7]"));
            Assert.ThrowsAny<JsonException>(() => center.AddMsg("{\"positions\":[{\"elemID\":10,\"translation\":\"far\"}]}"));
            center.InvokeMsg();
            // The conveyor keeps its loaded x of 4, so neither failed message was queued.
            Assert.Equal(4f, conveyor.localPosition.x);
        }

        [Fact]
        public void ConvertersReadTheMessageArrays()
        {
            // Arrays map in order onto x, y, z for translation and x, y, z, w for rotation.
            var pos = JsonConvert.DeserializeObject<PQObjectPos>("{\"elemID\":7,\"translation\":[1.5,-2,3.25],\"rotation\":[0.5,0.5,0.5,0.5]}");
            Assert.Equal(7, pos.elemID);
            Assert.Equal(new[] { 1.5f, -2f, 3.25f }, new[] { pos.translation.x, pos.translation.y, pos.translation.z });
            Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f }, new[] { pos.rotation.x, pos.rotation.y, pos.rotation.z, pos.rotation.w });
            var color = JsonConvert.DeserializeObject<PQObjectColor>("{\"elemID\":8,\"color\":[0.1,0.2,0.3,0.4]}");
            Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0.4f), color.color);
            // A missing rotation leaves the identity quaternion.
            Assert.Equal(Quaternion.identity.w, JsonConvert.DeserializeObject<PQObjectPos>("{\"elemID\":1}").rotation.w);
        }
    }
}
