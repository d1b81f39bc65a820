using System;
using System.Runtime.InteropServices;

namespace IOServerCSharpApiClassLibrary
{
    //与C++API对应的结构体如下　
    // typedef struct _tagIOCPPStruct_TagValue
    // {
//     int32 DataType;
//     int32 iTagValue;
//     wchar_t wcTagValue[MAX_STRVALUE_LENGTH];
//     
// }CppStruct_TagValue;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_TagValue
    {
        /// <summary>
        /// Field order, widths and Pack = 1 must match the native struct byte for byte. Any change
        /// shifts every field after it in every call that passes this struct.
        /// </summary>
        public Int64 DataType;
        public Int64 iTagValue;
        /// <summary>
        /// Crosses the boundary as a BSTR pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string strTagValue;
    }

    // typedef struct _tagIOCPPStruct_TimeStamp
    // {
//     int64 seconds;
//     int64 millseconds;
// }CppStruct_TimeStamp;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]//按1字节对齐排列  
    public struct Struct_TimeStamp
    {
        /// <summary>
        /// seconds are counted from 1970-01-01, as changeTagsReadTypeToUserType reads them.
        /// </summary>
        public Int64 seconds;
        public Int64 millseconds;
    }

    // typedef struct _tagIOCPPStruct_TagInfo
    // {
//     int64 TagID;	                    //32位整数，如Tag的命名空间是65537，TagID可以为65537 + 1001
//     int64 TagFieldID;				    // Reserved
//     CppStruct_TagValue TagValue;	        //OPC 服务的“物理量变量值”
//     CppStruct_TimeStamp TimeStamp;	    // OPC 服务的“时间信息”
//     int64 QualityStamp;				    // OPC 服务的“质量值”
// }CppStruct_TagInfo;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]//按1字节对齐排列  
    public struct Struct_TagInfo
    {
        public Int64 TagID;
        public Int64 TagFieldID;
        public Struct_TagValue TagValue;
        public Struct_TimeStamp TimeStamp;
        public Int64 QualityStamp;
    }

    // typedef struct _tagIOCppTagValueArray
    // {
//     int64 Number;
//     CppStruct_TagInfo TagValueArray[2000];
// }CppStruct_TagValueArray;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]//按1字节对齐排列
    public struct KSIOTagValueArray
    {
        /// <summary>
        /// Only one TagInfo follows Number here. Each read callback delivers one tag with its index
        /// in subArray, and Number is the total size of the batch.
        /// </summary>
        public Int64 Number;
        public Struct_TagInfo TagValueArray;
    }

    // typedef struct _tagIOCPPStruct_LongArray
    // {
//     int32 Number;
//     int32 LongArray[256];
// }CppStruct_LongArray;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct KSIOLongArray
    {
        /// <summary>
        /// Number gives how many entries of LongArray are valid.
        /// </summary>
        public int Number;
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_INT)]
        public int[] LongArray;
    }

    // typedef struct _tagIOCPPStruct_DeviceStatus
    // {
//     int32 ChannelID;				    //必要的
//     int32 DeviceID;					//必要的
//     int32 DeviceStatus;				//0:设备状态错误， 1：设备状态正常，2：设备状态未知
//     wchar_t NodeName[MAX_NODE_NAME_LENGTH];
// }CppStruct_DeviceStatus;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CppStruct_DeviceStatus
    {
        public int ChannelID;
        public int DeviceID;
        public int DeviceStatus;
        [MarshalAs(UnmanagedType.BStr)]
        public string NodeName;
    }

    // typedef struct _tagIOCPPStruct_OperateChange
    // {
//     int32 Number;              //结构体数组的实际长度
//     int32 CollectElementType;		    //归集项变化的类型，参照这个全局字段值（数值）定义
//     int32 CollectElementOperateType;	//归集项操作的类型，参照这个全局字段值（数值）定义
//     wchar_t CollectElementName[CFGITEM_NAME_LENGTH];
// }CppStruct_OperateChange;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CppStruct_OperateChange
    {
        public int Number;
        public int CollectElementType;
        public int CollectElementOperateType;
        [MarshalAs(UnmanagedType.BStr)]
        public string CollectElementName;
    }

    //-------------OPC DA----------------读0；写1；
    public delegate int callbackReadDelegate(Int64 handle, int subArray, KSIOTagValueArray TagValueArray);

    /// <summary>
    /// Delegate signatures must match the native callback signatures exactly. TagId holds
    /// ':'-separated fields, and WriteCallbackFuc drops the last one.
    /// </summary>
    public delegate int callbackWriteDelegate(Int64 handle, String TagId);

    public delegate int callbackTagValueDelegate(Int64 handle, int subArray, KSIOTagValueArray TagValueArray);
    public delegate int callbackConnectDelegate(int connectStatus);
    public delegate int callbackWorkedDelegate(int nodeType, int workedStatus);
    public delegate int callbackRunningDelegate(int nodeType, int runningStatus);
    public delegate int callbackDeviceDelegate(CppStruct_DeviceStatus structDeviceStatus);
    public delegate int callbackOperateDelegate(CppStruct_OperateChange structOperateChange);

}
