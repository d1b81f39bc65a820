using System.Runtime.InteropServices;
 
namespace UserClassLibrary
{
    /// <summary>
    /// The count and the array are independent. A default instance has number zero and a null
    /// deviceProperty.
    /// </summary>
    public struct csharpStruct_DevicePropertyArray
    {
        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 8)]
        public int number;

        [MarshalAs(UnmanagedType.SafeArray, SizeConst = 256)]
        public csharpStruct_DeviceProperty[] deviceProperty;
    }
}
