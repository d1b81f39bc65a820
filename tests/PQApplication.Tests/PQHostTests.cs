using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using MQTTnet;
using MQTTnet.Server;
using Xunit;

namespace PQApplication.Tests
{
    /// <summary>
    /// 005's scripts as the host example runs them (a process of its own, with a command line and
    /// standard input), with an in-process broker on 127.0.0.3:1883 (PQApplication's port), so that a
    /// broker the user runs on 127.0.0.1:1883 is neither in the way nor found.
    /// </summary>
    public class PQHostTests : IDisposable
    {
        /// <summary>
        /// Every started process is recorded, so Dispose can kill it even when an assertion fails
        /// partway through a test.
        /// </summary>
        readonly List<Process> hosts = new List<Process>();
        MqttServer broker;

        public void Dispose()
        {
            foreach (Process host in hosts.Where(h => !h.HasExited))
                host.Kill();
            if (broker != null)
                broker.StopAsync(new MqttServerStopOptions()).Wait();
        }

        void StartBroker()
        {
            MqttServerOptions options = new MqttServerOptionsBuilder().WithDefaultEndpoint()
                .WithDefaultEndpointBoundIPAddress(IPAddress.Parse("127.0.0.3"))
                .WithDefaultEndpointBoundIPV6Address(IPAddress.None).WithDefaultEndpointPort(1883).Build();
            broker = new MqttServerFactory().CreateMqttServer(options);
            broker.StartAsync().Wait();
        }

        sealed class Host
        {
            public Process Process;
            public readonly List<string> Lines = new List<string>();

            /// <summary>The first line from start on that holds text; fails after 20 s.</summary>
            public string WaitFor(string text, int start = 0)
            {
                var watch = Stopwatch.StartNew();
                // Polls every 20 ms for up to 20 s; start skips lines from before a step, so
                // earlier output cannot satisfy the wait.
                while (watch.ElapsedMilliseconds < 20000)
                {
                    lock (Lines)
                    {
                        string line = Lines.Skip(start).FirstOrDefault(l => l.Contains(text));
                        if (line != null)
                            return line;
                    }
                    Thread.Sleep(20);
                }
                // The failure message includes every line seen so far.
                lock (Lines)
                    throw new Xunit.Sdk.XunitException("No \"" + text + "\" in:\n" + string.Join("\n", Lines));
            }

            /// <summary>Sends one input line; returns the lines printed for it.</summary>
            public string Send(string line)
            {
                // The count is taken before writing, so only output produced after the command is
                // searched.
                int start = Count;
                Process.StandardInput.WriteLine(line);
                // The host echoes each input line prefixed with "> ", and that echo marks when the
                // command was taken.
                WaitFor("> " + line, start);
                // Leaves 300 ms for the command's own output before everything printed since the
                // echo is returned.
                Thread.Sleep(300);
                lock (Lines)
                    return string.Join("\n", Lines.Skip(start));
            }

            public int Count { get { lock (Lines) return Lines.Count; } }
        }

