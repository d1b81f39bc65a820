using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    /// <summary>
    /// seconds, millseconds and the dateTime text are separate fields, and nothing here keeps them
    /// consistent.
    /// </summary>
    public struct csharpStruct_TimeStamp
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int seconds;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int millseconds;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public string dateTime;
    }
}
