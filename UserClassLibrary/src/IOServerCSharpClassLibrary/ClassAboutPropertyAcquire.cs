/*
 * Reads I/O server configuration through a native API and turns its text replies into managed
 * structs: server projects, channels, devices per channel, collected tags per device, tag IDs by
 * full name, and an ID-to-name table. Each call gets a handle from the delegate given to the
 * constructor and pins a fixed-size byte buffer. The native function fills that buffer and returns
 * a byte length. The bytes are then converted from the system default code page to a string that
 * is cut at the first NUL. The browse methods expect a leading record count, then '|'-separated
 * records of ','-separated fields, and they report 成功, 结果无数据 or 结果无效 as an int. With no channel
 * name, device browsing lists the channels and browses each one in turn, and the ID-to-name table
 * is cached per handle in a static dictionary shared by all instances until
 * DelAllTagsIdNameToTable drops it.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using IOServerCSharpCommom;

using UserClassLibrary;
using IOServerCSharpApiClassLibrary;

namespace IOServerCSharpClassLibrary
{
    /// <summary>
    /// Wraps the native browse calls in methods that return an eCSharpCallResult code as int and
    /// hand their data back through out parameters. An instance keeps only the handle delegate and
    /// the import object, while the tag table cache is static.
    /// </summary>
    public class ClassAboutPropertyAcquire
    {
        /// <summary>
        /// Invoked at the start of every method and never cached. A handle change between calls is
        /// picked up by the next call, and for the tag table it selects a different cache entry.
        /// </summary>
        getHandleDelegate GetHandleDelegate;
        /// <summary>
        /// Wrapper for the native entry points; each buffer passed to it is pinned only for the
        /// length of a single call.
        /// </summary>
        csCppAPIImport apiCppCall = new csCppAPIImport();
        /// <summary>
        /// The delegate is stored as given, and no handle is fetched until the first browse call.
        /// </summary>
        public ClassAboutPropertyAcquire(getHandleDelegate pdGetHandle)
        {
            this.GetHandleDelegate = pdGetHandle;
        }

        /// <summary>
        /// Fills one csharpStruct_ServerProperty per record, with 13 comma fields each in the order
        /// assigned below. It returns 结果无数据 when the native call wrote zero bytes. It returns 结果无效
        /// when a record is short, holds a non-numeric value where an integer is read, or goes past
        /// the declared count. Otherwise it returns 成功, including for a non-empty reply that holds
        /// no '|'.
        /// </summary>
        public int BrowserProjects(out csharpStruct_IOServerPropertyArray structIOServerPropertyArray)
        {
            // Fixed capacity. Encoding.Convert below reads only the first len bytes, and a len
            // above 300000 makes it throw.
            byte[] bpointAndLength = new byte[300000];
            long handle = 0;

            this.GetHandleDelegate(out handle);

            // Pinned so the garbage collector cannot move the array while native code writes
            // through its address; that address is not valid after Free.
            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            // len is used below as the number of bytes to decode, so nothing past it is read even
            // if the buffer holds more.
            int len = apiCppCall.KSIOCppCSharpBrowserProjects(handle, hList.AddrOfPinnedObject());
            hList.Free();
            // The bytes are treated as system default code page text and re-encoded to UTF-16
            // before decoding. Anything from the first NUL on is dropped by Split('\0')[0].
            string strAllGroupInfo = Encoding.Unicode.GetString(Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, len)).Split('\0')[0];

            // A reply of "2|rec|rec|" splits into ["2", rec, rec, ""]. Element 0 is the count, and
            // the loop below stops before the last element, so text after the final '|' is never
            // parsed.
            string[] group = strAllGroupInfo.Split('|');
            if (group.Length > 1)
            {
                // The array is sized from the declared count, not from the number of pieces. If
                // more records follow than declared, index b overruns the array and the catch
                // returns 结果无效. A non-numeric count throws out of the method, because this line is
                // outside the try.
                structIOServerPropertyArray.number = Convert.ToInt32(group[0]);
                structIOServerPropertyArray.serverProperty = new csharpStruct_ServerProperty[structIOServerPropertyArray.number];
            }
            else
            {
                structIOServerPropertyArray.number = 0;
                // A one-element placeholder keeps serverProperty non-null while number reports 0.
                structIOServerPropertyArray.serverProperty = new csharpStruct_ServerProperty[1];
            }
            // Checked only after the out parameter is assigned, since C# needs it set on every
            // return path. With len 0 the decoded string is empty and group has one element.
            if (len == 0) return (int)eCSharpCallResult.结果无数据;

            int b = 0;
            for (int i = 1; i < group.Length - 1; i++)
            {
                try
                {
                    // b is the zero-based slot for record i; i starts at 1 because group[0] holds
                    // the count.
                    b = i - 1;

                    string[] tagTemp = group[i].Split(',');
                    structIOServerPropertyArray.serverProperty[b].BackUpIP = tagTemp[0];
                    structIOServerPropertyArray.serverProperty[b].bUseSpecNetCard = Convert.ToInt32(tagTemp[1]);
                    structIOServerPropertyArray.serverProperty[b].ConfigFilePath = tagTemp[2];
                    structIOServerPropertyArray.serverProperty[b].HeartBeatDetectInterval = Convert.ToInt32(tagTemp[3]);
                    structIOServerPropertyArray.serverProperty[b].IOServerIP = tagTemp[4];
                    structIOServerPropertyArray.serverProperty[b].IOServerName = tagTemp[5];
                    structIOServerPropertyArray.serverProperty[b].IOServerPort = Convert.ToInt32(tagTemp[6]);
                    structIOServerPropertyArray.serverProperty[b].LocalSpecNetCardIP = tagTemp[7];
                    structIOServerPropertyArray.serverProperty[b].MaxAllowErrorsBeforeDisconnect = Convert.ToInt32(tagTemp[8]);
                    structIOServerPropertyArray.serverProperty[b].RedunFailoverMode = Convert.ToInt32(tagTemp[9]);
                    structIOServerPropertyArray.serverProperty[b].RedunSpecNetCardIP = tagTemp[10];
                    structIOServerPropertyArray.serverProperty[b].RedunStationBackUpIP = tagTemp[11];
                    structIOServerPropertyArray.serverProperty[b].RedunStationIP = tagTemp[12];
                }
                catch
                {
                    // Any exception ends parsing, whether from a short record, a bad integer or an
                    // overrun index. Slots filled before it stay in the out array, and number
                    // still holds the declared count.
                    return (int)eCSharpCallResult.结果无效;
                }
            }

            return (int)eCSharpCallResult.成功;
        }

        #region 获取结果到对象

        /// <summary>
        /// Uses the same buffer handling, decoding and record layout as BrowserProjects, with 17
        /// comma fields per channel. The ChannelName read here is what BrowserDevicesAddChannelName
        /// later passes back to BrowserDevices.
        /// </summary>
        public int BrowserChannels(out csharpStruct_ChannelPropertyArray structChannelPropertyArray)
        {

            string CallString = "";

            byte[] bpointAndLength = new byte[500000];
            long handle = 0;
            this.GetHandleDelegate(out handle);

            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            int len = apiCppCall.KSIOCppCSharpBrowserChannels(handle, hList.AddrOfPinnedObject(), CallString);
            hList.Free();
            string strAllGroupInfo = Encoding.Unicode.GetString(Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, len)).Split('\0')[0];

            string[] group = strAllGroupInfo.Split('|');
            if (group.Length > 1)
            {
                structChannelPropertyArray.number = Convert.ToInt32(group[0]);
                structChannelPropertyArray.channelProperty = new csharpStruct_ChannelProperty[structChannelPropertyArray.number];
            }
            else
            {
                structChannelPropertyArray.number = 0;
                structChannelPropertyArray.channelProperty = new csharpStruct_ChannelProperty[1];
            }
            if (len == 0) return (int)eCSharpCallResult.结果无数据;

            int b = 0;
            for (int i = 1; i < group.Length - 1; i++)
            {
                try
                {
                    b = i - 1;

                    string[] tagTemp = group[i].Split(',');
                    structChannelPropertyArray.channelProperty[b].ChannelDescription = tagTemp[0];
                    structChannelPropertyArray.channelProperty[b].ChannelDriver = tagTemp[1];
                    structChannelPropertyArray.channelProperty[b].ChannelID = Convert.ToInt32(tagTemp[2]);
                    structChannelPropertyArray.channelProperty[b].ChannelName = tagTemp[3];
                    structChannelPropertyArray.channelProperty[b].ChannelType = Convert.ToInt32(tagTemp[4]);
                    structChannelPropertyArray.channelProperty[b].ClsID = tagTemp[5];
                    structChannelPropertyArray.channelProperty[b].Timeout = Convert.ToInt32(tagTemp[6]);
                    structChannelPropertyArray.channelProperty[b].Baudrate = Convert.ToInt32(tagTemp[7]);
                    structChannelPropertyArray.channelProperty[b].Databits = Convert.ToInt32(tagTemp[8]);
                    structChannelPropertyArray.channelProperty[b].Stopbit = Convert.ToInt32(tagTemp[9]);
                    structChannelPropertyArray.channelProperty[b].Paritycheck = Convert.ToInt32(tagTemp[10]);
                    structChannelPropertyArray.channelProperty[b].Flowcontrol = Convert.ToInt32(tagTemp[11]);
                    structChannelPropertyArray.channelProperty[b].SerialportId = tagTemp[12];
                    structChannelPropertyArray.channelProperty[b].Reserverd7 = tagTemp[13];
                    structChannelPropertyArray.channelProperty[b].Reserverd8 = tagTemp[14];
                    structChannelPropertyArray.channelProperty[b].Reserverd9 = tagTemp[15];
                    structChannelPropertyArray.channelProperty[b].Reserverd10 = tagTemp[16];

                }
                catch
                {
                    return (int)eCSharpCallResult.结果无效;
                }

            }

            return (int)eCSharpCallResult.成功;
        }

        /// <summary>
        /// Browses the devices on the named channel and stamps each one with that channel name,
        /// since a record's 14 comma fields carry a channel ID but no name. A blank or
        /// whitespace-only name turns the call into a browse of all channels through
        /// BrowserDevicesAddChannelName.
        /// </summary>
        public int BrowserDevices(out csharpStruct_DevicePropertyArray structDevicePropertyArray, string LinkChannelName)
        {
            byte[] bpointAndLength = new byte[500000];
            long handle = 0;
            this.GetHandleDelegate(out handle);

            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            int len = apiCppCall.KSIOCppCSharpBrowserDevices(handle, hList.AddrOfPinnedObject(), LinkChannelName);
            hList.Free();
            string strAllGroupInfo = Encoding.Unicode.GetString(Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, len)).Split('\0')[0];

            string[] group = strAllGroupInfo.Split('|');
            if (group.Length > 1)
            {
                structDevicePropertyArray.number = Convert.ToInt32(group[0]);
                structDevicePropertyArray.deviceProperty = new csharpStruct_DeviceProperty[structDevicePropertyArray.number];

                // Reached only when the reply contained a '|'. The reply's count sizes the merged
                // result, and the records in this reply are not parsed. The helper's result code
                // is not checked, so this path returns 成功. A null name throws
                // NullReferenceException here.
                if (LinkChannelName.Trim().Length == 0)
                {
                    BrowserDevicesAddChannelName(out structDevicePropertyArray, structDevicePropertyArray.number);
                    return (int)eCSharpCallResult.成功;
                }
            }
            else
            {
                structDevicePropertyArray.number = 0;
                structDevicePropertyArray.deviceProperty = new csharpStruct_DeviceProperty[1];
            }
            if (len == 0) return (int)eCSharpCallResult.结果无数据;

            int b = 0;
            for (int i = 1; i < group.Length - 1; i++)
            {
                try
                {
                    b = i - 1;

                    string[] tagTemp = group[i].Split(',');

                    structDevicePropertyArray.deviceProperty[b].ChannelID = Convert.ToInt32(tagTemp[0]);
                    structDevicePropertyArray.deviceProperty[b].DeviceAddrString = tagTemp[1];
                    structDevicePropertyArray.deviceProperty[b].DeviceDescription = tagTemp[2];
                    structDevicePropertyArray.deviceProperty[b].DeviceID = Convert.ToInt32(tagTemp[3]);
                    structDevicePropertyArray.deviceProperty[b].DeviceName = tagTemp[4];
                    structDevicePropertyArray.deviceProperty[b].DeviceSeries = tagTemp[5];
                    structDevicePropertyArray.deviceProperty[b].MainDevicePriority = Convert.ToInt32(tagTemp[6]);
                    structDevicePropertyArray.deviceProperty[b].MaxRetryTime = Convert.ToInt32(tagTemp[7]);
                    structDevicePropertyArray.deviceProperty[b].MaxRetryTimeUnit = Convert.ToInt32(tagTemp[8]);
                    structDevicePropertyArray.deviceProperty[b].RedundanceStyle = Convert.ToInt32(tagTemp[9]);
                    structDevicePropertyArray.deviceProperty[b].RedunDeviceChannelID = Convert.ToInt32(tagTemp[10]);
                    structDevicePropertyArray.deviceProperty[b].RedunDeviceID = Convert.ToInt32(tagTemp[11]);
                    structDevicePropertyArray.deviceProperty[b].RetryInterval = Convert.ToInt32(tagTemp[12]);
                    structDevicePropertyArray.deviceProperty[b].RetryIntervalUnit = Convert.ToInt32(tagTemp[13]);
                    // Taken from the argument, not the reply. On the all-channels path, each
                    // per-channel call sets it to that channel's name.
                    structDevicePropertyArray.deviceProperty[b].ChannelName = LinkChannelName;
                }
                catch
                {
                    return (int)eCSharpCallResult.结果无效;
                }

            }

            return (int)eCSharpCallResult.成功;
        }

        /// <summary>
        /// Rebuilds the out array with number slots and fills it channel by channel, with k running
        /// on across channels without reset. For example, channel A with 2 devices and channel B
        /// with 1 device give slots 0 and 1 from A and slot 2 from B. The slot count comes from the
        /// caller's count, while the entries come from the per-channel replies.
        /// </summary>
        private int BrowserDevicesAddChannelName(out csharpStruct_DevicePropertyArray structDevicePropertyArray, int number)
        {
            structDevicePropertyArray.number = number;
            structDevicePropertyArray.deviceProperty = new csharpStruct_DeviceProperty[structDevicePropertyArray.number];


            csharpStruct_ChannelPropertyArray channelPropertyArray = new csharpStruct_ChannelPropertyArray();
            // The result code is ignored. When the native call wrote nothing, number is 0, so the
            // loop below runs zero times and every slot stays default.
            BrowserChannels(out channelPropertyArray);

            csharpStruct_DevicePropertyArray csharpStruct_DevicePropertyArraySample = new csharpStruct_DevicePropertyArray();
            int k = 0;
            for (int j = 0; j < channelPropertyArray.number; j++)
            {
                string LinkChannelName = channelPropertyArray.channelProperty[j].ChannelName;
                // Each per-channel call fetches the handle and makes its own native call into its
                // own buffer, replacing the out struct on each pass. Its result code is not
                // checked, so its number entries are copied whatever it returned.
                BrowserDevices(out csharpStruct_DevicePropertyArraySample, LinkChannelName);
                for (int i = 0; i < csharpStruct_DevicePropertyArraySample.number; i++)
                {
                    structDevicePropertyArray.deviceProperty[k] = csharpStruct_DevicePropertyArraySample.deviceProperty[i];
                    k++;
                }

            }


            return (int)eCSharpCallResult.成功;
        }

        //浏览获取该设备下的所有测点
        public int BrowseCollectTags(out csharpStruct_TagPropertyArray structTagPropertyArray, string DeviceName)
        {
            // The largest buffer in the class, allocated on every call. Each record has 42 comma
            // fields. Four of them are pairs, a type code followed by text, decoded into
            // MaxRawValue, MaxValue, MinRawValue and MinValue by one three-way rule.
            byte[] bpointAndLength = new byte[50000000];
            long handle = 0;
            this.GetHandleDelegate(out handle);

            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            int len = apiCppCall.KSIOCppCSharpBrowseCollectTags(handle, hList.AddrOfPinnedObject(), DeviceName);
            hList.Free();
            string strAllGroupInfo = Encoding.Unicode.GetString(Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, len)).Split('\0')[0];

            string[] group = strAllGroupInfo.Split('|');
            if (group.Length > 1)
            {
                structTagPropertyArray.number = Convert.ToInt32(group[0]);
                structTagPropertyArray.tagProperty = new csharpStruct_TagProperty[structTagPropertyArray.number];
            }
            else
            {
                structTagPropertyArray.number = 0;
                structTagPropertyArray.tagProperty = new csharpStruct_TagProperty[1];
            }
            if (len == 0) return (int)eCSharpCallResult.结果无数据;

            int b = 0;
            for (int i = 1; i < group.Length - 1; i++)
            {
                try
                {
                    b = i - 1;

                    string[] tagTemp = group[i].Split(',');

                    structTagPropertyArray.tagProperty[b].ChannelID = Convert.ToInt32(tagTemp[0]);
                    structTagPropertyArray.tagProperty[b].ChannelName = tagTemp[1];
                    structTagPropertyArray.tagProperty[b].CollectControl = Convert.ToInt32(tagTemp[2]);
                    structTagPropertyArray.tagProperty[b].CollectInterval = Convert.ToInt32(tagTemp[3]);
                    structTagPropertyArray.tagProperty[b].CollectOffset = Convert.ToInt32(tagTemp[4]);
                    structTagPropertyArray.tagProperty[b].ConvertType = Convert.ToInt32(tagTemp[5]);
                    structTagPropertyArray.tagProperty[b].DataBlockID = Convert.ToInt32(tagTemp[6]);
                    structTagPropertyArray.tagProperty[b].DeadBand = Convert.ToInt32(tagTemp[7]);
                    structTagPropertyArray.tagProperty[b].Description = tagTemp[8];
                    structTagPropertyArray.tagProperty[b].DeviceID = Convert.ToInt32(tagTemp[9]);
                    structTagPropertyArray.tagProperty[b].DeviceName = tagTemp[10];
                    structTagPropertyArray.tagProperty[b].GroupName = tagTemp[11];
                    structTagPropertyArray.tagProperty[b].IsFilter = Convert.ToInt32(tagTemp[12]);
                    structTagPropertyArray.tagProperty[b].ItemAccessMode = Convert.ToInt32(tagTemp[13]);
                    structTagPropertyArray.tagProperty[b].ItemDataType = Convert.ToInt32(tagTemp[14]);
                    structTagPropertyArray.tagProperty[b].ItemName = tagTemp[15];

                    // DataType first gets the raw type code from field 16, and each branch below
                    // overwrites it with a category. Codes 0 through dt_ts give 0, dt_ts+1 and
                    // dt_ts+2 give 1, and any other code, negatives included, gives 2.
                    structTagPropertyArray.tagProperty[b].MaxRawValue.DataType = Convert.ToInt32(tagTemp[16]);
                    int datatype = Convert.ToInt32(tagTemp[16]);
                    string sRawInfo = tagTemp[17];
                    if (-1 < datatype && datatype < (int)enum_Sim_DataType.dt_ts + 1)
                    {
                        structTagPropertyArray.tagProperty[b].MaxRawValue.DataType = 0;
                        // Integer category: the text must parse as Int32 and is stored in
                        // iTagValue and, widened, in dTagValue, while strTagValue gets the literal
                        // "NULL". Text such as "1.5" throws, and the catch returns 结果无效.
                        structTagPropertyArray.tagProperty[b].MaxRawValue.iTagValue = Convert.ToInt32(sRawInfo);
                        structTagPropertyArray.tagProperty[b].MaxRawValue.strTagValue = "NULL";
                        structTagPropertyArray.tagProperty[b].MaxRawValue.dTagValue = Convert.ToInt32(sRawInfo);
                    }
                    else if ((int)enum_Sim_DataType.dt_ts + 1 == datatype || datatype == (int)enum_Sim_DataType.dt_ts + 2)
                    {
                        structTagPropertyArray.tagProperty[b].MaxRawValue.DataType = 1;
                        string[] tagDoubleTemp = sRawInfo.Split('.');
                        // Only the integer part goes to iTagValue, so "12.345" stores 12 and
                        // "-0.5" stores 0.
                        structTagPropertyArray.tagProperty[b].MaxRawValue.iTagValue = Convert.ToInt32(tagDoubleTemp[0]);

                        // The fraction digits are read as an integer and scaled back down. For
                        // "12.345", 345 / 10^3 = 0.345, and the integer part 12 is added below to
                        // give 12.345 (for "-12.345" it is subtracted from -12). A value with no '.' or with more fraction digits than Int32
                        // holds throws, and the catch then returns 结果无效 for the whole reply.
                        double iRightBit = Convert.ToInt32(tagDoubleTemp[1]);

                        // Long fractions are scaled in two steps, with the same net effect as
                        // dividing by 10^length. For "1.2345678", 2345678 / 10000 = 234.5678, then
                        // / 10^(7-4) = 0.2345678. Leading zeros count toward the length, so "0.05"
                        // gives 5 / 10^2 = 0.05.
                        if (tagDoubleTemp[1].Length > 5)
                        {
                            iRightBit = iRightBit / 10000;
                            structTagPropertyArray.tagProperty[b].MaxRawValue.dTagValue = iRightBit / Math.Pow(10, tagDoubleTemp[1].Length - 4);
                        }
                        else
                        {
                            structTagPropertyArray.tagProperty[b].MaxRawValue.dTagValue = iRightBit / Math.Pow(10, tagDoubleTemp[1].Length);
                        }
                        iRightBit = Convert.ToInt32(tagDoubleTemp[0]);
                        // The sign comes from the text rather than the integer part, because "-0"
                        // parses to 0. For "-0.5" this gives 0 - 0.5 = -0.5, where adding would
                        // give +0.5.
                        structTagPropertyArray.tagProperty[b].MaxRawValue.dTagValue = sRawInfo.StartsWith("-") ? iRightBit - structTagPropertyArray.tagProperty[b].MaxRawValue.dTagValue : iRightBit + structTagPropertyArray.tagProperty[b].MaxRawValue.dTagValue;

                        // Unlike the integer category, the decimal category also keeps the
                        // received text.
                        structTagPropertyArray.tagProperty[b].MaxRawValue.strTagValue = sRawInfo;
                    }
                    else
                    {
                        // Any other type code is kept only as text, and both numeric fields are
                        // zeroed.
                        structTagPropertyArray.tagProperty[b].MaxRawValue.DataType = 2;
                        structTagPropertyArray.tagProperty[b].MaxRawValue.iTagValue = 0;
                        structTagPropertyArray.tagProperty[b].MaxRawValue.dTagValue = 0.0;
                        structTagPropertyArray.tagProperty[b].MaxRawValue.strTagValue = sRawInfo;
                    }
                    // Same three-way decoding as the raw maximum above, applied to type field 18
                    // and value field 19.
                    structTagPropertyArray.tagProperty[b].MaxValue.DataType = Convert.ToInt32(tagTemp[18]);
                    datatype = Convert.ToInt32(tagTemp[18]);
                    sRawInfo = tagTemp[19];
                    if (-1 < datatype && datatype < (int)enum_Sim_DataType.dt_ts + 1)
                    {
                        structTagPropertyArray.tagProperty[b].MaxValue.DataType = 0;
                        structTagPropertyArray.tagProperty[b].MaxValue.iTagValue = Convert.ToInt32(sRawInfo);
                        structTagPropertyArray.tagProperty[b].MaxValue.strTagValue = "NULL";
                        structTagPropertyArray.tagProperty[b].MaxValue.dTagValue = Convert.ToInt32(sRawInfo);
                    }
                    else if ((int)enum_Sim_DataType.dt_ts + 1 == datatype || datatype == (int)enum_Sim_DataType.dt_ts + 2)
                    {
                        structTagPropertyArray.tagProperty[b].MaxValue.DataType = 1;
                        string[] tagDoubleTemp = sRawInfo.Split('.');
                        structTagPropertyArray.tagProperty[b].MaxValue.iTagValue = Convert.ToInt32(tagDoubleTemp[0]);

                        double iRightBit = Convert.ToInt32(tagDoubleTemp[1]);

                        if (tagDoubleTemp[1].Length > 5)
                        {
                            iRightBit = iRightBit / 10000;
                            structTagPropertyArray.tagProperty[b].MaxValue.dTagValue = iRightBit / Math.Pow(10, tagDoubleTemp[1].Length - 4);
                        }
                        else
                        {
                            structTagPropertyArray.tagProperty[b].MaxValue.dTagValue = iRightBit / Math.Pow(10, tagDoubleTemp[1].Length);
                        }
                        iRightBit = Convert.ToInt32(tagDoubleTemp[0]);
                        structTagPropertyArray.tagProperty[b].MaxValue.dTagValue = sRawInfo.StartsWith("-") ? iRightBit - structTagPropertyArray.tagProperty[b].MaxValue.dTagValue : iRightBit + structTagPropertyArray.tagProperty[b].MaxValue.dTagValue;

                        structTagPropertyArray.tagProperty[b].MaxValue.strTagValue = sRawInfo;
                    }
                    else
                    {
                        structTagPropertyArray.tagProperty[b].MaxValue.DataType = 2;
                        structTagPropertyArray.tagProperty[b].MaxValue.iTagValue = 0;
                        structTagPropertyArray.tagProperty[b].MaxValue.dTagValue = 0.0;
                        structTagPropertyArray.tagProperty[b].MaxValue.strTagValue = sRawInfo;
                    }

                    // Same decoding applied to type field 20 and value field 21.
                    structTagPropertyArray.tagProperty[b].MinRawValue.DataType = Convert.ToInt32(tagTemp[20]);
                    datatype = Convert.ToInt32(tagTemp[20]);
                    sRawInfo = tagTemp[21];
                    if (-1 < datatype && datatype < (int)enum_Sim_DataType.dt_ts + 1)
                    {
                        structTagPropertyArray.tagProperty[b].MinRawValue.DataType = 0;
                        structTagPropertyArray.tagProperty[b].MinRawValue.iTagValue = Convert.ToInt32(sRawInfo);
                        structTagPropertyArray.tagProperty[b].MinRawValue.strTagValue = "NULL";
                        structTagPropertyArray.tagProperty[b].MinRawValue.dTagValue = Convert.ToInt32(sRawInfo);
                    }
                    else if ((int)enum_Sim_DataType.dt_ts + 1 == datatype || datatype == (int)enum_Sim_DataType.dt_ts + 2)
                    {
                        structTagPropertyArray.tagProperty[b].MinRawValue.DataType = 1;
                        string[] tagDoubleTemp = sRawInfo.Split('.');
                        structTagPropertyArray.tagProperty[b].MinRawValue.iTagValue = Convert.ToInt32(tagDoubleTemp[0]);

                        double iRightBit = Convert.ToInt32(tagDoubleTemp[1]);

                        if (tagDoubleTemp[1].Length > 5)
                        {
                            iRightBit = iRightBit / 10000;
                            structTagPropertyArray.tagProperty[b].MinRawValue.dTagValue = iRightBit / Math.Pow(10, tagDoubleTemp[1].Length - 4);
                        }
                        else
                        {
                            structTagPropertyArray.tagProperty[b].MinRawValue.dTagValue = iRightBit / Math.Pow(10, tagDoubleTemp[1].Length);
                        }
                        iRightBit = Convert.ToInt32(tagDoubleTemp[0]);
                        structTagPropertyArray.tagProperty[b].MinRawValue.dTagValue = sRawInfo.StartsWith("-") ? iRightBit - structTagPropertyArray.tagProperty[b].MinRawValue.dTagValue : iRightBit + structTagPropertyArray.tagProperty[b].MinRawValue.dTagValue;

                        structTagPropertyArray.tagProperty[b].MinRawValue.strTagValue = sRawInfo;
                    }
                    else
                    {
                        structTagPropertyArray.tagProperty[b].MinRawValue.DataType = 2;
                        structTagPropertyArray.tagProperty[b].MinRawValue.iTagValue = 0;
                        structTagPropertyArray.tagProperty[b].MinRawValue.dTagValue = 0.0;
                        structTagPropertyArray.tagProperty[b].MinRawValue.strTagValue = sRawInfo;
                    }

                    // Same decoding applied to type field 22 and value field 23.
                    structTagPropertyArray.tagProperty[b].MinValue.DataType = Convert.ToInt32(tagTemp[22]);
                    datatype = Convert.ToInt32(tagTemp[22]);
                    sRawInfo = tagTemp[23];
                    if (-1 < datatype && datatype < (int)enum_Sim_DataType.dt_ts + 1)
                    {
                        structTagPropertyArray.tagProperty[b].MinValue.DataType = 0;
                        structTagPropertyArray.tagProperty[b].MinValue.iTagValue = Convert.ToInt32(sRawInfo);
                        structTagPropertyArray.tagProperty[b].MinValue.strTagValue = "NULL";
                        structTagPropertyArray.tagProperty[b].MinValue.dTagValue = Convert.ToInt32(sRawInfo);
                    }
                    else if ((int)enum_Sim_DataType.dt_ts + 1 == datatype || datatype == (int)enum_Sim_DataType.dt_ts + 2)
                    {
                        structTagPropertyArray.tagProperty[b].MinValue.DataType = 1;
                        string[] tagDoubleTemp = sRawInfo.Split('.');
                        structTagPropertyArray.tagProperty[b].MinValue.iTagValue = Convert.ToInt32(tagDoubleTemp[0]);

                        double iRightBit = Convert.ToInt32(tagDoubleTemp[1]);

                        if (tagDoubleTemp[1].Length > 5)
                        {
                            iRightBit = iRightBit / 10000;
                            structTagPropertyArray.tagProperty[b].MinValue.dTagValue = iRightBit / Math.Pow(10, tagDoubleTemp[1].Length - 4);
                        }
                        else
                        {
                            structTagPropertyArray.tagProperty[b].MinValue.dTagValue = iRightBit / Math.Pow(10, tagDoubleTemp[1].Length);
                        }

                        iRightBit = Convert.ToInt32(tagDoubleTemp[0]);
                        structTagPropertyArray.tagProperty[b].MinValue.dTagValue = sRawInfo.StartsWith("-") ? iRightBit - structTagPropertyArray.tagProperty[b].MinValue.dTagValue : iRightBit + structTagPropertyArray.tagProperty[b].MinValue.dTagValue;

                        structTagPropertyArray.tagProperty[b].MinValue.strTagValue = sRawInfo;
                    }
                    else
                    {
                        structTagPropertyArray.tagProperty[b].MinValue.DataType = 2;
                        structTagPropertyArray.tagProperty[b].MinValue.iTagValue = 0;
                        structTagPropertyArray.tagProperty[b].MinValue.dTagValue = 0.0;
                        structTagPropertyArray.tagProperty[b].MinValue.strTagValue = sRawInfo;
                    }

                    // The remaining scalar fields run from 24 through 41. A record with fewer than
                    // 42 fields fails at its first missing index, and the call returns 结果无效.
                    structTagPropertyArray.tagProperty[b].RegName = tagTemp[24];
                    structTagPropertyArray.tagProperty[b].RegType = Convert.ToInt32(tagTemp[25]);
                    structTagPropertyArray.tagProperty[b].TagAccessID = Convert.ToInt32(tagTemp[26]);
                    structTagPropertyArray.tagProperty[b].TagDataType = Convert.ToInt32(tagTemp[27]);
                    structTagPropertyArray.tagProperty[b].TagFullName = tagTemp[28];
                    structTagPropertyArray.tagProperty[b].TagName = tagTemp[29];
                    structTagPropertyArray.tagProperty[b].TimeAdjustment = Convert.ToInt32(tagTemp[30]);
                    structTagPropertyArray.tagProperty[b].TimeZoneBias = Convert.ToInt32(tagTemp[31]);
                    structTagPropertyArray.tagProperty[b].TagGeneral1 = Convert.ToInt32(tagTemp[32]);
                    structTagPropertyArray.tagProperty[b].TagGeneral2 = Convert.ToInt32(tagTemp[33]);
                    structTagPropertyArray.tagProperty[b].TagGeneral3 = Convert.ToInt32(tagTemp[34]);
                    structTagPropertyArray.tagProperty[b].TagGeneral4 = Convert.ToInt32(tagTemp[35]);
                    structTagPropertyArray.tagProperty[b].TagGeneral5 = Convert.ToInt32(tagTemp[36]);
                    structTagPropertyArray.tagProperty[b].TagGeneral11 = tagTemp[37];
                    structTagPropertyArray.tagProperty[b].TagGeneral12 = tagTemp[38];
                    structTagPropertyArray.tagProperty[b].TagGeneral13 = tagTemp[39];
                    structTagPropertyArray.tagProperty[b].TagGeneral14 = tagTemp[40];
                    structTagPropertyArray.tagProperty[b].TagGeneral15 = tagTemp[41];

                }
                catch
                {
                    // A failure in one record abandons the rest of the reply, as in the other
                    // browse methods.
                    return (int)eCSharpCallResult.结果无效;
                }

            }

            return (int)eCSharpCallResult.成功;
        }

        private int BrowseCollectTagsHierarchical()
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Sends the names joined with ';' together with the name count, and reads back a
        /// ';'-separated list of integer IDs. For names ["A","B"] the request is "A;B;", and a
        /// reply of "101;102;" yields [101, 102]. The result length follows the reply, not the
        /// input. A non-numeric ID throws out of the method, since there is no try here.
        /// </summary>
        public int GetTagAccessIDsByNames(string[] TagFullName, out int[] intTagID)
        {
            byte[] bpointAndLength = new byte[2000000];
            long handle = 0;
            this.GetHandleDelegate(out handle);


            string CallString = "";
            for (int i = 0; i < TagFullName.Length; i++)
            {
                CallString = CallString + TagFullName[i] + ";";
            }

            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            int len = apiCppCall.KSIOCppCSharpGetTagAccessIDsByNames(handle, hList.AddrOfPinnedObject(), CallString, TagFullName.Length);
            hList.Free();
            string strAllGroupInfo = Encoding.Unicode.GetString(Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, len)).Split('\0')[0];

            string[] group = strAllGroupInfo.Split(';');
            if (group.Length > 1)
            {
                // The piece after the final ';' is never read, so only IDs followed by a separator
                // are converted.
                intTagID = new int[group.Length - 1];
                for (int i = 0; i < group.Length - 1; i++)
                {
                    intTagID[i] = Convert.ToInt32(group[i]);
                }
            }
            else
            {
                // An empty reply, or one with no ';', gives a single 0 and 结果无数据.
                intTagID = new int[1];
                intTagID[0] = 0;
                return (int)eCSharpCallResult.结果无数据;
            }
            return (int)eCSharpCallResult.成功;
        }
        /// <summary>
        /// Returns a table mapping tag ID text to full tag name for the current handle. It reads
        /// from the native side only on the first call per handle and serves the cached table after
        /// that, so native changes stay hidden until DelAllTagsIdNameToTable clears the entry.
        /// </summary>
        public Hashtable GetAllTagsIdNameToTable()
        {
            long handle = 0;
            this.GetHandleDelegate(out handle);
            // A handle below 1 returns a one-entry table keyed "0" that holds a message string
            // instead of tag data, and nothing is cached. That key is the only way to recognise
            // this case in the result.
            if (handle < 1)//exceptionalPoint
            {
                return new Hashtable() { { "0", "句柄无效" } };
            }


            Hashtable sHashtable;
            if (DictionaryTagProperty.TryGetValue(handle, out sHashtable))
            {
                // The cached instance itself is returned, so a caller that edits it changes what
                // later calls for the same handle receive.
                return sHashtable;//如果句柄不变就直接返回对象
            }
            //else从DLL缓存中读取赋值到字典中
            Hashtable IdNameByTable = new Hashtable();
            byte[] bpointAndLength = new byte[3000000];
            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            int len = apiCppCall.KSIOCppCSharpGetAllTagsNameAndID(handle, hList.AddrOfPinnedObject());
            hList.Free();
            string strGetLinks = Encoding.Unicode.GetString(Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, len)).Split('\0')[0];
            // The reply is a run of "id<fullname>" entries. "5<Dev.Tag1>7<Dev.Tag2>" splits on '>'
            // into ["5<Dev.Tag1", "7<Dev.Tag2", ""], and the loop bound skips the last piece.
            string[] TagArray = strGetLinks.Split('>');

            for (int i = 0; i < TagArray.Length - 1; i++)
            {
                int tempKey = TagArray[i].IndexOf("<", 0);
                // tempKey > 0 skips pieces with no '<', where IndexOf gives -1, and pieces that
                // start with '<', whose ID would be empty.
                if (tempKey > 0)
                {
                    string tagID = TagArray[i].Substring(0, tempKey);
                    // The name is everything after the first '<', so any further '<' characters
                    // stay part of it.
                    string tagIFullNaname = TagArray[i].Substring(tempKey + 1, TagArray[i].Length - tempKey - 1);
                    // Keys and values are strings, not ints. A repeated ID makes Hashtable.Add
                    // throw ArgumentException, which leaves the method before anything is cached.
                    IdNameByTable.Add(tagID, tagIFullNaname);
                }
            }
            // Stored in the static dictionary shared by every instance, so any object that later
            // reports the same handle gets this same table.
            DictionaryTagProperty.Add(handle, IdNameByTable);
            return IdNameByTable;
        }

        /// <summary>
        /// Drops the cached table for the current handle so the next GetAllTagsIdNameToTable reads
        /// fresh data from the native side. It returns 成功 on every path, including an invalid
        /// handle or no cached entry, and leaves tables cached for other handles in place.
        /// </summary>
        public int DelAllTagsIdNameToTable()
        {
            long handle = 0;
            this.GetHandleDelegate(out handle);
            if (handle < 1)//handle无效了
            {
                return (int)eCSharpCallResult.成功;
            }
            //没有读取入Dictionary
            Hashtable DictionaryTable;
            if (!DictionaryTagProperty.TryGetValue(handle, out DictionaryTable))
            {

                return (int)eCSharpCallResult.成功; //没有读取入，等效成功
            }
            DictionaryTagProperty.Remove(handle);
            return (int)eCSharpCallResult.成功;
        }

        //存储整个Dictionary键值对，分handle存储（支持多项目切换）
        static Dictionary<long, Hashtable> DictionaryTagProperty = new Dictionary<long, Hashtable>();
    }
}
