/*
 * Describes one tag's configuration. It records where the tag lives (channel and device by id and
 * name, group, item and register), how it is collected, its data types and access, its Min/Max
 * values and Min/Max raw values, its time settings, and ten general slots. Every member is a plain
 * public field, so a default instance has null strings, zero ints and zeroed csharpStruct_TagValue
 * bounds.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_TagProperty
    {
        /// <summary>
        /// Channel and device are each given by id and by name; nothing here checks that the pair
        /// match.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public int ChannelID;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string ChannelName;

        /// <summary>
        /// Collection control, interval and offset are bare ints with no unit or range enforced in
        /// this struct.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public int CollectControl;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int CollectInterval;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int CollectOffset;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int ConvertType;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int DataBlockID;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int DeadBand;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string Description;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int DeviceID;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string DeviceName;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string GroupName;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int IsFilter;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int ItemAccessMode;
        /// <summary>
        /// ItemDataType and TagDataType are separate ints, so the item's type and the tag's type
        /// can differ.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public int ItemDataType;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string ItemName;

        /// <summary>
        /// The four bounds reuse csharpStruct_TagValue, so each bound carries its own DataType
        /// alongside int, double and string slots.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_TagValue MaxRawValue;
        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_TagValue MaxValue;
        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_TagValue MinRawValue;
        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_TagValue MinValue;
        
        [MarshalAs(UnmanagedType.SafeArray)]
        public string RegName;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int RegType;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagAccessID;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagDataType;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string TagFullName;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string TagName;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TimeAdjustment;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TimeZoneBias;

        /// <summary>
        /// TagGeneral1 to TagGeneral5 are ints and TagGeneral11 to TagGeneral15 are strings, with
        /// no fixed meaning given here.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagGeneral1;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagGeneral2;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagGeneral3;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagGeneral4;
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagGeneral5;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string TagGeneral11;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string TagGeneral12;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string TagGeneral13;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string TagGeneral14;
        [MarshalAs(UnmanagedType.SafeArray)]
        public string TagGeneral15;
    }
}
