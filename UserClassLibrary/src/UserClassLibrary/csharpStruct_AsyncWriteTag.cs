/*
 * Pairs one integer tag id with a csharpStruct_TagValue, forming one element of
 * csharpStruct_AsyncWriteTagsArray.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_AsyncWriteTag
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int TagId;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_TagValue TagValue;
    }
}
