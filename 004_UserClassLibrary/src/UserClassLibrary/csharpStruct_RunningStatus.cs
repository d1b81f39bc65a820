using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    /// <summary>
    /// These are three plain ints with no range check here; a default instance is all zero.
    /// </summary>
    public struct csharpStruct_RunningStatus
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int runningFlag;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int nodeType;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int runningStatus;
    }
}
