/*
 * Holds one I/O server's connection settings: name, IP and port, a backup IP, a config file path,
 * heartbeat and error-limit integers, and redundancy addresses.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_ServerProperty
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public string BackUpIP;

        /// <summary>
        /// The network-card choice is an int flag rather than a bool; LocalSpecNetCardIP and
        /// RedunSpecNetCardIP hold the addresses as strings.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public int bUseSpecNetCard;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string ConfigFilePath;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int HeartBeatDetectInterval;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string IOServerIP;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string IOServerName;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int IOServerPort;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string LocalSpecNetCardIP;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int MaxAllowErrorsBeforeDisconnect;

        /// <summary>
        /// RedunFailoverMode is a bare int; the redundancy station addresses follow as strings.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public int RedunFailoverMode;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string RedunSpecNetCardIP;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string RedunStationBackUpIP;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string RedunStationIP;
    }
}
