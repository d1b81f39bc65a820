using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    /// <summary>
    /// One sample: value, timestamp and quality sit in one struct and are copied as a unit.
    /// </summary>
    public struct csharpStruct_TagInfo
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int TagID;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int TagFieldID;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public csharpStruct_TagValue TagValue;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public csharpStruct_TimeStamp TimeStamp;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int QualityStamp;
    }
}
