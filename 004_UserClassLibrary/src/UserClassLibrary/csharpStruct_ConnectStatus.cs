using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    /// <summary>
    /// Both fields are plain ints with no range check; a default instance reads zero for each.
    /// </summary>
    public struct csharpStruct_ConnectStatus
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int connectFlag;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int connectStatus;
    }
}
