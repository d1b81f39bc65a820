/*
 * One tag reading: tag and field ids, a csharpStruct_TagValue, a csharpStruct_TimeStamp with
 * seconds, milliseconds and text, and an integer quality stamp.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_TagInfo
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagID;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagFieldID;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_TagValue TagValue;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_TimeStamp TimeStamp;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int QualityStamp;
    }
}
