/*
 * Managed records and callback signatures handed to user code: operation and device-status
 * changes, server status, value changes, and the read-result callback.
 * ClassAboutTagsAsyncReadWrite calls that read-result callback with the handle, the tag count and
 * the converted tag array.
 */
using System;

namespace UserClassLibrary
{
    //onlinechange
    public struct Struct_OperateChange
    {
        public Int32 CollectElementFlag;
        public Int32 CollectElementType;
        public Int32 CollectElementOperateType;
        public String CollectElementName;
    }

    public struct Struct_DeviceStatus
    {
        public Int32 DeviceStatusFlag;
        public Int32 ChannelID;
        public Int32 DeviceID;
        public Int32 DeviceStatus;
        public String IOServerName;
        public String ChannelName;
        public String DeviceName;

    };

    public delegate void callbackIOServerStatusDelegate(csharpStruct_IOServerStatus structStatus);
    public delegate int callbackUserTagValueDelegate(csharpStruct_TagInfo[] TagValueArray);

    public delegate void callbackUserReadDelegate(Int64 handle, int number, csharpStruct_TagInfo[] csharpTagsValueArray);

}
