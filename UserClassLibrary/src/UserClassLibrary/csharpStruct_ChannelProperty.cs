/*
 * Describes one communication channel as plain public fields: identity and driver strings, an
 * integer id and type, a timeout, serial-line settings and four reserved strings. As a struct, a
 * default instance has every string null and every int zero, and there is no validation or default
 * beyond that.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_ChannelProperty
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public string ChannelDescription;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string ChannelDriver;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int ChannelID;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string ChannelName;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int ChannelType;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string ClsID;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int Timeout;

        /// <summary>
        /// Serial settings are bare ints with no range checks; SerialportId carries the port as a
        /// string.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public int Baudrate;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int Databits;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int Stopbit;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int Paritycheck;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int Flowcontrol;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string SerialportId;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string Reserverd7;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string Reserverd8;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string Reserverd9;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string Reserverd10;
    }
}
