/*
 * Binds the exported functions of the native kxIOClient library and exposes them as instance
 * methods. Each private extern declaration maps one entry point by name, and each public method
 * passes its arguments through unchanged and returns the native integer status. The class keeps no
 * state of its own: the connection handle, callback delegates and output buffers all come from the
 * caller. Delegates given to the registration methods become native function pointers, so the
 * caller must keep each one referenced for as long as the native side may call it. The
 * subscription class does this by storing its delegate in a field.
 */
using System;
using System.Runtime.InteropServices;

namespace IOServerCSharpApiClassLibrary
{
    /// <summary>
    /// 这里是调用开放接口C语言的dll DllImport只能调用C语言，函数不能直接指向类。
    /// </summary>
    public class csCppAPIImport
    {
        /// <summary>
        /// The library is named without a path, so the platform's normal DLL search locates it at
        /// the first call into any of these entry points. If it cannot be found, that call throws
        /// DllNotFoundException rather than returning a status.
        /// </summary>
        const string DLLPATH = "kxIOClient.dll";
        /// <summary>
        /// 异步返回tag值变化的回叫
        /// </summary>
        /// <param name="handle">服务器连接句柄</param>
        /// <param name="pCallbackFunc">回调函数</param>
        /// <returns>成功为ERROR_SUCCESS，失败为errorCode，见Error错误码</returns>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpRegisterCollectValueCallbackFunc")]
        extern private static int KSIOCSharpRegisterCollectValueCallbackFunc(Int32 handle, callbackTagValueDelegate pCallbackFunc);

        /// <summary>
        /// 获取所有tag 变量名和对应的ID
        /// </summary>
        /// <param name="handle">服务器连接句柄</param>
        /// <param name="nameAndID">返回tag分配的资源</param>
        /// <returns>成功为ERROR_SUCCESS，失败为errorCode，见Error错误码</returns>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpGetAllTagsNameAndID")]
        extern private static int KSIOCSharpGetAllTagsNameAndID(Int32 handle, IntPtr nameAndID);

        /// <summary>
        /// 监测服务器工作状态变化
        /// </summary>
        /// <param name="handle">服务器连接句柄</param>
        /// <param name="pConnectCallbackFunc">连接状态函数</param>
        /// <param name="pWorkedCallbackFunc">工作状态函数</param>
        /// <param name="pRunningCallbackFunc">运行状态函数</param>
        /// <param name="OperateDelegate">异步监听客户端读写url修改</param>
        /// <param name="DeviceDelegate">异步监听服务器设备状态变化</param>
        /// <returns>成功为ERROR_SUCCESS，失败为errorCode，见Error错误码</returns>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpGetIOServerStatusChanged")]
        extern private static int KSIOCSharpGetIOServerStatusChanged(Int32 handle,
                                                        callbackConnectDelegate pConnectCallbackFunc,
                                                        callbackWorkedDelegate pWorkedCallbackFunc,
                                                        callbackRunningDelegate pRunningCallbackFunc,
                                                        callbackOperateDelegate OperateDelegate,
                                                        callbackDeviceDelegate DeviceDelegate);


        /// <summary>
        /// Passes the tag record by value. None of these declarations sets CharSet or
        /// CallingConvention, so the marshaller's defaults apply to every call here, and string
        /// arguments are converted to ANSI.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpAsyncWriteTags")]
        extern private static int KSIOCSharpAsyncWriteTags(Int32 handle, Struct_TagInfo csharpTagValue);       

        /// <summary>
        /// Registers the read and write callbacks together. Both become native function pointers,
        /// so the delegates passed in must outlive any later native call into them.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpRegisterReadWrite")]
        extern private static int KSIOCSharpRegisterReadWrite(Int32 handle, callbackReadDelegate ReadDelegate, callbackWriteDelegate WriteDelegate);

        /// <summary>
        /// The int array is passed as a pointer to its first element, and number tells the native
        /// side how many IDs to read from it, so number must not exceed TagIDs.Length. The
        /// synchronous reader receives its values through ReadDelegate; the return value is only
        /// the status of the request.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpSyncReadTags")]
        extern private static int KSIOCSharpSyncReadTags(Int32 handle, Int32 number, int[] TagIDs, callbackReadDelegate ReadDelegate);

        /// <summary>
        /// Writes one tag record per call, so callers that write many tags call it once per tag.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpSyncWriteTags")]
        extern private static int KSIOCSharpSyncWriteTags(Int32 handle, Struct_TagInfo csharpTagValue);

        /// <summary>
        /// 浏览服务器的所有项目,只有运行页面存在时才可浏览
        /// </summary>
        /// <param name="handle">连接服务器的通讯句柄</param>
        /// <param name="strProjectProperty">返回所有项目名称和iit</param>
        /// <returns>成功返回0，返回非0表示失败，失败信息内容需要查GetMsg</returns>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowserProjects")]
        extern private static int KSIOCSharpBrowserProjects(Int32 handle, IntPtr strProjectProperty);

