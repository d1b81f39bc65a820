/*
 * Binds the native connection and subscription entry points of the kxIOClient library. Each is
 * exposed as an instance method that forwards its arguments and returns the native integer
 * unchanged; the class holds no state.
 */
using System;
using System.Runtime.InteropServices;

namespace IOServerCSharpApiClassLibrary
{
    public class csJavaAPIImport
    {
        const string DLLPATH = "kxIOClient.dll";
        /// <summary>
        /// String parameters in these declarations use the default ANSI marshalling.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCharpJAVAAPIConnection")]
        extern private static int KSIOCharpJAVAAPIConnection(string serverip, int port, string clientName);

        /// <summary>
        /// Takes a primary and a secondary server address, with one port for both.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOCharpJAVAAPIServerConnectEx")]
        extern private static int KSIOCharpJAVAAPIServerConnectEx(string PrimaryServerip, string SecondaryServerip, string PrimaryClientName, int Port);

        [DllImport(DLLPATH, EntryPoint = "KSIOJAVAAPIServerDisconnect")]
        extern private static int KSIOJAVAAPIServerDisconnect(Int32 Handle);

        [DllImport(DLLPATH, EntryPoint = "KSIOJAVAAPIIsConnected")]
        extern private static int KSIOJAVAAPIIsConnected(Int32 Handle);

        [DllImport(DLLPATH, EntryPoint = "KSIOJAVAAPIGetWorkStatus")]
        extern private static int KSIOJAVAAPIGetWorkStatus(Int32 Handle);

        /// <summary>
        /// length is how many IDs the native side reads from TagIDs, so it must not exceed the
        /// array's length. The subscription class passes TagIDs.Length.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOJAVAAPISubscribeTagValuesChange")]
        extern private static int KSIOJAVAAPISubscribeTagValuesChange(int Handle, int[] TagIDs, int length);

        [DllImport(DLLPATH, EntryPoint = "KSIOJAVAAPIUnsubscribeTagValuesChange")]
        extern private static int KSIOJAVAAPIUnsubscribeTagValuesChange(int Handle, int[] TagIDs, int length);

        /// <summary>
        /// DataSource is forwarded as an int with no range check here.
        /// </summary>
        [DllImport(DLLPATH, EntryPoint = "KSIOJAVAAPIAsyncReadTagsValueByIDs")]
        extern private static int KSIOJAVAAPIAsyncReadTagsValueByIDs(int handle, int[] TagIDs, int length, int DataSource);


        /// <summary>
        /// Returns the native result as is; this class caches nothing from it.
        /// </summary>
        public int KSIOJavaCSharpConnection(string serverip, int port, string clientName)
        {
            return KSIOCharpJAVAAPIConnection(serverip, port, clientName);
        }

        public int KSIOJavaCSharpConnectionEx(string PrimaryServerip, string SecondaryServerip,string PrimaryClientName, int Port)
        {
            return KSIOCharpJAVAAPIServerConnectEx(PrimaryServerip, SecondaryServerip, PrimaryClientName, Port);
        }

        /// <summary>
        /// Disconnecting does not remove the per-handle value tables kept by the subscription
        /// class.
        /// </summary>
        public int KSIOJavaCSharpServerDisconnect(int Handle)
        {
            return KSIOJAVAAPIServerDisconnect(Handle);
        }

        public int KSIOJavaCSharpIsConnected(int Handle)
        {
            return KSIOJAVAAPIIsConnected(Handle);
        }

        public int KSIOJavaCSharpGetWorkStatus(int Handle)
        {
            return KSIOJAVAAPIGetWorkStatus(Handle);
        }

        public int KSIOJavaCSharpSubscribeTagValuesChange(int Handle,int[] TagIDs, int length)
        {
            return KSIOJAVAAPISubscribeTagValuesChange(Handle, TagIDs, length);
        }

        /// <summary>
        /// The subscription class calls this before it removes the same IDs from its local table.
        /// </summary>
        public int KSIOJavaCSharpUnsubscribeTagValuesChange(int Handle, int[] TagIDs, int length)
        {
            return KSIOJAVAAPIUnsubscribeTagValuesChange(Handle, TagIDs, length);
        }

        public int KSIOJAVACSharpAsyncReadTagsValueByIDs(int handle, int[] TagIDs, int length, int DataSource)
        {
            return KSIOJAVAAPIAsyncReadTagsValueByIDs(handle, TagIDs, length, DataSource);
        }
    }
}
