/*
 * Time as integer seconds and milliseconds plus a dateTime string; nothing here keeps the two
 * forms consistent.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_TimeStamp
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int seconds;

        [MarshalAs(UnmanagedType.SafeArray)]
        public int millseconds;

        [MarshalAs(UnmanagedType.SafeArray)]
        public string dateTime;
    }
}
