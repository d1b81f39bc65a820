/*
 * Tests drive ClassClientIODevice against an in-process IO server that reads project.txt from the
 * output directory and listens on a port the OS picks. The device is disconnected and the server
 * stopped in Dispose. xUnit builds a new class instance for every test, so each test gets a fresh
 * server, while the library's static state is shared. Two helpers build a one-tag write array and
 * run a checked synchronous read. The tests cover plain, late, redundant and lost connections,
 * property browsing, subscriptions, registered callbacks, sync and async reads and writes, and the
 * codes returned for altered or broken project files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UserClassLibrary;
using Xunit;

// The library keeps handles and callbacks in static fields, shared by every ClassClientIODevice.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IOServerCSharpClassLibrary.Tests
{
    /// <summary>
    /// The jobs of the demo, through ClassClientIODevice as Form1 joins it, against the stand-in
    /// IO server (started here on a free port) and the stand-in native client.
    /// </summary>
    public class IOServerTests : IDisposable
    {
        readonly IOServerStandIn.Server server;
        readonly ClassClientIODevice device = new ClassClientIODevice();

        public IOServerTests()
        {
            // The project file is copied next to the test assembly, so the path is built from the
            // base directory rather than the working directory.
            server = new IOServerStandIn.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project.txt"));
            // Port 0 lets the OS choose a free port; tests read the chosen one back from
            // server.Port.
            server.Start(0);
        }

        public void Dispose()
        {
            // Disconnects before the server stops, because the device's session lives in library
            // state that the next test's device would otherwise meet.
            device.csIOServerConnect.IOServerDisconnect();
            server.Stop();
        }

        int Connect()
        {
            // The status callback ignores every update; a handle above 0 is the only success,
            // while other tests see 0 and -1 for failed outcomes.
            int handle = device.csIOServerConnect.IOServerConnect("127.0.0.1", server.Port, "test", status => { });
            Assert.True(handle > 0, "connect returned " + handle);
            return handle;
        }

        /// <summary>
        /// Fills every value field whatever the type; the tests pair type 0 with iValue, type 1
        /// with dValue, and types 2 and 3 with sValue.
        /// </summary>
        static csharpStruct_AsyncWriteTagsArray Write(int id, int dataType, int iValue, double dValue, string sValue)
        {
            var tags = new csharpStruct_AsyncWriteTagsArray { number = 1, TagsArray = new csharpStruct_AsyncWriteTag[1] };
            tags.TagsArray[0].TagId = id;
            tags.TagsArray[0].TagValue.DataType = dataType;
            tags.TagsArray[0].TagValue.iTagValue = iValue;
            tags.TagsArray[0].TagValue.dTagValue = dValue;
            tags.TagsArray[0].TagValue.strTagValue = sValue;
            return tags;
        }

        csharpStruct_TagInfo[] SyncRead(params int[] ids)
        {
            csharpStruct_TagInfo[] values;
            // A zero return is required, and the IDs must come back in request order so callers
            // can index results by position.
            Assert.Equal(0, device.csTagsSyncReadWrite.SyncReadTags(ids, out values));
            Assert.Equal(ids, values.Select(v => v.TagID).ToArray());
            return values;
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            Connect();
            // IsConnect gives 0 while a session is open and a negative value once it is closed.
            Assert.Equal(0, device.csIOServerConnect.IOServerIsConnect());
            Assert.Equal(0, device.csIOServerConnect.IOServerDisconnect());
            Assert.True(device.csIOServerConnect.IOServerIsConnect() < 0);
        }

        [Fact]
        public void ConnectAnsweredAfterTheWaitLeavesNoSession()
        {
            // Forwards the native client's connection (the first one is the reachability probe) to
            // the server only after the 3.2 s wait of IOServerConnect.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            new Thread(() =>
            {
                // The first accepted connection is closed at once; only the second is forwarded.
                proxy.AcceptTcpClient().Close();
                TcpClient client = proxy.AcceptTcpClient();
                // 4000 ms is longer than the 3.2 s wait, so the answer reaches the client only
                // after IOServerConnect has given up.
                Thread.Sleep(4000);
                TcpClient upstream = new TcpClient("127.0.0.1", server.Port);
                upstream.GetStream().CopyToAsync(client.GetStream());
                client.GetStream().CopyToAsync(upstream.GetStream());
            }) { IsBackground = true }.Start();

            // A connection that is not answered in time returns 0, which is neither a handle nor
            // the -1 of an unreachable port.
            Assert.Equal(0, device.csIOServerConnect.IOServerConnect("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port, "test", status => { }));
            // 3.2 s plus 1.5 s is about 4.7 s, later than the 4 s forward, so the late session has
            // arrived before IsConnect is asked and it still reports -2.
            Thread.Sleep(1500);
            Assert.Equal(-2, device.csIOServerConnect.IOServerIsConnect());
            proxy.Stop();
        }

        [Fact]
        public void ServerGoneIsSeenAndToldToTheStatusCallback()
        {
            // Starts at -1 so that the final check for 0 proves the callback ran with connectFlag
            // set to 1.
            int connectStatus = -1;
            int handle = device.csIOServerConnect.IOServerConnect("127.0.0.1", server.Port, "test",
                status => { if (status.stuConnectStatus.connectFlag == 1) connectStatus = status.stuConnectStatus.connectStatus; });
            Assert.True(handle > 0);
            // Only the server goes away; the device is still connected and must find out for
            // itself.
            server.Stop();
            // Gives the library 300 ms to see the closed socket and call back.
            System.Threading.Thread.Sleep(300);
            // -1 marks a session lost to the server, unlike the -2 left by a late answer.
            Assert.Equal(-1, device.csIOServerConnect.IOServerIsConnect());
            Assert.Equal(0, connectStatus);
        }

        [Fact]
        public void RedundantConnectReachesTheSecondary()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int downPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Once the listener stops nothing listens on downPort, so the primary fails and only
            // the secondary, given as host:port, can connect.
            listener.Stop();

            int handle = device.csIOServerConnect.IOServerConnectEx("127.0.0.1", "127.0.0.1:" + server.Port, "test", downPort, status => { });
            Assert.True(handle > 0);
            Assert.Equal(0, device.csIOServerConnect.IOServerIsConnect());
        }

        [Fact]
        public void IdNameTableListsEveryTag()
        {
            Connect();
            // Keys are tag IDs as strings and values are full dotted names; the project defines 12
            // tags, 101 to 112.
            Hashtable table = device.csPropertyAcquire.GetAllTagsIdNameToTable();
            Assert.Equal(12, table.Count);
            Assert.Equal("Channel1.Device1.Running", table["101"]);
            Assert.Equal("Channel2.Device3.Operator", table["112"]);
        }

        [Fact]
        public void SubscribedTableFollowsLaterWrites()
        {
            Connect();
            Hashtable values;
            // The subscription returns the current values in a table keyed by int ID; 192 is the
            // quality reported for a good value.
            Assert.Equal(0, device.csTagsSubscribe.SubscribeTagValuesChange(new[] { 102, 104 }, out values));
            Assert.Equal(2, values.Count);
            Assert.Equal(1200, ((csharpStruct_TagInfo)values[102]).TagValue.iTagValue);
            Assert.Equal(192, ((csharpStruct_TagInfo)values[102]).QualityStamp);

            // The same table object is updated in place, and the check right after the call shows
            // the change arrives before AsyncWriteTags returns.
            Assert.Equal(0, device.csTagsAsyncReadWrite.AsyncWriteTags(Write(102, 0, 1500, 0, null)));
            Assert.Equal(1500, ((csharpStruct_TagInfo)values[102]).TagValue.iTagValue);

            // Unsubscribing removes the tag's key from the table, while tag 104 goes on being
            // updated.
            Assert.Equal(0, device.csTagsSubscribe.UnsubscribeTagValuesChange(new[] { 102 }));
            Assert.False(values.ContainsKey(102));
            Assert.Equal(0, device.csTagsAsyncReadWrite.AsyncWriteTags(Write(104, 1, 0, 30.25, null)));
            Assert.Equal(30.25, ((csharpStruct_TagInfo)values[104]).TagValue.dTagValue);
        }

        [Fact]
        public void RegisteredTagValueDelegateReceivesWrittenValues()
        {
            Connect();
            var received = new List<csharpStruct_TagInfo>();
            // Every change batch is handed to the delegate, which returns 0.
            Assert.Equal(0, device.csTagsSubscribe.RegisterUserTagValueDelegate(values => { received.AddRange(values); return 0; }));
            Hashtable table;
            Assert.Equal(0, device.csTagsSubscribe.SubscribeTagValuesChange(new[] { 102, 104 }, out table));
            // Clears anything delivered while subscribing, so only callbacks caused by the write
            // are counted.
            received.Clear();

            Assert.Equal(0, device.csTagsAsyncReadWrite.AsyncWriteTags(Write(102, 0, 1500, 0, null)));
            // Exactly one entry shows that the untouched subscribed tag 104 is not reported again.
            Assert.Single(received);
            Assert.Equal(102, received[0].TagID);
            Assert.Equal(1500, received[0].TagValue.iTagValue);
        }

        [Fact]
        public void AsyncReadAndWriteAnswerThroughRegisteredCallbacks()
        {
            Connect();
            csharpStruct_TagInfo[] read = null;
            string[] written = null;
            // The first callback gets the written IDs as strings, and the second gets the values
            // read; both run before the async call returns, as the checks that follow show.
            Assert.Equal(0, device.csTagsAsyncReadWrite.RegisterReadWriteCallback((h, ids) => written = ids, (h, n, values) => read = values));

            Assert.Equal(0, device.csTagsAsyncReadWrite.AsyncReadTags(new[] { 104, 112 }));
            Assert.Equal(new[] { 104, 112 }, read.Select(v => v.TagID).ToArray());
            Assert.Equal(21.5, read[0].TagValue.dTagValue);
            Assert.Equal("Smith", read[1].TagValue.strTagValue);

            Assert.Equal(0, device.csTagsAsyncReadWrite.AsyncWriteTags(Write(104, 1, 0, 30.25, null)));
            Assert.Equal(new[] { "104" }, written);
            // The return code is not checked here; only the value read back matters.
            device.csTagsAsyncReadWrite.AsyncReadTags(new[] { 104 });
            Assert.Equal(30.25, read[0].TagValue.dTagValue);

            // A culture with a decimal comma, and a second device that is not connected, change
            // nothing for this device.
            new ClassClientIODevice();
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a decimal comma; reading 7.5 back shows the double crossed the wire
            // unchanged.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(0, device.csTagsAsyncReadWrite.AsyncWriteTags(Write(104, 1, 0, 7.5, null)));
            }
            finally
            {
                // Restored in finally so later tests run under the original culture even if the
                // write fails.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(0, device.csTagsAsyncReadWrite.AsyncReadTags(new[] { 104 }));
            Assert.Equal(7.5, read[0].TagValue.dTagValue);
        }

        [Fact]
        public void SyncReadGivesTheValues()
        {
            Connect();
            csharpStruct_TagInfo[] values = SyncRead(101, 109);
            Assert.Equal(1, values[0].TagValue.iTagValue);
            Assert.Equal("Auto", values[1].TagValue.strTagValue);
        }

        [Fact]
        public void SyncWriteReturnsTheCodeOfEachTag()
        {
            Connect();
            int[] codes;
            // Tag 107 holds an integer, and the text "42" converts to it with per-tag code 0.
            Assert.Equal(0, device.csTagsSyncReadWrite.SyncWriteTags(Write(107, 2, 0, 0, "42"), out codes));
            Assert.Equal(new[] { 0 }, codes);
            Assert.Equal(42, SyncRead(107)[0].TagValue.iTagValue);

            // Non-numeric text, an unknown ID and type 7 each fail with a nonzero code, and type 7
            // gives exactly 1.
            device.csTagsSyncReadWrite.SyncWriteTags(Write(107, 2, 0, 0, "forty"), out codes);
            Assert.NotEqual(0, codes[0]);
            device.csTagsSyncReadWrite.SyncWriteTags(Write(999, 0, 1, 0, null), out codes);
            Assert.NotEqual(0, codes[0]);
            device.csTagsSyncReadWrite.SyncWriteTags(Write(107, 7, 0, 0, "1"), out codes);
            Assert.Equal(new[] { 1 }, codes);
            // Still 42, so none of the failed writes changed the tag.
            Assert.Equal(42, SyncRead(107)[0].TagValue.iTagValue);

            // This overload has no per-tag codes; type 3 carries a value beyond the int range as
            // text, and it reads back unchanged.
            Assert.Equal(0, device.csTagsSyncReadWrite.SyncWriteTags(Write(103, 3, 0, 0, "-9000000001")));
            Assert.Equal("-9000000001", SyncRead(103)[0].TagValue.strTagValue);
        }

        [Fact]
        public void ReadBackFollowsTheTypeRules()
        {
            Connect();
            // The values come back in request order: 102 is int, 104 and 105 are double, 112 is
            // string and 103 is type 3.
            csharpStruct_TagInfo[] values = SyncRead(102, 104, 105, 112, 103);
            Assert.Equal(0, values[0].TagValue.DataType);
            // An int tag also fills dTagValue, so 1200 shows up as 1200.0.
            Assert.Equal(1200.0, values[0].TagValue.dTagValue);
            Assert.Equal(1, values[1].TagValue.DataType);
            Assert.Equal(21.5, values[1].TagValue.dTagValue);
            Assert.Equal(1, values[2].TagValue.DataType);
            Assert.Equal(-0.75, values[2].TagValue.dTagValue);
            // A double tag also fills strTagValue with its text form.
            Assert.Equal("-0.75", values[2].TagValue.strTagValue);
            Assert.Equal(2, values[3].TagValue.DataType);
            Assert.Equal("Smith", values[3].TagValue.strTagValue);
            Assert.Equal(3, values[4].TagValue.DataType);
            Assert.Equal("9000000000", values[4].TagValue.strTagValue);
        }

        [Fact]
        public void BrowsesParseTheProject()
        {
            Connect();
            csharpStruct_IOServerPropertyArray projects;
            Assert.Equal(0, device.csPropertyAcquire.BrowserProjects(out projects));
            Assert.Equal(1, projects.number);
            Assert.Equal("Plant1", projects.serverProperty[0].IOServerName);
            Assert.Equal(12380, projects.serverProperty[0].IOServerPort);

            csharpStruct_ChannelPropertyArray channels;
            Assert.Equal(0, device.csPropertyAcquire.BrowserChannels(out channels));
            // Channels come back in file order.
            Assert.Equal(new[] { "Channel1", "Channel2" }, channels.channelProperty.Select(c => c.ChannelName).ToArray());
            Assert.Equal(19200, channels.channelProperty[1].Baudrate);

            csharpStruct_DevicePropertyArray devices;
            // An empty filter returns every device, and a channel name returns only that channel's
            // devices.
            Assert.Equal(0, device.csPropertyAcquire.BrowserDevices(out devices, ""));
            Assert.Equal(new[] { "Device1/Channel1", "Device2/Channel1", "Device3/Channel2" },
                devices.deviceProperty.Select(d => d.DeviceName + "/" + d.ChannelName).ToArray());
            Assert.Equal(0, device.csPropertyAcquire.BrowserDevices(out devices, "Channel2"));
            Assert.Equal(1, devices.number);
            Assert.Equal(3, devices.deviceProperty[0].DeviceID);

            csharpStruct_TagPropertyArray tags;
            // An empty filter returns all 12 tags, and a device name narrows them to that device's
            // three tags in file order.
            Assert.Equal(0, device.csPropertyAcquire.BrowseCollectTags(out tags, ""));
            Assert.Equal(12, tags.number);
            Assert.Equal(0, device.csPropertyAcquire.BrowseCollectTags(out tags, "Device2"));
            Assert.Equal(new[] { "Level", "Flow", "Mode" }, tags.tagProperty.Select(t => t.TagName).ToArray());
            Assert.Equal(108, tags.tagProperty[1].TagAccessID);
            Assert.Equal(50.0, tags.tagProperty[1].MaxValue.dTagValue);

            int[] ids;
            // A full dotted name resolves to its ID, and an unknown name gets -1 in its slot while
            // the call still returns 0.
            Assert.Equal(0, device.csPropertyAcquire.GetTagAccessIDsByNames(new[] { "Channel1.Device1.Speed", "Tag10" }, out ids));
            Assert.Equal(new[] { 102, -1 }, ids);
        }

        [Fact]
        public void DecimalLimitsKeepTheirSignAndDigits()
        {
            string file = Path.GetTempFileName();
            // Keeps every non-tag line and only the Pressure tag, so that tag becomes
            // tagProperty[0], and swaps its default limits for signed decimals.
            File.WriteAllLines(file, File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project.txt"))
                .Where(l => !l.StartsWith("tag") || l.Contains("Pressure"))
                .Select(l => l.Replace("10,10.0,10,10.0,10,-1.0,10,-1.0", "10,10.1234567,10,-10.1234567,10,-1.25,10,-0.5")));
            // A second server on its own port; the class's server keeps running, and the device
            // moves over to this one.
            var limits = new IOServerStandIn.Server(file);
            limits.Start(0);
            try
            {
                Assert.True(device.csIOServerConnect.IOServerConnect("127.0.0.1", limits.Port, "test", status => { }) > 0);
                csharpStruct_TagPropertyArray tags;
                Assert.Equal(0, device.csPropertyAcquire.BrowseCollectTags(out tags, ""));
                // Compared to 9 decimal places, so digits beyond float precision must survive the
                // parse.
                Assert.Equal(10.1234567, tags.tagProperty[0].MaxRawValue.dTagValue, 9);
                Assert.Equal(-10.1234567, tags.tagProperty[0].MaxValue.dTagValue, 9);
                Assert.Equal(-1.25, tags.tagProperty[0].MinRawValue.dTagValue);
                Assert.Equal(-0.5, tags.tagProperty[0].MinValue.dTagValue);
            }
            finally
            {
                // Disconnected here, before this server stops; Dispose disconnects again
                // harmlessly against the class's server.
                device.csIOServerConnect.IOServerDisconnect();
                limits.Stop();
                File.Delete(file);
            }
        }

        [Fact]
        public void BrowseOfABrokenRecordGivesMinusTwo()
        {
            string file = Path.GetTempFileName();
            // A single project record that the browse cannot parse.
            File.WriteAllText(file, "project,127.0.0.1,0,P.prj,1000,127.0.0.1,Broken,port,127.0.0.1,3,0,127.0.0.1,127.0.0.1,127.0.0.1\n");
            var broken = new IOServerStandIn.Server(file);
            broken.Start(0);
            try
            {
                Assert.True(device.csIOServerConnect.IOServerConnect("127.0.0.1", broken.Port, "test", status => { }) > 0);
                csharpStruct_IOServerPropertyArray projects;
                // A parse failure gives -2, even though the connection itself succeeded.
                Assert.Equal(-2, device.csPropertyAcquire.BrowserProjects(out projects));
            }
            finally
            {
                device.csIOServerConnect.IOServerDisconnect();
                broken.Stop();
                File.Delete(file);
            }
        }
    }
}
