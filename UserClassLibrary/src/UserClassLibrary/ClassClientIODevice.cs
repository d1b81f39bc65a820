/*
 * Builds one client object for an IO server and connects its helper objects to one shared
 * connection handle. The connect helper pushes the handle in through writeHandle. The subscribe,
 * read/write and property helpers pull it through getHandle, which checks the connection again
 * before it hands the handle out.
 */
using IOServerCSharpClassLibrary;  //IOServer的C#函数类
using IOServerCSharpCommom; //IOServer的C#公共函数类

namespace UserClassLibrary
{
    public class ClassClientIODevice
    {
        private IOServerCSharpCommom.getHandleDelegate pdGetHandle;  //获取IOServer句柄委托指针
        private IOServerCSharpCommom.writeHandleDelegate pdWriteHandle;     //写入IOServer句柄委托指针      
        public IOServerCSharpClassLibrary.ClassAboutIOServerConnect csIOServerConnect;
        public IOServerCSharpClassLibrary.ClassAboutTagsSubscribe csTagsSubscribe;
        public IOServerCSharpClassLibrary.ClassAboutTagsAsyncReadWrite csTagsAsyncReadWrite;
        public IOServerCSharpClassLibrary.ClassAboutTagsSyncReadWrite csTagsSyncReadWrite;
        public IOServerCSharpClassLibrary.ClassAboutPropertyAcquire csPropertyAcquire;

        /// <summary>
        /// Cached handle; set through writeHandle and set to 0 by getHandle when the connection is
        /// not in state 0.
        /// </summary>
        private long ioserverHandle;   //IOServer连接句柄 
        public ClassClientIODevice()
        {
            // Both delegates are created before the helpers, because each helper receives one of
            // them in its constructor.
            pdGetHandle = new getHandleDelegate(getHandle); //委托指向获取IOServer连接句柄函数
            pdWriteHandle = new writeHandleDelegate(writeHandle); //委托指向写入IOServer连接句柄函数
            csIOServerConnect = new ClassAboutIOServerConnect(pdWriteHandle);
            csTagsSubscribe = new ClassAboutTagsSubscribe(pdGetHandle);
            csTagsAsyncReadWrite = new ClassAboutTagsAsyncReadWrite(pdGetHandle);
            csTagsSyncReadWrite = new ClassAboutTagsSyncReadWrite(pdGetHandle);
            csPropertyAcquire = new ClassAboutPropertyAcquire(pdGetHandle);
        }
        /// <summary>
        /// 获取IOServer句柄
        /// </summary>
        /// <param name="handle">返回IOServer连接句柄</param>
        private void getHandle(out long handle)
        {
            // IOServerIsConnect itself pushes the handle or 0 through writeHandle, so on 0
            // ioserverHandle has just been refreshed; any other status gives 0.
            if (csIOServerConnect.IOServerIsConnect() == 0)
            {
                handle = ioserverHandle;
                return;
            }
            else
            {
                ioserverHandle = 0;
                handle = 0;
            }
        }
        /// <summary>
        /// 写入IOServer句柄
        /// </summary>
        /// <param name="handle">返回IOServer连接句柄</param>
        private void writeHandle(long handle)
        {
            ioserverHandle = handle;
        }
    }
}
