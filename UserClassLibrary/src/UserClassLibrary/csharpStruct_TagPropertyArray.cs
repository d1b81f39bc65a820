/*
 * Counted array of csharpStruct_TagProperty; number is stored separately and is not tied to
 * tagProperty.Length.
 */
using System.Runtime.InteropServices;
 
namespace UserClassLibrary
{
    public struct csharpStruct_TagPropertyArray
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int number;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_TagProperty[] tagProperty;
    }
}
