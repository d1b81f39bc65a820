/*
 * Runs the device client's connect, browse, lookup and write calls against an
 * IOServerStandIn.Server built from project.txt, then checks both the results and the integer
 * status codes each call returns. xUnit builds a new instance for each test, so every test gets
 * its own running server and its own ClassClientIODevice. The constructor starts the server and
 * Dispose tears it down. Most tests call Connect first. Tag and Writes assemble the write arrays
 * that the sync and async write calls take.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UserClassLibrary;
using Xunit;

// The library keeps its cache and callbacks in static fields, shared by every ClassClientIODevice.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UserClassLibrary.Tests
{
    /// <summary>
    /// 004's 64-bit client API through ClassClientIODevice, against the stand-in IO server and the
    /// 64-bit build of the native client stand-in. Reads and subscriptions answer through a struct
    /// holding a BSTR, which Mono cannot hand to a managed callback, so they are not run here.
    /// </summary>
    public class UserClassLibraryTests : IDisposable
    {
        /// <summary>
        /// Started with port 0 in the constructor; tests read the port actually bound back through
        /// server.Port.
        /// </summary>
        readonly IOServerStandIn.Server server;
        readonly ClassClientIODevice device = new ClassClientIODevice();

        public UserClassLibraryTests()
        {
            // The expected channel, device and tag names, the counts and the ids asserted below
            // all come from this file, which is read from the test output directory.
            server = new IOServerStandIn.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project.txt"));
            server.Start(0);
        }

        public void Dispose()
        {
            // The return value is ignored, so a test that never connected, or already disconnected
            // (which gives -1), still tears down cleanly. Disconnecting comes before stopping the
            // server.
            device.csIOServerConnect.IOServerDisconnect();
            server.Stop();
        }

        /// <summary>
        /// Binds port 0 to get a port from the OS, then releases it, so nothing is listening there
        /// when a test connects to it.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        void Connect()
        {
            // Any positive result counts as success; 0 and -1 are the other outcomes the tests
            // below expect.
            Assert.True(device.csIOServerConnect.IOServerConnect("127.0.0.1", server.Port, "test", status => { }) > 0);
        }

        static csharpStruct_AsyncWriteTagsArray Writes(params csharpStruct_AsyncWriteTag[] tags)
        {
            // number is taken from the array length so the two always agree; only the empty-array
            // case sets them by hand.
            return new csharpStruct_AsyncWriteTagsArray { number = tags.Length, TagsArray = tags };
        }

        /// <summary>
        /// Only the value member matching dataType matters to the writes below: type 0 uses iValue,
        /// types 2 and 3 use sValue.
        /// </summary>
        static csharpStruct_AsyncWriteTag Tag(int id, int dataType, int iValue, string sValue)
        {
            var tag = new csharpStruct_AsyncWriteTag { TagId = id };
            tag.TagValue.DataType = dataType;
            tag.TagValue.iTagValue = iValue;
            tag.TagValue.strTagValue = sValue;
            return tag;
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            Connect();
            // 0 means connected; after a successful disconnect (0) the same query gives -2.
            Assert.Equal(0, device.csIOServerConnect.IOServerIsConnect());
            Assert.Equal(0, device.csIOServerConnect.IOServerDisconnect());
            Assert.Equal(-2, device.csIOServerConnect.IOServerIsConnect());
        }

        [Fact]
        public void ConnectAnsweredAfterTheWaitLeavesNoSession()
        {
            // Forwards the native client's connection (the first one is the reachability probe) to
            // the server only after the 3.2 s wait of IOServerConnect.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            // The first accept is closed at once. The second connection is held for 4 s, longer
            // than the 3.2 s wait, and only then bridged to the server in both directions.
            proxy.Start();
            new Thread(() =>
            {
                proxy.AcceptTcpClient().Close();
                TcpClient client = proxy.AcceptTcpClient();
                Thread.Sleep(4000);
                TcpClient upstream = new TcpClient("127.0.0.1", server.Port);
                // The copies are not awaited, so the thread ends while bytes keep flowing.
                upstream.GetStream().CopyToAsync(client.GetStream());
                client.GetStream().CopyToAsync(upstream.GetStream());
            }) { IsBackground = true }.Start();

            // A connection still unanswered when the wait runs out makes IOServerConnect return 0.
            Assert.Equal(0, device.csIOServerConnect.IOServerConnect("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port, "test", status => { }));
            // Connect returns about 3.2 s after the accept. Another 1.5 s brings that to about 4.7
            // s, past the 4 s delay, so the late link is up before the check, yet the client still
            // reports -2.
            Thread.Sleep(1500);
            Assert.Equal(-2, device.csIOServerConnect.IOServerIsConnect());
            proxy.Stop();
        }

        [Fact]
        public void RedundantConnectReachesTheSecondary()
        {
            // The primary port from FreePort has no listener, so the positive result and the 0
            // below can only come from the "host:port" secondary address.
            Assert.True(device.csIOServerConnect.IOServerConnectEx("127.0.0.1", "127.0.0.1:" + server.Port, "test", FreePort(), status => { }) > 0);
            Assert.Equal(0, device.csIOServerConnect.IOServerIsConnect());
        }

        [Fact]
        public void BrowsesParseTheProject()
        {
            Connect();
            csharpStruct_IOServerPropertyArray projects;
            Assert.Equal(0, device.csPropertyAcquire.BrowserProjects(out projects));
            Assert.Equal("Plant1", projects.serverProperty[0].IOServerName);

            csharpStruct_ChannelPropertyArray channels;
            Assert.Equal(0, device.csPropertyAcquire.BrowserChannels(out channels));
            Assert.Equal(new[] { "Channel1", "Channel2" }, channels.channelProperty.Select(c => c.ChannelName).ToArray());

            csharpStruct_DevicePropertyArray devices;
            // An empty channel name lists the devices of every channel; the names are joined as
            // device/channel to check both fields at once.
            Assert.Equal(0, device.csPropertyAcquire.BrowserDevices(out devices, ""));
            Assert.Equal(new[] { "Device1/Channel1", "Device2/Channel1", "Device3/Channel2" },
                devices.deviceProperty.Select(d => d.DeviceName + "/" + d.ChannelName).ToArray());
            Assert.Equal(0, device.csPropertyAcquire.BrowserDevices(out devices, "Channel1"));
            Assert.Equal(2, devices.number);

            csharpStruct_TagPropertyArray tags;
            Assert.Equal(0, device.csPropertyAcquire.BrowseCollectTags(out tags, "Device3"));
            Assert.Equal(new[] { "Alarm", "Setpoint", "Operator" }, tags.tagProperty.Select(t => t.TagName).ToArray());
            // DataType 1 carries its limit in dTagValue (120.0 for Setpoint); Operator's limit has
            // DataType 2.
            Assert.Equal(1, tags.tagProperty[1].MaxValue.DataType);
            Assert.Equal(120.0, tags.tagProperty[1].MaxValue.dTagValue);
            Assert.Equal(2, tags.tagProperty[2].MaxValue.DataType);
        }

        [Fact]
        public void NegativeDecimalLimitsKeepTheirSign()
        {
            string file = Path.GetTempFileName();
            // Keeps every non-tag line and only the tag line containing Pressure, so Device1 has
            // that one tag at index 0. Its four limits are rewritten to 10.5, -10.1234567, -1.25
            // and -0.5, which land in MaxRawValue, MaxValue, MinRawValue and MinValue.
            File.WriteAllLines(file, File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project.txt"))
                .Where(l => !l.StartsWith("tag") || l.Contains("Pressure"))
                .Select(l => l.Replace("10,10.0,10,10.0,10,-1.0,10,-1.0", "10,10.5,10,-10.1234567,10,-1.25,10,-0.5")));
            var limits = new IOServerStandIn.Server(file);
            limits.Start(0);
            try
            {
                // The device connects to this second server instead of the per-test one; the
                // finally block disconnects it before Dispose disconnects again.
                Assert.True(device.csIOServerConnect.IOServerConnect("127.0.0.1", limits.Port, "test", status => { }) > 0);
                csharpStruct_TagPropertyArray tags;
                Assert.Equal(0, device.csPropertyAcquire.BrowseCollectTags(out tags, "Device1"));
                Assert.Equal(10.5, tags.tagProperty[0].MaxRawValue.dTagValue);
                // Compared to 9 decimal places, because the value passes through a double.
                Assert.Equal(-10.1234567, tags.tagProperty[0].MaxValue.dTagValue, 9);
                Assert.Equal(-1.25, tags.tagProperty[0].MinRawValue.dTagValue);
                Assert.Equal(-0.5, tags.tagProperty[0].MinValue.dTagValue);
            }
            finally
            {
                device.csIOServerConnect.IOServerDisconnect();
                limits.Stop();
                File.Delete(file);
            }
        }

        [Fact]
        public void IdNameTableIsCachedUntilDeleted()
        {
            Connect();
            Hashtable table = device.csPropertyAcquire.GetAllTagsIdNameToTable();
            // The table is keyed by the id as a string, and each value is the dotted
            // Channel.Device.Tag name.
            Assert.Equal(12, table.Count);
            Assert.Equal("Channel1.Device2.Flow", table["108"]);
            // The same instance comes back on the second call, so the table is cached and not
            // rebuilt.
            Assert.Same(table, device.csPropertyAcquire.GetAllTagsIdNameToTable());

            Assert.Equal(0, device.csPropertyAcquire.DelAllTagsIdNameToTable());
            // After the delete returns 0, the next call builds a new table with the same 12
            // entries.
            Hashtable reloaded = device.csPropertyAcquire.GetAllTagsIdNameToTable();
            Assert.NotSame(table, reloaded);
            Assert.Equal(12, reloaded.Count);
        }

        [Fact]
        public void IdsByNamesGiveMinusOneForAnUnknownName()
        {
            Connect();
            int[] ids;
            Assert.Equal(0, device.csPropertyAcquire.GetTagAccessIDsByNames(new[] { "Channel2.Device3.Operator", "No.Such.Tag", "Channel1.Device1.Running" }, out ids));
            // Ids come back in input order, with -1 in place of the unknown name, while the call
            // itself still returns 0.
            Assert.Equal(new[] { 112, -1, 101 }, ids);
        }

        [Fact]
        public void SyncWriteGivesACodePerTag()
        {
            Connect();
            int[] codes;
            // Six entries in, and codes holds one result per entry, but the return value counts
            // skipped entries, which is 1 here.
            int skipped = device.csTagsSyncReadWrite.SyncWriteTags(
                Writes(Tag(102, 0, 1500, null), Tag(102, 2, 0, "1234"), Tag(102, 2, 0, "12x"), Tag(999, 0, 1, null), Tag(106, 3, 0, "B200"), Tag(106, 5, 0, "x")), out codes);
            Assert.Equal(1, skipped);
            Assert.Equal(0, codes[0]);
            Assert.Equal(0, codes[1]);
            // "12x" under type 2 and the unknown id 999 each get a nonzero code; the type 5 entry
            // gets 1.
            Assert.NotEqual(0, codes[2]);
            Assert.NotEqual(0, codes[3]);
            Assert.Equal(0, codes[4]);
            Assert.Equal(1, codes[5]);
        }

        [Fact]
        public void AsyncWriteCountsSkippedEntries()
        {
            Connect();
            // Four entries in, and 2 are reported as skipped.
            Assert.Equal(2, device.csTagsAsyncReadWrite.AsyncWriteTags(Writes(Tag(107, 0, 40, null), Tag(0, 0, 1, null), Tag(109, 2, 0, "Manual"), Tag(107, 3, 0, "1"))));
            // An empty array returns -1, not a skip count of 0.
            Assert.Equal(-1, device.csTagsAsyncReadWrite.AsyncWriteTags(new csharpStruct_AsyncWriteTagsArray { number = 0, TagsArray = new csharpStruct_AsyncWriteTag[0] }));

            // A second device, not connected, leaves this device on its own connection.
            new ClassClientIODevice();
            // Creating another, unconnected device does not disturb this device's connection, so
            // the write still returns 0.
            Assert.Equal(0, device.csTagsAsyncReadWrite.AsyncWriteTags(Writes(Tag(107, 0, 41, null))));
        }

        [Fact]
        public void CallsWithoutConnectionReturnTheirErrorCodes()
        {
            // A refused connection returns -1, and a null status callback is accepted.
            Assert.Equal(-1, device.csIOServerConnect.IOServerConnect("127.0.0.1", FreePort(), "test", null));
            Assert.Equal(-1, device.csIOServerConnect.IOServerDisconnect());
            Hashtable table = device.csPropertyAcquire.GetAllTagsIdNameToTable();
            // Without a connection the table is not empty: it holds a single entry under key "0"
            // with a fixed text instead of tag names.
            Assert.Single(table);
            Assert.Equal("句柄无效", table["0"]);
            // Writes report -2 with no connection, while the read and the callback registration
            // report -1.
            Assert.Equal(-2, device.csTagsAsyncReadWrite.AsyncWriteTags(Writes(Tag(107, 0, 1, null))));
            Assert.Equal(-1, device.csTagsAsyncReadWrite.AsyncReadTags(new[] { 107 }));
            Assert.Equal(-2, device.csTagsSyncReadWrite.SyncWriteTags(Writes(Tag(107, 0, 1, null))));
            Assert.Equal(-1, device.csTagsAsyncReadWrite.RegisterReadWriteCallback((h, ids) => { }, (h, n, values) => { }));
        }
    }
}
