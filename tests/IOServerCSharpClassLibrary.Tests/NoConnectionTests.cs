/*
 * Checks ClassClientIODevice's return codes with no session open: connecting to ports where
 * nothing listens, and browsing, reading and writing without connecting. FreePort gets an unused
 * port by binding a listener to port 0 and releasing it.
 */
using System.Collections;
using System.Net;
using System.Net.Sockets;
using UserClassLibrary;
using Xunit;

namespace IOServerCSharpClassLibrary.Tests
{
    /// <summary>
    /// The error paths of ClassClientIODevice, used as Form1 uses it, while no server is connected.
    /// </summary>
    public class NoConnectionTests
    {
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static csharpStruct_AsyncWriteTagsArray OneIntWrite()
        {
            var tags = new csharpStruct_AsyncWriteTagsArray { number = 1, TagsArray = new csharpStruct_AsyncWriteTag[1] };
            tags.TagsArray[0].TagId = 1;
            tags.TagsArray[0].TagValue.DataType = 0;
            tags.TagsArray[0].TagValue.iTagValue = 5;
            return tags;
        }

        [Fact]
        public void ConnectWhereNothingListensReturnsMinusOne()
        {
            var device = new ClassClientIODevice();
            // A null callback is accepted when the connection fails.
            Assert.Equal(-1, device.csIOServerConnect.IOServerConnect("127.0.0.1", FreePort(), "test", null));
            // The primary and the secondary both point at free ports, so the redundant connect
            // also returns -1.
            Assert.Equal(-1, device.csIOServerConnect.IOServerConnectEx("127.0.0.1", "127.0.0.1:" + FreePort(), "test", FreePort(), null));
        }

        [Fact]
        public void CallsWithoutConnectionReturnTheirErrorCodes()
        {
            var device = new ClassClientIODevice();
            // Without a session the table holds a single entry under key "0" that carries a
            // message instead of a tag name.
            Hashtable table = device.csPropertyAcquire.GetAllTagsIdNameToTable();
            Assert.Single(table);
            Assert.Equal("句柄无效", table["0"]);

            Assert.Equal(-2, device.csTagsAsyncReadWrite.AsyncWriteTags(OneIntWrite()));
            // Async read returns -1 while both writes return -2.
            Assert.Equal(-1, device.csTagsAsyncReadWrite.AsyncReadTags(new[] { 1 }));
            Assert.Equal(-2, device.csTagsSyncReadWrite.SyncWriteTags(OneIntWrite()));
        }
    }
}
