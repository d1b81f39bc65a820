/*
 * Two integers, a connect flag and a connect status, nested inside csharpStruct_IOServerStatus.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_ConnectStatus
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int connectFlag;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int connectStatus;
    }
}
