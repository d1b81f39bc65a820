/*
 * Binds the native exports of kxIOClient_vs2015_x64.dll for callbacks, tag browsing, ID lookup and
 * tag writes. Each export is exposed through a public instance method that forwards its arguments
 * and returns the native int unchanged. Callbacks go as delegates, which the marshaller turns into
 * function pointers. Because native code may call them later, callers keep the delegate objects in
 * fields, as ClassAboutTagsAsyncReadWrite and ClassAboutTagsSyncReadWrite do. The handle in every
 * call is the Int64 returned by the connect calls in csJavaAPIImport. No DllImport here sets a
 * CharSet, so strings reach native code as ANSI text.
 */
using System;
using System.Runtime.InteropServices;

namespace IOServerCSharpApiClassLibrary
{
    public class csCppAPIImport
    {
        /// <summary>
        /// The DLL is located by the normal Windows search at the first call into any of these
        /// exports. A missing DLL therefore shows up as a DllNotFoundException at that call, not
        /// when the class is created.
        /// </summary>
        private const string DLLPATH = "kxIOClient_vs2015_x64.dll";


        /// <summary>
        /// Registers the callback for subscribed value changes; the delegate is not stored here, so
        /// the caller must hold it.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpRegisterCollectValueCallbackFunc")]
        static extern int KSIOCSharpRegisterCollectValueCallbackFunc(Int64 handle, callbackTagValueDelegate pCallbackFunc);

        /// <summary>
        /// The IntPtr arguments here and in the browse calls point at unmanaged memory that the
        /// caller allocates and reads back; this class does not marshal their contents.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpGetAllTagsNameAndID")]
        static extern int KSIOCSharpGetAllTagsNameAndID(Int64 handle, System.IntPtr /* KSIOLongArray* */nameAndID);

        /// <summary>
        /// Five status callbacks are registered in one call, and each must stay referenced by the
        /// caller for as long as the server may report changes.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpGetIOServerStatusChanged")]
        static extern int KSIOCSharpGetIOServerStatusChanged(Int64 handle, callbackConnectDelegate pConnectCallbackFunc, callbackWorkedDelegate pWorkedCallbackFunc, callbackRunningDelegate pRunningCallbackFunc, callbackOperateDelegate OperateDelegate, callbackDeviceDelegate DeviceDelegate); //通过该接口获取服务器状态改变的信息

        /// <summary>
        /// Struct_TagInfo goes by value, with its text field marshalled as a BSTR per the MarshalAs
        /// on Struct_TagValue.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpAsyncWriteTags")]
        static extern int KSIOCSharpAsyncWriteTags(Int64 handle, Struct_TagInfo csharpTagValue);  //异步写接口

        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpRegisterReadWrite")]
        static extern int KSIOCSharpRegisterReadWrite(Int64 handle, callbackReadDelegate ReadDelegate, callbackWriteDelegate WriteDelegate);

        /// <summary>
        /// The int array goes as a pointer to its first element, so number must not exceed
        /// TagIDs.Length. Values come back through ReadDelegate, which ClassAboutTagsSyncReadWrite
        /// collects by tag index.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpSyncReadTags")]
        static extern int KSIOCSharpSyncReadTags(Int64 handle, int number, int[] TagIDs, callbackReadDelegate ReadDelegate);

        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpSyncWriteTags")]
        static extern int KSIOCSharpSyncWriteTags(Int64 handle, Struct_TagInfo csharpTagValue);

        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowserProjects")]
        static extern int KSIOCSharpBrowserProjects(Int64 handle, System.IntPtr /* KSIOLongArray* */strProjectProperty);

        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowserChannels")]
        static extern int KSIOCSharpBrowserChannels(Int64 handle, System.IntPtr /* KSIOLongArray* */strChannelProperty, string ProjectName);

        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowserDevices")]
        static extern int KSIOCSharpBrowserDevices(Int64 handle, System.IntPtr /* KSIOLongArray* */strDeviceProperty, string LinkChannelName);

        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowseCollectTags")]
        static extern int KSIOCSharpBrowseCollectTags(Int64 handle, System.IntPtr /* KSIOLongArray* */strDeviceProperty, string DeviceName);

        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowseCollectTagsHierarchical")]
        static extern int KSIOCSharpBrowseCollectTagsHierarchical(Int64 handle, System.IntPtr /* KSIOLongArray* */strDeviceProperty);

