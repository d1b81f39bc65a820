/*
 * Describes one device and the channel it sits on, given by both ChannelID and ChannelName, plus
 * redundancy and retry settings. Nothing here keeps that id and name consistent with a
 * csharpStruct_ChannelProperty entry.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_DeviceProperty
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int ChannelID;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string DeviceAddrString;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string DeviceDescription;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int DeviceID;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string DeviceName;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string DeviceSeries;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int MainDevicePriority;

        /// <summary>
        /// MaxRetryTime and RetryInterval each have a companion Unit field stored as its own int.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public int MaxRetryTime;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int MaxRetryTimeUnit;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int RedundanceStyle;

        /// <summary>
        /// The Redun fields name a second device by channel id and device id.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public int RedunDeviceChannelID;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int RedunDeviceID;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int RetryInterval;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int RetryIntervalUnit;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string ChannelName;
    }
}
