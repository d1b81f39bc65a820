/*
 * Builds the user-facing client by wiring one connect object and the tag and property objects to a
 * shared handle cache. The connect object pushes handles in through writeHandle, and the other
 * objects pull them through getHandle. getHandle first calls IOServerIsConnect, which itself calls
 * writeHandle. So on success ioserverHandle is refreshed just before it is read, and on failure 0
 * is returned.
 */
using IOServerCSharpClassLibrary;
using IOServerCSharpCommom;

using IOServerCSharpApiClassLibrary;

namespace UserClassLibrary
{
    //VB，C#调用的DLL库
    public class ClassClientIODevice
    {
        getHandleDelegate pdGetHandle;

        writeHandleDelegate pdWriteHandle;

        public ClassAboutIOServerConnect csIOServerConnect;
        public ClassAboutTagsSubscribe csTagsSubscribe;
        public ClassAboutTagsAsyncReadWrite csTagsAsyncReadWrite;
        public ClassAboutTagsSyncReadWrite csTagsSyncReadWrite;
        public ClassAboutPropertyAcquire csPropertyAcquire;

        public ClassClientIODevice()
        {
            //回调方法，获取
            pdGetHandle = new getHandleDelegate(getHandle);
            pdWriteHandle = new writeHandleDelegate(writeHandle);

            csIOServerConnect = new ClassAboutIOServerConnect(pdWriteHandle);

            csTagsSubscribe = new ClassAboutTagsSubscribe(pdGetHandle);
            csTagsAsyncReadWrite = new ClassAboutTagsAsyncReadWrite(pdGetHandle);
            csTagsSyncReadWrite = new ClassAboutTagsSyncReadWrite(pdGetHandle);

            csPropertyAcquire = new ClassAboutPropertyAcquire(pdGetHandle);
        }

        /// <summary>
        /// Cached session handle; 0 when there is no usable session.
        /// </summary>
        int ioserverHandle = 0;
        private void getHandle(out int handle)
        {
            if (0 == csIOServerConnect.IOServerIsConnect())
            {
                handle = ioserverHandle;
            }
            else
            {
                // A failed check clears the cache as well as returning 0.
                ioserverHandle = 0;
                handle = 0;
            }
        }

        private void writeHandle(int handle)
        {
            ioserverHandle = handle;
        }
    }
}
