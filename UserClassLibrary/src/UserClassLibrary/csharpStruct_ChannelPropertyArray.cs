/*
 * Counted array of csharpStruct_ChannelProperty; number is stored separately and is not tied to
 * channelProperty.Length.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_ChannelPropertyArray
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int number;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_ChannelProperty[] channelProperty;
    }
}