        /// <summary>
        /// 浏览服务器的所有通道
        /// </summary>
        /// <param name="handle">连接服务器的通讯句柄</param>
        /// <param name="strChannelProperty">返回所有通道的名称和属性</param>
        /// <param name="ProjectName">如果上送项目名称为浏览当前项目上所有通道，否则为指定项目名称；</param>
        /// <returns>成功返回0，返回非0表示失败，失败信息内容需要查GetMsg</returns>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowserChannels")]
        extern private static int KSIOCSharpBrowserChannels(Int32 handle, IntPtr strChannelProperty, string ProjectName);

        /// <summary>
        /// 浏览服务器的所有设备
        /// </summary>
        /// <param name="handle">连接服务器的通讯句柄</param>
        /// <param name="strDeviceProperty">返回新设备及其下所有子设备的名称和属性</param>
        /// <param name="LinkChannelName">项目为所属通道名称</param>
        /// <returns>成功返回0，返回非0表示失败，失败信息内容需要查GetMsg</returns>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowserDevices")]
        extern private static int KSIOCSharpBrowserDevices(Int32 handle, IntPtr strDeviceProperty, string LinkChannelName);

        /// <summary>
        /// 浏览服务器设备下所有子项目
        /// </summary>
        /// <param name="handle">连接服务器的通讯句柄</param>
        /// <param name="strDeviceProperty">返回新设备及其下所有子设备的名称和属性</param>
        /// <param name="DeviceName">设备名称</param>
        /// <returns>成功返回0，返回非0表示失败，失败信息内容需要查GetMsg</returns>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowseCollectTags")]
        extern private static int KSIOCSharpBrowseCollectTags(Int32 handle, IntPtr strDeviceProperty, string DeviceName);

        /// <summary>
        /// 以树的层次来浏览设备下的所有子项目的递归返回；
        /// </summary>
        /// <param name="handle">连接服务器的通讯句柄</param>
        /// <param name="strDeviceProperty">返回新设备及其下所有子设备的名称和属性</param>
        /// <returns>成功返回0，返回非0表示失败，失败信息内容需要查GetMsg</returns>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpBrowseCollectTagsHierarchical")]
        extern private static int KSIOCSharpBrowseCollectTagsHierarchical(Int32 handle, IntPtr strDeviceProperty);

        /// <summary>
        /// 通过www.xxxxx.StaticTags.pressure.enable tag全路径，获取tag在服务器上的唯一ID。否则返回-1
        /// </summary>
        /// <param name="handle">连接服务器的通讯句柄</param>
        /// <param name="TagIDArray">输出的TagID值，其大小为Number为TagFullNameArray的长度</param>
        /// <param name="TagFullNameArray">tag的全路径字符串数组</param>
        /// <param name="Number">全路径的变量个数</param>
        /// <returns>成功返回0，返回非0表示失败，失败信息内容需要查GetMsg</returns>
        [DllImport(DLLPATH, EntryPoint = "KSIOCSharpGetTagAccessIDsByNames")]
        extern private static int KSIOCSharpGetTagAccessIDsByNames(Int32 handle, IntPtr TagIDArray, string TagFullNameArray, Int32 Number);

         /// <summary>
        /// 异步返回tag值变化的回叫
        /// </summary>
        /// <param name="handle">服务器连接句柄</param>
        /// <param name="pCallbackFunc">回调函数</param>
        /// <returns>成功为ERROR_SUCCESS，失败为errorCode，见Error错误码</returns>
        public int KSIOCppCSharpRegisterCollectValueCallbackFunc(Int32 handle, callbackTagValueDelegate pCallbackFunc)
        {
            // Each wrapper below forwards its arguments and adds no checks, so a handle below 1 or
            // a null delegate reaches the native function as given. Some callers check the handle
            // before calling.
            return KSIOCSharpRegisterCollectValueCallbackFunc(handle, pCallbackFunc);
        }

        /// <summary>
        /// 获取所有tag 变量名和对应的ID
        /// </summary>
        public int KSIOCppCSharpGetAllTagsNameAndID(Int32 handle, IntPtr nameAndID)
        {
            // nameAndID points to memory that the caller allocates and owns. The native side fills
            // it, and the caller reads the names and IDs from it after the call returns.
            return KSIOCSharpGetAllTagsNameAndID(handle,nameAndID);
        }

