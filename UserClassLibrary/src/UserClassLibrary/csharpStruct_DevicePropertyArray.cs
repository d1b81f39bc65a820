/*
 * Counted array of csharpStruct_DeviceProperty; number is stored separately and is not tied to
 * deviceProperty.Length.
 */
using System.Runtime.InteropServices;
 
namespace UserClassLibrary
{
    public struct csharpStruct_DevicePropertyArray
    {
        [MarshalAs(UnmanagedType.SafeArray)]
        public int number;

        [MarshalAs(UnmanagedType.SafeArray)]
        public csharpStruct_DeviceProperty[] deviceProperty;
    }
}
