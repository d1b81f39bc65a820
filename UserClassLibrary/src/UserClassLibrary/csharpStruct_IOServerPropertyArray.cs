/*
 * Counted array of csharpStruct_ServerProperty; number is stored separately and is not tied to
 * serverProperty.Length.
 */
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public struct csharpStruct_IOServerPropertyArray
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int number;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_ServerProperty[] serverProperty; 
    }
}
