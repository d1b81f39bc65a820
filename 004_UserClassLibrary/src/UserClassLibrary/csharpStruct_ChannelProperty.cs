using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    /// <summary>
    /// C# structs are laid out sequentially by default, so field order here is the interop layout.
    /// Reorder or insert fields only if the other side changes too.
    /// </summary>
    public struct csharpStruct_ChannelProperty
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string ChannelDescription;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string ChannelDriver;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int ChannelID;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string ChannelName;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int ChannelType;

        /// <summary>
        /// ClsID is held as a plain string, not a Guid; nothing here checks its format.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 64)]
        public string ClsID;

        /// <summary>
        /// Timeout and the serial settings below are bare ints with no unit or range check here.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int Timeout;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int Baudrate;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int Databits;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int Stopbit;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int Paritycheck;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int Flowcontrol;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string SerialportId;

        /// <summary>
        /// Reserved slots still count toward the layout; removing them changes the struct's size as
        /// seen by interop.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string Reserverd7;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string Reserverd8;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string Reserverd9;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string Reserverd10;
    }
}
