/*
 * Combines a 64-bit unsigned change counter with nested connect, worked and running status structs
 * and two further status members into one snapshot. The csharpStruct_ members are value types, so
 * copying this struct copies them too.
 */
using System;
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_IOServerStatus
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public UInt64 statusChangedCount;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_ConnectStatus stuConnectStatus;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_WorkedStatus stuWorkedStatus;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_RunningStatus stuRunningStatus;

        [MarshalAs(UnmanagedType.SafeArray)]
        public Struct_OperateChange stuOperateChange;

        [MarshalAs(UnmanagedType.SafeArray)]
        public Struct_DeviceStatus stuDeviceStatus;
    }
}
