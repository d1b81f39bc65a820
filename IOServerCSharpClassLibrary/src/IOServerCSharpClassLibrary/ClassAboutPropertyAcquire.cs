/*
 * Wraps native browse calls of a C++ library in C# methods that list IOServer projects, channels,
 * devices and collection tags, map tag names to access IDs, and build a tag name-to-ID table. Each
 * public method gets the current handle from the delegate supplied to the constructor, pins a
 * large byte buffer and lets the native call fill it and return a byte length. It then decodes
 * those bytes to a string and splits it into records and fields. Most browse replies share one
 * shape: a count, then '|'-separated records of ','-separated fields, with the text after the last
 * '|' ignored. Browsing all devices reuses the channel browse and the per-channel device browse,
 * and the name-to-ID table is cached per handle in a static dictionary shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IOServerCSharpApiClassLibrary;
using IOServerCSharpCommom;
using UserClassLibrary;
using System.Runtime.InteropServices;
using System.Windows;
using System.Collections;


namespace IOServerCSharpClassLibrary
{
    /// <summary>
    /// Holds no handle of its own; every call fetches one through the delegate, so an instance uses
    /// whatever handle the delegate reports at call time.
    /// </summary>
    public class ClassAboutPropertyAcquire
    {
        /// <summary>获取句柄的回调</summary>
        private getHandleDelegate GetHandleDelegate;
        /// <summary>访问C++ DLL的对象</summary>
        private csCppAPIImport apiCppCall = new csCppAPIImport();

        /// <summary>类的构造函数</summary>  
        /// <param name="pdGetHandle">获取句柄的回调</param>
        public ClassAboutPropertyAcquire(getHandleDelegate pdGetHandle)
        {
            // The delegate is stored without a null check, so a null argument only shows up when a
            // method first invokes it.
            this.GetHandleDelegate = pdGetHandle;
        }
        /// <summary>
        /// 浏览IOServer工程列表
        /// </summary>
        /// <param name="structIOServerPropertyArray">输出IOServer工程信息结构体</param>
        /// <returns>成功返回0</returns>
        public int BrowserProjects(out csharpStruct_IOServerPropertyArray structIOServerPropertyArray)
        {
            // 300,000-byte output buffer; iLen is later used as a byte count inside this array, so
            // it must not exceed 300,000.
            byte[] bpointAndLength = new byte[300 * 1000];
            int TheHandle = 0;
            // The handle is read fresh on every call rather than kept from an earlier one.
            this.GetHandleDelegate(out TheHandle);
            // Pinning stops the garbage collector from moving the array while native code writes
            // through the raw address; the pin is released as soon as the call returns.
            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            int iLen = this.apiCppCall.KSIOCppCSharpBrowserProjects(TheHandle, hList.AddrOfPinnedObject());
            hList.Free();
            // The reply is in the system ANSI code page. Only its first iLen bytes are converted,
            // to UTF-16, and the text is read up to its first NUL.
            byte[] MyParameters = Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, iLen);
            string str2 = Encoding.Unicode.GetString(MyParameters).Split('\0')[0];
            // Reply shape: a count, then one '|'-terminated record per project. For
            // "2|a,...|b,...|" the split gives ["2", "a,...", "b,...", ""], so records sit at
            // indices 1 to Length-2.
            string[] aStr1 = str2.Split('|');
            string[] aStr2;

            // With no '|' at all the reply has no count, so the output gets number 0 and a
            // one-element array; both fields are set before any return because the out parameter
            // must be assigned on every path.
            if (aStr1.Length > 1)
            {
                // Convert.ToInt32 throws if the first field is not numeric; this runs outside the
                // try, so the exception leaves the method instead of becoming -2.
                structIOServerPropertyArray.number = Convert.ToInt32(aStr1[0]);
                // The array is sized from the declared count, not from the number of records
                // actually present.
                structIOServerPropertyArray.serverProperty = new csharpStruct_ServerProperty[structIOServerPropertyArray.number];
            }
            else
            {
                structIOServerPropertyArray.number = 0;
                structIOServerPropertyArray.serverProperty = new csharpStruct_ServerProperty[1];
            }
            // An empty reply returns -1, with the output already holding number 0 from the branch
            // above.
            if (iLen == 0)
            {
                return -1;
            }
            else
            {
                // The loop stops before the last split element, the empty text after the final
                // '|'. Record i fills slot i-1.
                for (int i = 1; i < aStr1.Length - 1; i++)
                {
                    try
                    {
                        // Each project record needs at least 13 comma fields, mapped by position
                        // below; extra fields are ignored.
                        aStr2 = aStr1[i].Split(',');
                        structIOServerPropertyArray.serverProperty[i - 1].BackUpIP = aStr2[0];
                        structIOServerPropertyArray.serverProperty[i - 1].bUseSpecNetCard = Convert.ToInt32(aStr2[1]);
                        structIOServerPropertyArray.serverProperty[i - 1].ConfigFilePath = aStr2[2];
                        structIOServerPropertyArray.serverProperty[i - 1].HeartBeatDetectInterval = Convert.ToInt32(aStr2[3]);
                        structIOServerPropertyArray.serverProperty[i - 1].IOServerIP = aStr2[4];
                        structIOServerPropertyArray.serverProperty[i - 1].IOServerName = aStr2[5];
                        structIOServerPropertyArray.serverProperty[i - 1].IOServerPort = Convert.ToInt32(aStr2[6]);
                        structIOServerPropertyArray.serverProperty[i - 1].LocalSpecNetCardIP = aStr2[7];
                        structIOServerPropertyArray.serverProperty[i - 1].MaxAllowErrorsBeforeDisconnect = Convert.ToInt32(aStr2[8]);
                        structIOServerPropertyArray.serverProperty[i - 1].RedunFailoverMode = Convert.ToInt32(aStr2[9]);
                        structIOServerPropertyArray.serverProperty[i - 1].RedunSpecNetCardIP = aStr2[10];
                        structIOServerPropertyArray.serverProperty[i - 1].RedunStationBackUpIP = aStr2[11];
                        structIOServerPropertyArray.serverProperty[i - 1].RedunStationIP = aStr2[12];
                    }
                    catch
                    {
                        // A missing field, a non-numeric number field, or more records than the
                        // declared count throws here and ends parsing with -2; slots already
                        // filled keep their values.
                        return -2;
                    }
                }
                // 0 also covers a reply whose count is larger than its records, leaving the
                // remaining slots at their default values.
                return 0;
            }
        }

        /// <summary>
        /// 浏览IOServer的所有通道列表
        /// </summary>
        /// <param name="structChannelPropertyArray">输出通道信息结构体</param>
        /// <returns>成功返回0</returns>
        public int BrowserChannels(out csharpStruct_ChannelPropertyArray structChannelPropertyArray)
        {
            // The native filter argument is always empty in this method.
            string channelName = "";
            // 500,000-byte buffer, used in the same pin, call, free and decode sequence as
            // BrowserProjects.
            byte[] bpointAndLength = new byte[500 * 1000];
            int TheHandle = 0;
            this.GetHandleDelegate(out TheHandle);
            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            int iLen = this.apiCppCall.KSIOCppCSharpBrowserChannels(TheHandle, hList.AddrOfPinnedObject(), channelName);
            hList.Free();
            byte[] MyParameters = Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, iLen);
            string str2 = Encoding.Unicode.GetString(MyParameters).Split('\0')[0];
            // Same count-then-'|'-record layout as the project reply.
            string[] aStr1 = str2.Split('|');
            string[] aStr2;
            if (aStr1.Length > 1)
            {
                // As in BrowserProjects, a non-numeric count throws outside the try.
                structChannelPropertyArray.number = Convert.ToInt32(aStr1[0]);
                structChannelPropertyArray.channelProperty = new csharpStruct_ChannelProperty[structChannelPropertyArray.number];
            }
            else
            {
                structChannelPropertyArray.number = 0;
                structChannelPropertyArray.channelProperty = new csharpStruct_ChannelProperty[1];
            }
            // -1 on an empty reply, with number already set to 0.
            if (iLen == 0)
            {
                return -1;
            }
            else
            {
                for (int i = 1; i < aStr1.Length - 1; i++)
                {
                    try
                    {
                        // Channel records need 17 fields; the last four are copied unchanged into
                        // the string fields Reserverd7 to Reserverd10.
                        aStr2 = aStr1[i].Split(',');
                        structChannelPropertyArray.channelProperty[i - 1].ChannelDescription = aStr2[0];
                        structChannelPropertyArray.channelProperty[i - 1].ChannelDriver = aStr2[1];
                        structChannelPropertyArray.channelProperty[i - 1].ChannelID = Convert.ToInt32(aStr2[2]);
                        structChannelPropertyArray.channelProperty[i - 1].ChannelName = aStr2[3];
                        structChannelPropertyArray.channelProperty[i - 1].ChannelType = Convert.ToInt32(aStr2[4]);
                        structChannelPropertyArray.channelProperty[i - 1].ClsID = aStr2[5];
                        structChannelPropertyArray.channelProperty[i - 1].Timeout = Convert.ToInt32(aStr2[6]);
                        structChannelPropertyArray.channelProperty[i - 1].Baudrate = Convert.ToInt32(aStr2[7]);
                        structChannelPropertyArray.channelProperty[i - 1].Databits = Convert.ToInt32(aStr2[8]);
                        structChannelPropertyArray.channelProperty[i - 1].Stopbit = Convert.ToInt32(aStr2[9]);
                        structChannelPropertyArray.channelProperty[i - 1].Paritycheck = Convert.ToInt32(aStr2[10]);
                        structChannelPropertyArray.channelProperty[i - 1].Flowcontrol = Convert.ToInt32(aStr2[11]);
                        structChannelPropertyArray.channelProperty[i - 1].SerialportId = aStr2[12];
                        structChannelPropertyArray.channelProperty[i - 1].Reserverd7 = aStr2[13];
                        structChannelPropertyArray.channelProperty[i - 1].Reserverd8 = aStr2[14];
                        structChannelPropertyArray.channelProperty[i - 1].Reserverd9 = aStr2[15];
                        structChannelPropertyArray.channelProperty[i - 1].Reserverd10 = aStr2[16];
                    }
                    catch
                    {
                        // -2 on the first parse or index failure, as in BrowserProjects.
                        return -2;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// 浏览指定通道下面的设备
        /// </summary>
        /// <param name="structDevicePropertyArray">设备信息结构体</param>
        /// <param name="LinkChannelName">指定通道名字，如果为空，那么获取所有的设备</param>
        /// <returns>成功返回0</returns>
        public int BrowserDevices(out csharpStruct_DevicePropertyArray structDevicePropertyArray, string LinkChannelName)
        {
            // The channel name is passed to the native call as given. When it is blank, the parsed
            // count only sizes the result, and the list is rebuilt channel by channel.
            byte[] bpointAndLength = new byte[500 * 1000];
            int TheHandle = 0;
            this.GetHandleDelegate(out TheHandle);
            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            int iLen = this.apiCppCall.KSIOCppCSharpBrowserDevices(TheHandle, hList.AddrOfPinnedObject(), LinkChannelName);
            hList.Free();
            byte[] MyParameters = Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, iLen);
            string str2 = Encoding.Unicode.GetString(MyParameters).Split('\0')[0];
            string[] aStr1 = str2.Split('|');
            string[] aStr2;
            if (aStr1.Length > 1)
            {
                // A non-numeric count throws here, outside the try.
                structDevicePropertyArray.number = Convert.ToInt32(aStr1[0]);
                structDevicePropertyArray.deviceProperty = new csharpStruct_DeviceProperty[structDevicePropertyArray.number];

                // Whitespace-only names count as blank. This path returns 0 at once, skipping the
                // iLen check and the record parsing.
                if (LinkChannelName.Trim().Length == 0)
                {
                    // BrowserDevicesAddChannelName reassigns the whole output struct, replacing
                    // the array just allocated, so the records of the unfiltered reply are never
                    // parsed.
                    this.BrowserDevicesAddChannelName(out structDevicePropertyArray, structDevicePropertyArray.number);
                    return 0;
                }

            }
            else
            {
                structDevicePropertyArray.number = 0;
                structDevicePropertyArray.deviceProperty = new csharpStruct_DeviceProperty[1];
            }
            // -1 on an empty reply for a named channel.
            if (iLen == 0)
            {
                return -1;
            }
            else
            {
                for (int i = 1; i < aStr1.Length - 1; i++)
                {
                    try
                    {
                        // Device records need 14 fields; ChannelName is not part of the record and
                        // is taken from the filter argument instead.
                        aStr2 = aStr1[i].Split(',');
                        structDevicePropertyArray.deviceProperty[i - 1].ChannelID = Convert.ToInt32(aStr2[0]);
                        structDevicePropertyArray.deviceProperty[i - 1].DeviceAddrString = aStr2[1];
                        structDevicePropertyArray.deviceProperty[i - 1].DeviceDescription = aStr2[2];
                        structDevicePropertyArray.deviceProperty[i - 1].DeviceID = Convert.ToInt32(aStr2[3]);
                        structDevicePropertyArray.deviceProperty[i - 1].DeviceName = aStr2[4];
                        structDevicePropertyArray.deviceProperty[i - 1].DeviceSeries = aStr2[5];
                        structDevicePropertyArray.deviceProperty[i - 1].MainDevicePriority = Convert.ToInt32(aStr2[6]);
                        structDevicePropertyArray.deviceProperty[i - 1].MaxRetryTime = Convert.ToInt32(aStr2[7]);
                        structDevicePropertyArray.deviceProperty[i - 1].MaxRetryTimeUnit = Convert.ToInt32(aStr2[8]);
                        structDevicePropertyArray.deviceProperty[i - 1].RedundanceStyle = Convert.ToInt32(aStr2[9]);
                        structDevicePropertyArray.deviceProperty[i - 1].RedunDeviceChannelID = Convert.ToInt32(aStr2[10]);
                        structDevicePropertyArray.deviceProperty[i - 1].RedunDeviceID = Convert.ToInt32(aStr2[11]);
                        structDevicePropertyArray.deviceProperty[i - 1].RetryInterval = Convert.ToInt32(aStr2[12]);
                        structDevicePropertyArray.deviceProperty[i - 1].RetryIntervalUnit = Convert.ToInt32(aStr2[13]);
                        // This is how per-channel results carry their channel name, which the
                        // merge in BrowserDevicesAddChannelName depends on.
                        structDevicePropertyArray.deviceProperty[i - 1].ChannelName = LinkChannelName;
                    }
                    catch
                    {
                        // -2 on the first malformed device record.
                        return -2;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// 浏览所有设备并且增加通道名字的字段
        /// </summary>
        /// <param name="structDevicePropertyArray">带有通道名字的设备列表</param>
        /// <param name="number">设备的数量</param>
        /// <returns>成功返回0</returns>
        private int BrowserDevicesAddChannelName(out csharpStruct_DevicePropertyArray structDevicePropertyArray, int number)
        {
            // number is the total device count from the unfiltered reply, and the merged array is
            // sized to it.
            structDevicePropertyArray.number = number;
            structDevicePropertyArray.deviceProperty = new csharpStruct_DeviceProperty[structDevicePropertyArray.number];
            
            // The initial values are overwritten by the out calls that follow.
            csharpStruct_ChannelPropertyArray channelPropertyArray = new  csharpStruct_ChannelPropertyArray();
            // The status codes of this call and of the per-channel calls below are not inspected;
            // only the counts in their out structs drive the loops.
            this.BrowserChannels(out channelPropertyArray);
            csharpStruct_DevicePropertyArray devicePropertyArray = new csharpStruct_DevicePropertyArray();
            int iDeviceNumber = 0;
            // Loops over the declared channel count from BrowserChannels.
            for (int i = 0; i < channelPropertyArray.number; i++)
            {
                string channelName = channelPropertyArray.channelProperty[i].ChannelName;
                // Each call makes its own native browse with a non-blank name, so it takes the
                // parsing path and sets every device's ChannelName to channelName.
                this.BrowserDevices(out devicePropertyArray, channelName);
                for (int j = 0; j < devicePropertyArray.number; j++)
                {
                    // iDeviceNumber runs across channels, so devices are packed in channel order:
                    // channels with 2 and 3 devices and a total of 5 fill slots 0 to 4. The index
                    // is not bounds-checked, so the per-channel counts must add up to at most
                    // number.
                    structDevicePropertyArray.deviceProperty[iDeviceNumber++] = devicePropertyArray.deviceProperty[j];
                }
            }
            // Always 0, which BrowserDevices passes on to its caller.
            return 0;
        }

        /// <summary>
        /// 浏览采集标签
        /// </summary>
        /// <param name="structTagPropertyArray">采集标签信息</param>
        /// <param name="DeviceName">设备名字，如果为空的话，那么获取所有的标签。</param>
        /// <returns>成功返回0</returns>
        public int BrowseCollectTags(out csharpStruct_TagPropertyArray structTagPropertyArray, string DeviceName)
        {
            // 50,000,000-byte buffer, pinned and freed around the native call like the other
            // browses.
            byte[] bpointAndLength = new byte[50 * 1000 * 1000];
            int TheHandle = 0;
            this.GetHandleDelegate(out TheHandle);
            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            // DeviceName is passed through as given; unlike BrowserDevices, a blank name has no
            // separate code path here.
            int iLen = this.apiCppCall.KSIOCppCSharpBrowseCollectTags(TheHandle, hList.AddrOfPinnedObject(), DeviceName);
            hList.Free();
            byte[] MyParameters = Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, iLen);
            string str2 = Encoding.Unicode.GetString(MyParameters).Split('\0')[0];
            string[] aStr1 = str2.Split('|');
            string[] aStr2;
            // Scratch variables for decoding the four typed value pairs below, with a separate set
            // for each pair.
            int DataType;
            string valueString;
            string[] aStrNum;
            double dTemp;
            string[] aStrNum2;
            double dTemp2;
            string[] aStrNum3;
            double dTemp3;
            string[] aStrNum4;
            double dTemp4;
            if (aStr1.Length > 1)
            {
                // A non-numeric count throws outside the try, as in the other browses.
                structTagPropertyArray.number = Convert.ToInt32(aStr1[0]);
                structTagPropertyArray.tagProperty = new csharpStruct_TagProperty[structTagPropertyArray.number];
            }
            else
            {
                structTagPropertyArray.number = 0;
                structTagPropertyArray.tagProperty = new csharpStruct_TagProperty[1];
            }
            if (iLen == 0)
            {
                return -1;
            }
            else
            {
                // Same record loop as the other browses, one tag per record.
                for (int i = 1; i < aStr1.Length - 1; i++)
                {
                    try
                    {
                        // Tag records need 42 fields (indices 0 to 41); fields 16 to 23 are four
                        // type/value pairs for MaxRawValue, MaxValue, MinRawValue and MinValue.
                        aStr2 = aStr1[i].Split(',');
                        structTagPropertyArray.tagProperty[i - 1].ChannelID = Convert.ToInt32(aStr2[0]);
                        structTagPropertyArray.tagProperty[i - 1].ChannelName = aStr2[1];
                        structTagPropertyArray.tagProperty[i - 1].CollectControl = Convert.ToInt32(aStr2[2]);
                        structTagPropertyArray.tagProperty[i - 1].CollectInterval =Convert.ToInt32( aStr2[3]);
                        structTagPropertyArray.tagProperty[i - 1].CollectOffset = Convert.ToInt32(aStr2[4]);
                        structTagPropertyArray.tagProperty[i - 1].ConvertType = Convert.ToInt32(aStr2[5]);
                        structTagPropertyArray.tagProperty[i - 1].DataBlockID = Convert.ToInt32(aStr2[6]);
                        structTagPropertyArray.tagProperty[i - 1].DeadBand = Convert.ToInt32(aStr2[7]);
                        structTagPropertyArray.tagProperty[i - 1].Description = aStr2[8];
                        structTagPropertyArray.tagProperty[i - 1].DeviceID = Convert.ToInt32(aStr2[9]);
                        structTagPropertyArray.tagProperty[i - 1].DeviceName = aStr2[10];
                        structTagPropertyArray.tagProperty[i - 1].GroupName = aStr2[11];
                        structTagPropertyArray.tagProperty[i - 1].IsFilter = Convert.ToInt32(aStr2[12]);
                        structTagPropertyArray.tagProperty[i - 1].ItemAccessMode = Convert.ToInt32(aStr2[13]);
                        structTagPropertyArray.tagProperty[i - 1].ItemDataType = Convert.ToInt32(aStr2[14]);
                        structTagPropertyArray.tagProperty[i - 1].ItemName = aStr2[15];

                        // The raw type code is stored first and then replaced by a category in
                        // every branch below: 0 for integer, 1 for decimal, 2 for text.
                        structTagPropertyArray.tagProperty[i - 1].MaxRawValue.DataType = Convert.ToInt32(aStr2[16]);
                        DataType = Convert.ToInt32(aStr2[16]);
                        valueString = aStr2[17];
                        // Type codes 0 to 8 are read as integers; the same integer goes into
                        // iTagValue and dTagValue, and strTagValue is set to the text NULL. A
                        // value such as "3.5" fails Convert.ToInt32 here and ends parsing with -2.
                        if ((DataType > -1) & (DataType < 9))
                        {
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.DataType = 0;
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.iTagValue = Convert.ToInt32(valueString);
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.strTagValue = "NULL";
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.dTagValue = Convert.ToInt32(valueString);
                        }
                        else if ((DataType == 9) | (DataType == 10))
                        {
                            // Codes 9 and 10 are read as decimal text split on '.'; a value with
                            // no '.' has no aStrNum[1] and ends parsing with -2.
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.DataType = 1;
                            aStrNum = valueString.Split('.');
                            // iTagValue keeps only the integer part, so "12.25" stores 12.
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.iTagValue = Convert.ToInt32(aStrNum[0]);
                            // The fraction digits are parsed as an Int32, so leading zeros vanish,
                            // but the text length keeps the scale: "1.05" gives 5 / 10^2 = 0.05.
                            // Fraction digits beyond the Int32 range throw and give -2.
                            dTemp = Convert.ToInt32(aStrNum[1]);
                            // For six or more fraction digits the division is split into 10^4 and
                            // then 10^(length-4), which totals 10^length. For "1.234567": 234567 /
                            // 10000 = 23.4567, then / 10^2 = 0.234567.
                            if (aStrNum[1].Length > 5)
                            {
                                dTemp = dTemp / 10000;
                                structTagPropertyArray.tagProperty[i - 1].MaxRawValue.dTagValue = dTemp /( Math.Pow(10.0, aStrNum[1].Length - 4));
                            }
                            else
                            {
                                // A fraction of up to five digits is scaled by its own length. For
                                // example, "12.25" gives 25 / 10^2 = 0.25, and adding the integer
                                // part 12 below gives dTagValue 12.25; for "-12.25" it is
                                // subtracted from -12, giving -12.25.
                                structTagPropertyArray.tagProperty[i - 1].MaxRawValue.dTagValue = dTemp / (Math.Pow(10.0, aStrNum[1].Length));
                            }
                            // The integer part is parsed again, this time into the double that is
                            // combined with the fraction.
                            dTemp = Convert.ToInt32(aStrNum[0]);
                            // The sign comes from the text, not from the integer part, so "-0.5"
                            // gives 0 - 0.5 = -0.5 even though "-0" parses to 0.
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.dTagValue = valueString.StartsWith("-") ? dTemp - structTagPropertyArray.tagProperty[i - 1].MaxRawValue.dTagValue : dTemp + structTagPropertyArray.tagProperty[i - 1].MaxRawValue.dTagValue;
                            // The decimal text is kept as given, alongside the numeric forms.
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.strTagValue = valueString;
                        }
                        else
                        {
                            // Any other code, including negatives and values above 10, is treated
                            // as text: the numeric fields are zeroed and the raw string is kept.
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.DataType = 2;
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.iTagValue = 0;
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.dTagValue = 0.0;
                            structTagPropertyArray.tagProperty[i - 1].MaxRawValue.strTagValue = valueString;
                        }


                        // MaxValue uses fields 18 and 19 with the same three-way decoding as
                        // MaxRawValue.
                        structTagPropertyArray.tagProperty[i - 1].MaxValue.DataType = Convert.ToInt32(aStr2[18]);
                        DataType = Convert.ToInt32(aStr2[18]);
                        valueString = aStr2[19];
                        if ((DataType > -1) & (DataType < 9))
                        {
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.DataType = 0;
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.iTagValue = Convert.ToInt32(valueString);
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.strTagValue = "NULL";
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.dTagValue = Convert.ToInt32(valueString);
                        }
                        else if (DataType == 9 || DataType == 10)
                        {
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.DataType = 1;
                            aStrNum2 = valueString.Split('.');
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.iTagValue = Convert.ToInt32(aStrNum2[0]);
                            dTemp2 = Convert.ToInt32(aStrNum2[1]);
                            // Same split scaling for six or more fraction digits as for
                            // MaxRawValue.
                            if (aStrNum2[1].Length > 5)
                            {
                                dTemp2 = dTemp2 / 10000;
                                structTagPropertyArray.tagProperty[i - 1].MaxValue.dTagValue = dTemp2 / (Math.Pow(10.0, aStrNum2[1].Length - 4));
                            }
                            else
                            {
                                structTagPropertyArray.tagProperty[i - 1].MaxValue.dTagValue = dTemp2 / (Math.Pow(10.0, aStrNum2[1].Length));
                            }
                            dTemp2 = Convert.ToInt32(aStrNum2[0]);
                            // Same sign rule based on the text: "-3.75" gives -3 - 0.75 = -3.75.
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.dTagValue = valueString.StartsWith("-") ? dTemp2 - structTagPropertyArray.tagProperty[i - 1].MaxValue.dTagValue : dTemp2 + structTagPropertyArray.tagProperty[i - 1].MaxValue.dTagValue;
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.strTagValue = valueString;
                        }
                        else
                        {
                            // Text category: numeric parts zeroed, string kept.
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.DataType = 2;
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.iTagValue = 0;
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.dTagValue = 0.0;
                            structTagPropertyArray.tagProperty[i - 1].MaxValue.strTagValue = valueString;

                        }

                        // MinRawValue uses fields 20 and 21, decoded the same way.
                        structTagPropertyArray.tagProperty[i - 1].MinRawValue.DataType = Convert.ToInt32(aStr2[20]);
                        DataType = Convert.ToInt32(aStr2[20]);
                        valueString = aStr2[21];
                        if ((DataType > -1) & (DataType < 9))
                        {
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.DataType = 0;
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.iTagValue = Convert.ToInt32(valueString);
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.strTagValue = "NULL";
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.dTagValue = Convert.ToInt32(valueString);
                        }
                        else if (DataType == 9 || DataType == 10)
                        {
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.DataType = 1;
                            aStrNum3 = valueString.Split('.');
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.iTagValue = Convert.ToInt32(aStrNum3[0]);
                            dTemp3 = Convert.ToInt32(aStrNum3[1]);
                            // For "-2.1234567": 1234567 / 10000 = 123.4567, then / 10^3 =
                            // 0.1234567, and -2 - 0.1234567 = -2.1234567.
                            if (aStrNum3[1].Length > 5)
                            {
                                dTemp3 = dTemp3 / 10000;
                                structTagPropertyArray.tagProperty[i - 1].MinRawValue.dTagValue = dTemp3 / (Math.Pow(10.0, aStrNum3[1].Length - 4));
                            }
                            else
                            {
                                structTagPropertyArray.tagProperty[i - 1].MinRawValue.dTagValue = dTemp3 / (Math.Pow(10.0, aStrNum3[1].Length));
                            }
                            dTemp3 = Convert.ToInt32(aStrNum3[0]);
                            // A leading '-' decides whether the fraction is subtracted from or
                            // added to the integer part.
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.dTagValue = valueString.StartsWith("-") ? dTemp3 - structTagPropertyArray.tagProperty[i - 1].MinRawValue.dTagValue : dTemp3 + structTagPropertyArray.tagProperty[i - 1].MinRawValue.dTagValue;
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.strTagValue = valueString;


                        }
                        else
                        {
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.DataType = 2;
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.iTagValue = 0;
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.dTagValue = 0.0;
                            structTagPropertyArray.tagProperty[i - 1].MinRawValue.strTagValue = valueString;

                        }


                        // MinValue uses fields 22 and 23.
                        structTagPropertyArray.tagProperty[i - 1].MinValue.DataType = Convert.ToInt32(aStr2[22]);
                        DataType = Convert.ToInt32(aStr2[22]);
                        valueString = aStr2[23];
                        if ((DataType > -1) & (DataType < 9))
                        {
                            structTagPropertyArray.tagProperty[i - 1].MinValue.DataType = 0;
                            structTagPropertyArray.tagProperty[i - 1].MinValue.iTagValue = Convert.ToInt32(valueString);
                            structTagPropertyArray.tagProperty[i - 1].MinValue.strTagValue = "NULL";
                            structTagPropertyArray.tagProperty[i - 1].MinValue.dTagValue = Convert.ToInt32(valueString);
                        }
                        else if (DataType == 9 || DataType == 10)
                        {
                            structTagPropertyArray.tagProperty[i - 1].MinValue.DataType = 1;
                            aStrNum4 = valueString.Split('.');
                            structTagPropertyArray.tagProperty[i - 1].MinValue.iTagValue = Convert.ToInt32(aStrNum4[0]);
                            dTemp4 = Convert.ToInt32(aStrNum4[1]);
                            // Fractions of six or more digits take the two-step division here too.
                            if (aStrNum4[1].Length > 5)
                            {
                                dTemp4 = dTemp4 / 10000;
                                structTagPropertyArray.tagProperty[i - 1].MinValue.dTagValue = dTemp4 / (Math.Pow(10.0, aStrNum4[1].Length - 4));
                            }
                            else
                            {
                                structTagPropertyArray.tagProperty[i - 1].MinValue.dTagValue = dTemp4 / (Math.Pow(10.0, aStrNum4[1].Length));
                            }
                            dTemp4 = Convert.ToInt32(aStrNum4[0]);
                            // For "-7.5": fraction 0.5, integer -7, result -7.5 because the text
                            // starts with '-'.
                            structTagPropertyArray.tagProperty[i - 1].MinValue.dTagValue = valueString.StartsWith("-") ? dTemp4 - structTagPropertyArray.tagProperty[i - 1].MinValue.dTagValue : dTemp4 + structTagPropertyArray.tagProperty[i - 1].MinValue.dTagValue;
                            structTagPropertyArray.tagProperty[i - 1].MinValue.strTagValue = valueString;


                        }
                        else
                        {
                            // Text category, as in the other three value pairs.
                            structTagPropertyArray.tagProperty[i - 1].MinValue.DataType = 2;
                            structTagPropertyArray.tagProperty[i - 1].MinValue.iTagValue = 0;
                            structTagPropertyArray.tagProperty[i - 1].MinValue.dTagValue = 0.0;
                            structTagPropertyArray.tagProperty[i - 1].MinValue.strTagValue = valueString;
                        }

                        // The remaining fields 24 to 41 map by position; 25 to 27 and 30 to 36 are
                        // parsed as integers, and 37 to 41 stay strings.
                        structTagPropertyArray.tagProperty[i - 1].RegName = aStr2[24];
                        structTagPropertyArray.tagProperty[i - 1].RegType =Convert.ToInt32( aStr2[25]);
                        structTagPropertyArray.tagProperty[i - 1].TagAccessID = Convert.ToInt32(aStr2[26]);
                        structTagPropertyArray.tagProperty[i - 1].TagDataType = Convert.ToInt32(aStr2[27]);
                        structTagPropertyArray.tagProperty[i - 1].TagFullName = aStr2[28];
                        structTagPropertyArray.tagProperty[i - 1].TagName = aStr2[29];
                        structTagPropertyArray.tagProperty[i - 1].TimeAdjustment = Convert.ToInt32(aStr2[30]);
                        structTagPropertyArray.tagProperty[i - 1].TimeZoneBias = Convert.ToInt32(aStr2[31]);
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral1 = Convert.ToInt32(aStr2[32]);
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral2 = Convert.ToInt32(aStr2[33]);
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral3 = Convert.ToInt32(aStr2[34]);
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral4 = Convert.ToInt32(aStr2[35]);
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral5 = Convert.ToInt32(aStr2[36]);
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral11 = aStr2[37];
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral12 = aStr2[38];
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral13 = aStr2[39];
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral14 = aStr2[40];
                        structTagPropertyArray.tagProperty[i - 1].TagGeneral15 = aStr2[41];
                    }
                    catch
                    {
                        // -2 on the first malformed tag record; earlier records stay filled and
                        // later slots stay at their default values.
                        return -2;
                    }
                }
                // 0 once every record between the count and the trailing '|' has been parsed.
                return 0;
            }
        }
        /// <summary>
        /// 以层次方式浏览采集标签。不是所有的客户端都支持层次浏览模式，如KepServerEx5客户端就不支持层次浏览模式。
        /// </summary>
        /// <returns></returns>
        private int BrowseCollectTagsHierarchical()
        {
            return 0;
        }

        /// <summary>
        /// 根据指定的采集标签名字，获取对应的访问ID
        /// </summary>
        /// <param name="TagFullName">长度为N的采集标签名字数组</param>
        /// <param name="intTagID">长度为N的标签访问ID数组</param>
        /// <returns>成功返回0</returns>
        public int GetTagAccessIDsByNames(string[] TagFullName, out int[] intTagID)
        {
            // 2,000,000-byte buffer for the returned IDs.
            byte[] bpointAndLength = new byte[2000 * 1000];
            int TheHandle = 0;
            this.GetHandleDelegate(out TheHandle);
            // Each name is followed by a ';', so ["A","B"] becomes "A;B;"; the array length is
            // passed to the native call separately as the count.
            string tagFullNameString = "";
            for (int i = 0; i < TagFullName.Length; i++)
            {
                tagFullNameString = tagFullNameString + TagFullName[i] + ";";
            }
            GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
            int iLen = this.apiCppCall.KSIOCppCSharpGetTagAccessIDsByNames(TheHandle, hList.AddrOfPinnedObject(), tagFullNameString,TagFullName.Length);
            hList.Free();
            byte[] MyParameters = Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, iLen);
            string str2 = Encoding.Unicode.GetString(MyParameters).Split('\0')[0];
            // The reply is ';'-separated IDs with a trailing ';', so the last split element is
            // dropped: "5;7;" gives [5, 7]. An ID that does not parse as Int32 throws out of this
            // method, since it has no catch.
            string[] aStr1 = str2.Split(';');
            // An empty reply, including iLen 0, splits to one element and returns -1 with intTagID
            // = [0]; this method has no separate iLen check.
            if (aStr1.Length > 1)
            {
                // The output length follows the reply, not TagFullName.Length.
                intTagID = new int[aStr1.Length - 1];
                for (int i = 0; i < aStr1.Length - 1; i++)
                {
                    intTagID[i] = Convert.ToInt32(aStr1[i]);
                }

            }
            else
            {
                intTagID = new int[1];
                intTagID[0] = 0;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// 静态 获取所有标签的名字和标签ID数据字典
        /// </summary>
        private static Dictionary<int, Hashtable> DictionaryTagProperty = new Dictionary<int, Hashtable>();


        /// <summary>
        /// 获取所有标签的名字和标签ID数据字典
        /// </summary>
        /// <returns>标签的名字和标签ID数据字典，以哈希表形式返回</returns>
        public Hashtable GetAllTagsIdNameToTable()
        {
            int TheHandle = 0;
            this.GetHandleDelegate(out TheHandle);
            // Handles below 1 get a new one-entry table with key "0" and a message string instead
            // of IDs, and such tables are not cached.
            if (TheHandle < 1)
            {
                Hashtable hashTable = new Hashtable();
                hashTable.Add("0", "句柄无效");
                return hashTable;
            }
            Hashtable hashTagProperty;
            // A cached table is returned as the same Hashtable object, so a caller that changes it
            // changes what every later caller gets for that handle.
            if (DictionaryTagProperty.TryGetValue(TheHandle, out hashTagProperty))
            {
                return hashTagProperty;
            }
            else
            {
                hashTagProperty = new Hashtable();
                // 3,000,000-byte buffer.
                byte[] bpointAndLength = new byte[300 * 10000];
                GCHandle hList = GCHandle.Alloc(bpointAndLength, GCHandleType.Pinned);
                int iLen = this.apiCppCall.KSIOCppCSharpGetAllTagsNameAndID(TheHandle, hList.AddrOfPinnedObject());
                hList.Free();
                byte[] MyParameters = Encoding.Convert(Encoding.Default, Encoding.Unicode, bpointAndLength, 0, iLen);
                string str2 = Encoding.Unicode.GetString(MyParameters).Split('\0')[0];
                // The reply is a run of name<id> records, each ending in '>', and the text after
                // the last '>' is ignored. "T1<5>T2<6>" splits to ["T1<5", "T2<6", ""] and gives
                // T1 → "5", T2 → "6".
                string[] aStr1 = str2.Split('>');
                for (int i = 0; i < aStr1.Length - 1; i++)
                {
                    // Only the first '<' separates name from id, so any later '<' stays in the id.
                    int icode = aStr1[i].IndexOf("<", 0);
                    // A record with no '<' (index -1) or with '<' first, meaning an empty name
                    // (index 0), is skipped.
                    if (icode > 0)
                    {
                        string name = aStr1[i].Substring(0, icode);
                        string id = aStr1[i].Substring(icode + 1, aStr1[i].Length - icode - 1);

                        // IDs are stored as strings, not parsed. Hashtable.Add throws on a
                        // repeated name, which leaves the method before anything is cached.
                        hashTagProperty.Add(name, id);
                    }
                }
                // The finished table is cached under the handle, so later calls with that handle
                // skip the native call entirely.
                DictionaryTagProperty.Add(TheHandle, hashTagProperty);
                return hashTagProperty;
            }
        }






    }
}
