using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    /// <summary>
    /// Address fields are plain strings with no format check; a default instance holds null in
    /// each.
    /// </summary>
    public struct csharpStruct_ServerProperty
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string BackUpIP;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int bUseSpecNetCard;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string ConfigFilePath;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int HeartBeatDetectInterval;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string IOServerIP;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string IOServerName;

        /// <summary>
        /// IOServerPort is an int; nothing here limits it to a valid port range.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int IOServerPort;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string LocalSpecNetCardIP;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int MaxAllowErrorsBeforeDisconnect;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int RedunFailoverMode;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string RedunSpecNetCardIP;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string RedunStationBackUpIP;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string RedunStationIP;
    }
}