        /// <summary>
        /// 监测服务器工作状态变化
        /// </summary>
        public int KSIOCppCSharpGetIOServerStatusChanged(Int32 handle,
                                                         callbackConnectDelegate pConnectCallbackFunc,
                                                         callbackWorkedDelegate pWorkedCallbackFunc,
                                                         callbackRunningDelegate pRunningCallbackFunc,
                                                         callbackOperateDelegate OperateDelegate,
                                                         callbackDeviceDelegate DeviceDelegate)
        {
            // All five delegates become native function pointers in this single call, one each for
            // connection, work, running, operate and device changes. Each must stay referenced by
            // the caller while the server can still report those changes.
            return KSIOCSharpGetIOServerStatusChanged(handle, pConnectCallbackFunc, pWorkedCallbackFunc, pRunningCallbackFunc, OperateDelegate, DeviceDelegate);
        }

        /// <summary>
        /// Has the same argument shape as the synchronous write below; only the native entry point
        /// differs.
        /// </summary>
        public int KSIOCppCSharpAsyncWriteTags(Int32 handle, Struct_TagInfo csharpTagValue)
        {
            return KSIOCSharpAsyncWriteTags(handle, csharpTagValue);
        }

        public int KSIOCppCSharpRegisterReadWrite(Int32 handle, callbackReadDelegate ReadDelegate, callbackWriteDelegate WriteDelegate)
        {
            // Nothing here keeps ReadDelegate or WriteDelegate alive after the call returns.
            return KSIOCSharpRegisterReadWrite(handle, ReadDelegate, WriteDelegate);
        }

        public int KSIOCppCSharpSyncReadTags(Int32 handle, int number, int[] TagIDs, callbackReadDelegate ReadDelegate)
        {
            // TagIDs is neither copied nor checked here, and number is forwarded as given; the
            // synchronous reader passes TagIDs.Length.
            return KSIOCSharpSyncReadTags(handle, number, TagIDs, ReadDelegate);

        }

        public int KSIOCppCSharpSyncWriteTags(Int32 handle, Struct_TagInfo csharpTagValue)
        {
            // Both write overloads of the synchronous read/write class call this once per tag, and
            // their per-tag statuses come from here.
            return KSIOCSharpSyncWriteTags(handle, csharpTagValue);
        }

        /// <summary>
        /// 浏览服务器的所有项目,只有运行页面存在时才可浏览
        /// </summary>
        public int KSIOCppCSharpBrowserProjects(Int32 handle, IntPtr strProjectProperty)
        {
            // Takes only the handle and an output pointer; unlike the channel and device browsers,
            // it has no name to filter by.
            return KSIOCSharpBrowserProjects(handle, strProjectProperty);
        }

        /// <summary>
        /// 浏览服务器的所有通道
        /// </summary>
        public int KSIOCppCSharpBrowserChannels(Int32 handle, IntPtr strChannelProperty, string ProjectName)
        {
            // ProjectName is marshalled as an ANSI string, so characters outside the system code
            // page may not survive the conversion.
            return KSIOCSharpBrowserChannels(handle, strChannelProperty, ProjectName);
        }

        /// <summary>
        /// 浏览服务器的所有设备
        /// </summary>
        public int KSIOCppCSharpBrowserDevices(Int32 handle, IntPtr strDeviceProperty, string LinkChannelName)
        {
            // LinkChannelName selects the channel whose devices are written into
            // strDeviceProperty.
            return KSIOCSharpBrowserDevices(handle, strDeviceProperty, LinkChannelName);
        }

        /// <summary>
        /// 浏览服务器设备下所有子项目
        /// </summary>
        public int KSIOCppCSharpBrowseCollectTags(Int32 handle, IntPtr strDeviceProperty, string DeviceName)
        {
            // DeviceName selects the device whose tags are listed, using the same caller-owned
            // output pointer as the other browse calls.
            return KSIOCSharpBrowseCollectTags(handle, strDeviceProperty, DeviceName);
        }

        /// <summary>
        /// 以树的层次来浏览设备下的所有子项目的递归返回；
        /// </summary>
        public int KSIOCppCSharpBrowseCollectTagsHierarchical(Int32 handle, IntPtr strDeviceProperty)
        {
            // Unlike the flat tag browse, this takes no device name.
            return KSIOCSharpBrowseCollectTagsHierarchical(handle,strDeviceProperty);
        }

        /// <summary>
        /// 通过www.xxxxx.StaticTags.pressure.enable tag全路径，获取tag在服务器上的唯一ID。否则返回-1
        /// </summary>
        public int KSIOCppCSharpGetTagAccessIDsByNames(Int32 handle, IntPtr TagIDArray, string TagFullNameArray, Int32 Number)
        {
            // All the names travel in the single TagFullNameArray string, and Number gives their
            // count. TagIDArray must point to caller memory with room for Number ints, one ID per
            // name.
            return KSIOCSharpGetTagAccessIDsByNames(handle, TagIDArray, TagFullNameArray, Number);
        }
    }
}
