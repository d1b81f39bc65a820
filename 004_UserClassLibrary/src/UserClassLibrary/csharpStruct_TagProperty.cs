using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    /// <summary>
    /// IDs and names for the channel and the device sit side by side, and nothing here keeps them
    /// consistent.
    /// </summary>
    public struct csharpStruct_TagProperty
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int ChannelID;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string ChannelName;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int CollectControl;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int CollectInterval;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int CollectOffset;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int ConvertType;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int DataBlockID;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int DeadBand;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string Description;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int DeviceID;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string DeviceName;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string GroupName;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int IsFilter;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int ItemAccessMode;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int ItemDataType;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string ItemName;

        /// <summary>
        /// The four bounds are full csharpStruct_TagValue records held by value. Each carries its
        /// own DataType, which nothing here ties to ItemDataType or TagDataType.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public csharpStruct_TagValue MaxRawValue;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public csharpStruct_TagValue MaxValue;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public csharpStruct_TagValue MinRawValue;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public csharpStruct_TagValue MinValue;
        
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string RegName;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int RegType;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int TagAccessID;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int TagDataType;
        /// <summary>
        /// TagFullName and TagName are stored separately; nothing here derives one from the other.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string TagFullName;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string TagName;
        /// <summary>
        /// TimeAdjustment and TimeZoneBias are bare ints whose unit is not fixed in this struct.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int TimeAdjustment;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int TimeZoneBias;

        /// <summary>
        /// These are free-use slots with no meaning given in this struct: five ints, then five
        /// strings.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int TagGeneral1;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int TagGeneral2;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int TagGeneral3;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int TagGeneral4;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public int TagGeneral5;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string TagGeneral11;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string TagGeneral12;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string TagGeneral13;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string TagGeneral14;
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public string TagGeneral15;
    }
}
