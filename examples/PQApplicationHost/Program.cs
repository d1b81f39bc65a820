// The host of 005's scripts, doing the Unity player's part and no more: it builds the scene
// objects the scripts look up, hands its command line on (-ConnectIP, -ConnectTopic,
// -MonitorTitle), calls Start once and Update every frame, runs the engine stand-in's frame work,
// turns what it reads on standard input into Unity's input and prints what changed.
//
// Input, one command a line:
//   esc                      the Escape key
//   rdrag DX DY              right button held, the mouse moved by DX, DY (Mouse X / Mouse Y axes)
//   wheel D                  the scroll wheel turned by D (Mouse ScrollWheel axis)
//   mdown X Y | mmove X Y | mup X Y   middle button pressed, dragged, released at pixel X, Y
//   view top|front|left|right|back    the preset view buttons
//   load URL                 PQApplication.LoadAssetsFromServer(URL, "Scene.glb")
// STREAMING_ASSETS in the environment names another StreamingAssets folder.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace PQApplicationHost
{
    static class Program
    {
        static readonly List<GameObject> behaviours = new List<GameObject>();
        static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
        static PQApplication app;
        static PQViewController views;
        static int elementCount;

        static int Main(string[] args)
        {
            string assets = Environment.GetEnvironmentVariable("STREAMING_ASSETS");
            if (!string.IsNullOrEmpty(assets))
                Application.streamingAssetsPath = assets;
            BuildScene();

            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            Send("Start");
            Report();
            while (!StandInHost.QuitRequested && !lines.IsCompleted)
            {
                string line;
                if (lines.TryTake(out line, 50))
                {
                    Console.WriteLine("> " + line);
                    Apply(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                }
                Send("Update");
                StandInHost.RunFrame();
                ClearFrameInput();
                Report();
            }
            Send("OnDestroy");
            Console.WriteLine("quit");
            return 0;
        }

        static GameObject Add(string name, Transform parent)
        {
            var obj = new GameObject(name);
            obj.transform.SetParent(parent);
            return obj;
        }

        static void BuildScene()
        {
            Transform status = Add("Status", new GameObject("Canvas").transform).transform;
            foreach (string image in new[] { "LoadStatusImg", "LoadStatusWImg", "ComuStatusImg", "ComuStatusWImg" })
                Add(image, status);
            Add("StatusLog", status).AddComponent<Text>();
            Add("Text", Add("Title", GameObject.Find("Canvas").transform).transform).AddComponent<Text>();

            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.rotation = Quaternion.Euler(30, 0, 0);
            camera.transform.position = camera.transform.rotation * new Vector3(0, 0, -10);
            camera.AddComponent<CameraController>().CenObj = new GameObject("CameraCenter").transform;

            var viewButtons = new GameObject("Views");
            views = viewButtons.AddComponent<PQViewController>();
            var appObject = new GameObject("App");
            app = appObject.AddComponent<PQApplication>();
            behaviours.AddRange(new[] { camera, viewButtons, appObject });
        }

        /// <summary>Calls a message on every script, as the player does; an exception is logged and the frame goes on.</summary>
        static void Send(string message)
        {
            foreach (GameObject obj in behaviours)
            {
                try
                {
                    obj.SendMessage(message);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[Exception] " + obj.name + "." + message + ": " + e.GetType().Name + ": " + e.Message);
                }
            }
        }

        static float F(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

        static void Apply(string[] words)
        {
            if (words.Length == 0)
                return;
            switch (words[0])
            {
                case "esc":
                    Input.keysDown.Add(KeyCode.Escape);
                    break;
                case "rdrag":
                    Input.mouseHeld[1] = true;
                    Input.axes["Mouse X"] = F(words[1]);
                    Input.axes["Mouse Y"] = F(words[2]);
                    break;
                case "wheel":
                    Input.axes["Mouse ScrollWheel"] = F(words[1]);
                    break;
                case "mdown":
                case "mmove":
                case "mup":
                    Input.mousePosition = new Vector3(F(words[1]), F(words[2]), 0);
                    Input.mouseDown[2] = words[0] == "mdown";
                    Input.mouseUp[2] = words[0] == "mup";
                    Input.mouseHeld[2] = words[0] != "mup";
                    break;
                case "view":
                    var button = new Dictionary<string, Action> { { "top", views.OnTopVIew }, { "front", views.OnFrontVIew }, { "left", views.OnLeftVIew }, { "right", views.OnRightVIew }, { "back", views.OnBackVIew } };
                    button[words[1]]();
                    break;
                case "load":
                    app.LoadAssetsFromServer(words[1], "Scene.glb");
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        static void ClearFrameInput()
        {
            Input.keysDown.Clear();
            Input.axes.Clear();
            Input.mouseHeld[1] = false;
            Input.mouseDown[2] = false;
            Input.mouseUp[2] = false;
        }

        /// <summary>
        /// Prints each status text and image, element pose and colour, and the camera pose that changed;
        /// all of them when the number of elements changes, as it does when a model is loaded.
        /// </summary>
        static void Report()
        {
            var now = new SortedDictionary<string, string>();
            PQVariable[] elements = UnityEngine.Object.FindObjectsOfType<PQVariable>();
            if (elements.Length != elementCount)
                shown.Clear();
            elementCount = elements.Length;
            now["title"] = GameObject.Find("Canvas/Title/Text").GetComponent<Text>().text;
            now["status"] = GameObject.Find("Canvas/Status/StatusLog").GetComponent<Text>().text;
            foreach (Transform image in GameObject.Find("Canvas/Status").transform)
                if (image.GetComponent<Text>() == null)
                    now["image " + image.name] = image.gameObject.activeSelf ? "shown" : "hidden";
            foreach (PQVariable element in elements)
            {
                MeshRenderer renderer = element.GetComponent<MeshRenderer>();
                now["element " + element.ElementID + " " + PathOf(element.transform)] = "position " + element.transform.localPosition + " rotation " + element.transform.localRotation
                    + (renderer == null ? "" : " color " + string.Join(" ", renderer.materials.Select(m => m.color.ToString())));
            }
            Transform camera = Camera.main.transform;
            now["camera"] = "position " + camera.position + " angles " + camera.eulerAngles;
            foreach (var item in now)
            {
                string before;
                if (!shown.TryGetValue(item.Key, out before) || before != item.Value)
                    Console.WriteLine(item.Key + ": " + item.Value);
                shown[item.Key] = item.Value;
            }
        }

        /// <summary>The object's path from its root, such as "model/Base/Arm".</summary>
        static string PathOf(Transform obj)
        {
            return obj.parent == null ? obj.name : PathOf(obj.parent) + "/" + obj.name;
        }
    }
}