        /// <summary>
        /// TagFullNameArray is a single string, not an array; Number tells the native side the
        /// count.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpGetTagAccessIDsByNames")]
        static extern int KSIOCSharpGetTagAccessIDsByNames(Int64 handle, System.IntPtr /* KSIOLongArray** */TagIDArray, string TagFullNameArray, int Number);


        /// <summary>
        /// This and each public method below only forward to the matching export and do no checking
        /// of the handle or arguments.
        /// </summary>
        public int KSIOCppCSharpRegisterCollectValueCallbackFunc(Int64 handle, callbackTagValueDelegate pCallbackFunc)
        {
            return KSIOCSharpRegisterCollectValueCallbackFunc(handle, pCallbackFunc);
        }


        public int KSIOCppCSharpGetAllTagsNameAndID(Int64 handle, System.IntPtr nameAndID)
        {
            return KSIOCSharpGetAllTagsNameAndID(handle, nameAndID);
        }


        public int KSIOCppCSharpGetIOServerStatusChanged(Int64 handle, callbackConnectDelegate pConnectCallbackFunc, callbackWorkedDelegate pWorkedCallbackFunc, callbackRunningDelegate pRunningCallbackFunc, callbackOperateDelegate OperateDelegate, callbackDeviceDelegate DeviceDelegate)
        {
            return KSIOCSharpGetIOServerStatusChanged(handle, pConnectCallbackFunc, pWorkedCallbackFunc, pRunningCallbackFunc, OperateDelegate, DeviceDelegate);
        }


        public int KSIOCppCSharpAsyncWriteTags(Int64 handle, Struct_TagInfo csharpTagValue)
        {
            return KSIOCSharpAsyncWriteTags(handle, csharpTagValue);
        }

        public int KSIOCppCSharpRegisterReadWrite(Int64 handle, callbackReadDelegate ReadDelegate, callbackWriteDelegate WriteDelegate)
        {
            return KSIOCSharpRegisterReadWrite(handle, ReadDelegate, WriteDelegate);
        }

        public int KSIOCppCSharpSyncReadTags(Int64 handle, int number, int[] TagIDs, callbackReadDelegate ReadDelegate)
        {
            return KSIOCSharpSyncReadTags(handle, number, TagIDs, ReadDelegate);
        }

        public int KSIOCppCSharpSyncWriteTags(Int64 handle, Struct_TagInfo csharpTagValue)
        {

            return KSIOCSharpSyncWriteTags(handle, csharpTagValue);
        }

        public int KSIOCppCSharpBrowserProjects(Int64 handle, System.IntPtr strProjectProperty)
        {
            return KSIOCSharpBrowserProjects(handle, strProjectProperty);
        }

        public int KSIOCppCSharpBrowserChannels(Int64 handle, System.IntPtr strChannelProperty, string ProjectName)
        {
            return KSIOCSharpBrowserChannels(handle, strChannelProperty, ProjectName);
        }

        public int KSIOCppCSharpBrowserDevices(Int64 handle, System.IntPtr strDeviceProperty, string LinkChannelName)
        {
            return KSIOCSharpBrowserDevices(handle, strDeviceProperty, LinkChannelName);
        }

        public int KSIOCppCSharpBrowseCollectTags(Int64 handle, System.IntPtr strDeviceProperty, string DeviceName)
        {
            return KSIOCSharpBrowseCollectTags(handle, strDeviceProperty, DeviceName);
        }

        public int KSIOCppCSharpBrowseCollectTagsHierarchical(Int64 handle, System.IntPtr strDeviceProperty)
        {
            return KSIOCSharpBrowseCollectTagsHierarchical(handle, strDeviceProperty);
        }

        public int KSIOCppCSharpGetTagAccessIDsByNames(Int64 handle, System.IntPtr TagIDArray, string TagFullNameArray, int Number)
        {
            return KSIOCSharpGetTagAccessIDsByNames(handle, TagIDArray, TagFullNameArray, Number);
        }


    }
}
