using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    /// <summary>
    /// ChannelID and ChannelName both identify the channel, and nothing here keeps them consistent.
    /// </summary>
    public struct csharpStruct_DeviceProperty
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int ChannelID;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string DeviceAddrString;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string DeviceDescription;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int DeviceID;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string DeviceName;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string DeviceSeries;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int MainDevicePriority;

        /// <summary>
        /// Each retry number is read with its matching unit field; change both together or the
        /// meaning shifts.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int MaxRetryTime;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int MaxRetryTimeUnit;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int RedundanceStyle;

        /// <summary>
        /// RedunDeviceChannelID and RedunDeviceID form a pair; update them together.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int RedunDeviceChannelID;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int RedunDeviceID;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int RetryInterval;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int RetryIntervalUnit;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string ChannelName;
    }
}
