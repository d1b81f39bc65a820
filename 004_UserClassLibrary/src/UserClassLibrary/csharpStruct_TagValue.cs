using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    /// <summary>
    /// This is not a union: DataType sits beside separate int, double and string slots, and setting
    /// one slot leaves the others unchanged.
    /// </summary>
    public struct csharpStruct_TagValue
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int DataType;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int iTagValue;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public double dTagValue;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public string strTagValue;
    }
}
