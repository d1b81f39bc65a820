/*
 * Counted array of csharpStruct_AsyncWriteTag; number is stored separately and is not tied to
 * TagsArray.Length.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_AsyncWriteTagsArray
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int number;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_AsyncWriteTag[] TagsArray;
    }
}
