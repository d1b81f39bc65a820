/*
 * Three integers, a running flag, a node type and a running status, laid out like
 * csharpStruct_WorkedStatus.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_RunningStatus
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int runningFlag;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int nodeType;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int runningStatus;
    }
}
