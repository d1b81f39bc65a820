/*
 * A DataType int beside separate int, double and string slots; the slots coexist, and nothing here
 * picks one by DataType.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_TagValue
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int DataType;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int iTagValue;

        [MarshalAs(UnmanagedType.SafeArray)]
        public double dTagValue;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string strTagValue;
    }
}