        Host Start(string streamingAssets, params string[] args)
        {
            // UTF-8 decoding lets the Chinese status lines compare equal to the literals.
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8
            };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "PQApplicationHost.dll"));
            foreach (string arg in args)
                info.ArgumentList.Add(arg);
            // Only set when given; one test points it at an empty directory so the host starts
            // without a model.
            if (streamingAssets != null)
                info.Environment["STREAMING_ASSETS"] = streamingAssets;
            var host = new Host { Process = Process.Start(info) };
            hosts.Add(host.Process);
            // The handler is attached before BeginOutputReadLine so no line is missed; null Data
            // marks the end of the stream.
            host.Process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (host.Lines) host.Lines.Add(e.Data); };
            host.Process.BeginOutputReadLine();
            return host;
        }

        Host StartWithModel()
        {
            // Waits for the model-load status before returning.
            Host host = Start(null, "-ConnectIP", "127.0.0.3", "-ConnectTopic", "pq/line1", "-MonitorTitle", "Line 1");
            host.WaitFor("status: 模型加载成功");
            return host;
        }

        [Fact]
        public void StartWithABrokerLoadsTheModelAndSubscribes()
        {
            StartBroker();
            Host host = StartWithModel();
            host.WaitFor("title: Line 1");
            host.WaitFor("status: 网络通讯创建成功");
            host.WaitFor("image ComuStatusImg: shown");
            host.WaitFor("image LoadStatusImg: shown");
            host.WaitFor("element 10 model/Conveyor: position (4.00, 0.00, 0.00)");
        }

        [Fact]
        public void StartWithoutABrokerShowsTheFailure()
        {
            // No broker is started, so the host logs the network failure and swaps the status
            // images.
            Host host = StartWithModel();
            host.WaitFor("status: 网络通讯创建失败");
            host.WaitFor("image ComuStatusWImg: shown");
            host.WaitFor("image ComuStatusImg: hidden");
        }

        [Fact]
        public void WithoutAModelNothingStartsButEscapeQuits()
        {
            string empty = Directory.CreateTempSubdirectory().FullName;
            // An empty assets directory, so no model loads.
            Host host = Start(empty, "-ConnectIP", "127.0.0.1", "-MonitorTitle", "Line 1");
            host.WaitFor("status: ");
            host.Send("wheel 0");
            host.Send("esc");
            host.WaitFor("quit");
            Assert.True(host.Process.WaitForExit(5000));
            // Nothing beyond the status line and quit appears: no title, no MQTT client, no hidden
            // images and no element lines.
            Assert.DoesNotContain(host.Lines, l => l.Contains("Line 1") || l.Contains("PQCommunicationMQTT") || l.Contains("hidden") || l.StartsWith("element"));
        }

        [Fact]
        public void AMessageThroughMqttMovesAndColoursElements()
        {
            StartBroker();
            Host host = StartWithModel();
            host.WaitFor("status: 模型加载成功");
            var message = new MqttApplicationMessageBuilder().WithTopic("pq/line1")
                .WithPayload("{\"positions\":[{\"elemID\":10,\"translation\":[6,0,1],\"rotation\":[0,0,0,1]}],\"colors\":[{\"elemID\":2,\"color\":[0,1,0,1]}]}").Build();
            // Published straight from the broker on the topic passed with -ConnectTopic.
            broker.InjectApplicationMessage(new InjectedMqttApplicationMessage(message)).Wait();
            host.WaitFor("element 10 model/Conveyor: position (6.00, 0.00, 1.00)");
            // Element 2 only gets a colour, so its position and rotation are the model's own.
            host.WaitFor("element 2 model/Base/Arm: position (0.00, 1.50, 0.00) rotation (0.000, 0.707, 0.000, 0.707) color RGBA(0.000, 1.000, 0.000, 1.000)");
        }

        [Fact]
        public void CameraOrbitsZoomsWithinItsLimitsPansAndTakesThePresetViews()
        {
            Host host = StartWithModel();
            // Starts 10 units from the origin at 30° pitch: y = 10·sin30° = 5.00, z = −10·cos30° =
            // −8.66.
            host.WaitFor("camera: position (0.00, 5.00, -8.66) angles (30.00, 0.00, 0.00)");
            // Each wheel unit moves the camera 6 units: 0.5 brings the distance from 10 to 7 (y =
            // 3.50), 10 stops at 1 (y = 0.50) and −10 stops at 20 (y = 10.00).
            Assert.Contains("camera: position (0.00, 3.50, -6.06)", host.Send("wheel 0.5"));
            Assert.Contains("camera: position (0.00, 0.50, -0.87)", host.Send("wheel 10"));
            Assert.Contains("camera: position (0.00, 10.00, -17.32)", host.Send("wheel -10"));
            // A right drag of (2, 1) turns yaw by 5° per x unit (0 to 10) and pitch by −2.4° per y
            // unit (30 to 27.6) at distance 20, so y = 20·sin27.6° ≈ 9.27.
            Assert.Contains("camera: position (-3.08, 9.27, -17.45) angles (27.60, 10.00, 0.00)", host.Send("rdrag 2 1"));
            host.Send("mdown 960 540");
            // Dragging 100 px to the right moves the camera about 1 unit against its right axis
            // (cos10°, 0, −sin10°), which changes x by −0.98 and z by +0.17.
            Assert.Contains("camera: position (-4.06, 9.27, -17.28)", host.Send("mmove 1060 540"));
            host.Send("mup 1060 540");
            Assert.Contains("camera: position (0.00, 5.00, -8.66) angles (30.00, 0.00, 0.00)", host.Send("view front"));
            Assert.Contains("camera: position (0.00, 8.66, 5.00)", host.Send("view top"));
            Assert.Contains("camera: position (-8.66, 5.00, 0.00) angles (30.00, 90.00, 0.00)", host.Send("view left"));
            Assert.Contains("camera: position (8.66, 5.00, 0.00) angles (30.00, 270.00, 0.00)", host.Send("view right"));
            // Only the tail of the position is matched, so the exact text of the x component does
            // not matter.
            Assert.Contains("5.00, 8.66) angles (30.00, 180.00,", host.Send("view back"));
        }

        [Fact]
        public void CommandLineOptionsWithoutValueGiveEmptyAndTheLastRepeatWins()
        {
            // The later -MonitorTitle wins, and a trailing -ConnectTopic with no value is
            // accepted.
            Host host = Start(null, "-MonitorTitle", "First", "-ConnectIP", "127.0.0.1", "-MonitorTitle", "Second", "-ConnectTopic");
            host.WaitFor("[Log] title: Second");
            Host bare = Start(null, "-ConnectIP", "127.0.0.1", "-MonitorTitle");
            // An option without a value gives an empty title.
            Assert.Equal("[Log] title: ", bare.WaitFor("[Log] title:"));
        }

        [Fact]
        public void LoadAssetsFromServerLoadsTheDownloadedModelAndLogsTheOutcome()
        {
            var listener = new HttpListener();
            // A random port from 20000 to 39999, since HttpListener needs a fixed prefix.
            int port = new Random().Next(20000, 40000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                // Serves exactly one request and then the thread ends.
                HttpListenerContext context = listener.GetContext();
                byte[] body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "model.glb"));
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }) { IsBackground = true }.Start();
            StartBroker();
            Host host = StartWithModel();
            // Lines from startup also mention model loading, so later waits search only after this
            // point.
            int start = host.Count;
            host.Send("load http://127.0.0.1:" + port + "/model.glb");
            host.WaitFor("[Log] in func LoadAssetsFromServer else:", start);
            // Elements now sit under the GLTF root instead of model.
            host.WaitFor("element 10 GLTF/Conveyor: position (4.00, 0.00, 0.00)", start);
            host.WaitFor("element 3 GLTF/Base/Arm/Gripper:", start);
            host.WaitFor("status: 模型加载成功", start);
            // Messages now go to the downloaded model.
            var message = new MqttApplicationMessageBuilder().WithTopic("pq/line1")
                .WithPayload("{\"positions\":[{\"elemID\":10,\"translation\":[6,0,1],\"rotation\":[0,0,0,1]}]}").Build();
            broker.InjectApplicationMessage(new InjectedMqttApplicationMessage(message)).Wait();
            host.WaitFor("element 10 GLTF/Conveyor: position (6.00, 0.00, 1.00)", start);
            listener.Stop();
            // The listener is stopped, so this second download fails and logs an error.
            host.Send("load http://127.0.0.1:" + port + "/model.glb");
            host.WaitFor("[Log] Download Error:");
        }
    }
}
