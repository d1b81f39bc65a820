/*
 * Declares the packed interop structs and callback signatures shared with the imported server API.
 * Tag data moves through Struct_TagInfo, status events through the CppStruct types, and the
 * delegates fix the shape of each callback the API invokes.
 */
using System;
using System.Runtime.InteropServices;
using UserClassLibrary;
using IOServerCSharpCommom;

namespace IOServerCSharpApiClassLibrary
{
    #region struct define

    /// <summary>
    /// Sequential layout with Pack = 1 keeps fields in declaration order with no padding between
    /// them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_TimeStamp
    {
        public int seconds;         //秒，从1970年1月1日0时开始计算
        public int millseconds;     //毫秒
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_TagValue
    {
        /// <summary>
        /// DataType selects the payload. 0 uses iTagValue, and 1 (doubles, sent as text) or 2 uses
        /// strTagValue.
        /// </summary>
        public int DataType;
        public int iTagValue;
        public string strTagValue;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_TagInfo
    {
        public int TagID;                      //变量编号
        public int TagFieldID;            //域编号
        public Struct_TagValue TagValue;                    //变量值
        public Struct_TimeStamp TimeStamp;       //变量时间戳
        public int QualityStamp;                //变量质量戳
    }

    /// <summary>
    /// Number is the count of entries in LongArray.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct KSIOLongArray
    {
        public int Number;
        public int[] LongArray;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct KSIOTagValueArray
    {
        /// <summary>
        /// Number is the size of the whole read batch, while TagValueArray carries a single tag;
        /// the read callback is invoked once per tag.
        /// </summary>
        public int Number;
        public Struct_TagInfo TagValueArray;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CppStruct_DeviceStatus
    {
        public int ChannelID;
        public int DeviceID;
        public int DeviceStatus;
        /// <summary>
        /// NodeName is read as three ':'-separated parts: server, channel and device.
        /// </summary>
        public string NodeName;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CppStruct_OperateChange
    {
        public int Number;
        public int CollectElementType;
        public int CollectElementOperateType;

        public string CollectElementName;
    }
    #endregion

    #region delegate define
    public delegate int callbackConnectDelegate(int connectStatus);
    public delegate int callbackWorkedDelegate(int nodeType, int workedStatus);
    public delegate int callbackRunningDelegate(int nodeType, int runningStatus);
    public delegate int callbackOperateDelegate(CppStruct_OperateChange structOperateChange);
    public delegate int callbackDeviceDelegate(CppStruct_DeviceStatus structDeviceStatus);

    /// <summary>
    /// subArray is the tag's index within the batch whose size is TagValueArray.Number.
    /// </summary>
    public delegate int callbackTagValueDelegate(ref int handle, int subArray, KSIOTagValueArray TagValueArray);

    public delegate int callbackReadDelegate(ref int handle, int subArray, KSIOTagValueArray TagValueArray);

    /// <summary>
    /// TagId arrives as ':'-separated text.
    /// </summary>
    public delegate int callbackWriteDelegate(ref int handle, String TagId);
    #endregion
}
