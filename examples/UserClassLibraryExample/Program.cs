/*
 * Walks the client API once from connect to disconnect, printing each return value. A handle below
 * 1 ends it with exit code 1; otherwise it browses projects, channels, devices and tags, prints
 * the ID/name table and a name lookup, sends one synchronous and one asynchronous batch of writes
 * built by Tag, and returns 0.
 */
using System;
using System.Collections;
using System.Linq;
using UserClassLibrary;

namespace UserClassLibraryExample
{
    /// <summary>
    /// UserClassLibraryExample ip port: connects through 004's ClassClientIODevice (the 64-bit client
    /// API) and prints the browse, the ID/name table, IDs by full names and the results of writes.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Both the integer and the string value field are filled whatever dataType says; a null
        /// sValue leaves the string field null.
        /// </summary>
        static csharpStruct_AsyncWriteTag Tag(int id, int dataType, int iValue, string sValue)
        {
            var tag = new csharpStruct_AsyncWriteTag { TagId = id };
            tag.TagValue.DataType = dataType;
            tag.TagValue.iTagValue = iValue;
            tag.TagValue.strTagValue = sValue;
            return tag;
        }

        static int Main(string[] args)
        {
            string ip = args.Length > 0 ? args[0] : "127.0.0.1";
            int port = args.Length > 1 ? int.Parse(args[1]) : 12380;
            var device = new ClassClientIODevice();

            // The status callback ignores every update, so only the returned handle shows whether
            // connecting worked.
            int handle = device.csIOServerConnect.IOServerConnect(ip, port, "UserClassLibraryExample", status => { });
            Console.WriteLine("connect " + ip + ":" + port + " -> " + handle);
            if (handle < 1)
                return 1;

            csharpStruct_IOServerPropertyArray projects;
            Console.WriteLine("projects: " + device.csPropertyAcquire.BrowserProjects(out projects));
            // Each browse fills an array plus a count; Take prints only the first number entries
            // and stops at the array's end if number is larger.
            foreach (var p in projects.serverProperty.Take(projects.number))
                Console.WriteLine("  " + p.IOServerName + " " + p.IOServerIP + ":" + p.IOServerPort + " " + p.ConfigFilePath);

            csharpStruct_ChannelPropertyArray channels;
            Console.WriteLine("channels: " + device.csPropertyAcquire.BrowserChannels(out channels));
            foreach (var c in channels.channelProperty.Take(channels.number))
                Console.WriteLine("  " + c.ChannelID + " " + c.ChannelName + " " + c.ChannelDriver + " (" + c.ChannelDescription + ")");

            csharpStruct_DevicePropertyArray devices;
            Console.WriteLine("devices: " + device.csPropertyAcquire.BrowserDevices(out devices, ""));
            foreach (var d in devices.deviceProperty.Take(devices.number))
                Console.WriteLine("  " + d.DeviceID + " " + d.DeviceName + " on " + d.ChannelName + " (" + d.DeviceDescription + ")");

            csharpStruct_TagPropertyArray tags;
            Console.WriteLine("tags: " + device.csPropertyAcquire.BrowseCollectTags(out tags, ""));
            foreach (var t in tags.tagProperty.Take(tags.number))
                Console.WriteLine("  " + t.TagAccessID + " " + t.TagFullName + " type " + t.TagDataType + " max " + t.MaxValue.strTagValue + " / " + t.MaxValue.dTagValue);

            Hashtable table = device.csPropertyAcquire.GetAllTagsIdNameToTable();
            Console.WriteLine("ID/name table: " + table.Count);
            // Hashtable order is not fixed, so entries are sorted by key text; keys compare as
            // strings, so 102 would come before 12.
            foreach (DictionaryEntry e in table.Cast<DictionaryEntry>().OrderBy(e => e.Key.ToString()))
                Console.WriteLine("  " + e.Key + " = " + e.Value);

            string[] names = { "Channel1.Device1.Speed", "Channel2.Device3.Operator", "No.Such.Tag" };
            int[] ids;
            Console.WriteLine("IDs by names: " + device.csPropertyAcquire.GetTagAccessIDsByNames(names, out ids));
            // Loops over ids and indexes names with the same i, so the two arrays must line up one
            // for one.
            for (int i = 0; i < ids.Length; i++)
                Console.WriteLine("  " + names[i] + " = " + ids[i]);

            // number matches the four entries; ID 102 is written twice, first with type 0 and an
            // integer, then with type 2 and a string, so the codes show how each pairing fares.
            var writes = new csharpStruct_AsyncWriteTagsArray
            {
                number = 4,
                TagsArray = new[] { Tag(102, 0, 1500, null), Tag(112, 2, 0, "Jones"), Tag(102, 2, 0, "fast"), Tag(999, 0, 1, null) }
            };
            int[] codes;
            // string.Join throws ArgumentNullException if codes comes back null.
            Console.WriteLine("sync write (102=1500, 112=\"Jones\", 102=\"fast\", 999=1): skipped " + device.csTagsSyncReadWrite.SyncWriteTags(writes, out codes)
                + ", iReturn " + string.Join(" ", codes));

            writes = new csharpStruct_AsyncWriteTagsArray { number = 3, TagsArray = new[] { Tag(107, 0, 40, null), Tag(0, 0, 1, null), Tag(107, 9, 0, "1") } };
            Console.WriteLine("async write (107=40, ID 0, type 9): skipped " + device.csTagsAsyncReadWrite.AsyncWriteTags(writes));

            Console.WriteLine("disconnect -> " + device.csIOServerConnect.IOServerDisconnect());
            return 0;
        }
    }
}
