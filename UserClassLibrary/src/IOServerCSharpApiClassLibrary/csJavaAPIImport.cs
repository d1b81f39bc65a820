/*
 * Binds the native exports for connecting, disconnecting, connection and work status, value-change
 * subscription and asynchronous reads by ID, each behind a forwarding public method. The connect
 * calls return the Int64 handle that every other call in this library takes; the read and write
 * classes treat a handle below 1 as no connection. An asynchronous read only sends the request.
 * Its values come back through the read callback registered with csCppAPIImport.
 */
using System;
using System.Runtime.InteropServices;

namespace IOServerCSharpApiClassLibrary
{
    public class csJavaAPIImport
    {
        private const string DLLPATH = "kxIOClient_vs2015_x64.dll";

        #region 连接管理类1

        /// <summary>
        /// Strings go as ANSI, since no CharSet is set.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCharpAPIConnection")]
        static extern Int64 KSIOCharpAPIConnection(string serverip, int port, string clientName);

        /// <summary>
        /// Takes a primary and a secondary server address, with the port last, unlike the
        /// single-server call.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCharpAPIServerConnectEx")]
        static extern Int64 KSIOCharpAPIServerConnectEx(string PrimaryServerip, string SecondaryServerip, string PrimaryClientName, int Port);

        [DllImport(DLLPATH, EntryPoint = "KSIOCharpAPIServerDisconnect")]
        static extern int KSIOCharpAPIServerDisconnect(Int64 Handle);

        [DllImport(DLLPATH, EntryPoint = "KSIOCharpAPIIsConnected")]
        static extern int KSIOCharpAPIIsConnected(Int64 Handle);

        [DllImport(DLLPATH, EntryPoint = "KSIOCharpAPIGetWorkStatus")]
        static extern int KSIOCharpAPIGetWorkStatus(Int64 Handle);

        #endregion

        #region 基本服务类
        /// <summary>
        /// The array goes as a pointer, so length must not exceed TagIDs.Length.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCharpAPISubscribeTagValuesChange")]
        static extern int KSIOCharpAPISubscribeTagValuesChange(Int64 Handle, Int32[] TagIDs, int length);

        [DllImport(DLLPATH, EntryPoint = "KSIOCharpAPIUnsubscribeTagValuesChange")]
        static extern int KSIOCharpAPIUnsubscribeTagValuesChange(Int64 Handle, Int32[] TagIDs, int length);
        #endregion

        #region 请求&响应套接口
        [DllImport(DLLPATH, EntryPoint = "KSIOCharpAPIAsyncReadTagsValueByIDs")]
        static extern int KSIOCharpAPIAsyncReadTagsValueByIDs(Int64 handle, Int32[] TagIDs, int length, int DataSource);
        #endregion

        public Int64 KSIOJavaCSharpConnection(string serverip, int port, string clientName)
        {
            return KSIOCharpAPIConnection(serverip, port, clientName);
        }
        public Int64 KSIOJavaCSharpConnectionEx(string PrimaryServerip, string SecondaryServerip, string PrimaryClientName, int Port)
        {
            return KSIOCharpAPIServerConnectEx(PrimaryServerip, SecondaryServerip, PrimaryClientName, Port);
        }
        public int KSIOJavaCSharpServerDisconnect(Int64 Handle)
        {
            return KSIOCharpAPIServerDisconnect(Handle);
        }
        public int KSIOJavaCSharpIsConnected(Int64 Handle)
        {
            return KSIOCharpAPIIsConnected(Handle);
        }
        public int KSIOJavaCSharpGetWorkStatus(Int64 Handle)
        {
            return KSIOCharpAPIGetWorkStatus(Handle);
        }


        public int KSIOJavaCSharpSubscribeTagValuesChange(Int64 Handle, int[] TagIDs, int length)
        {
            return KSIOCharpAPISubscribeTagValuesChange(Handle, TagIDs, length);
        }

        public int KSIOJavaCSharpUnsubscribeTagValuesChange(Int64 Handle, Int32[] TagIDs, int length)
        {
            return KSIOCharpAPIUnsubscribeTagValuesChange(Handle, TagIDs, length);
        }

        /// <summary>
        /// ClassAboutTagsAsyncReadWrite calls this with DataSource 0 and the full array length.
        /// </summary>
        public int KSIOJAVACSharpAsyncReadTagsValueByIDs(long handle, Int32[] TagIDs, int length, int DataSource)
        {
            return KSIOCharpAPIAsyncReadTagsValueByIDs(handle, TagIDs, length, DataSource);
        }
    }
}
