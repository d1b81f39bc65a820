/*
 * Opens a session to an IO server over one or two addresses, checks its state, closes it, and
 * passes the server's status events to a user handler. Each connect call first tests the address
 * with a plain TCP socket. It then runs the native connect on a worker thread and polls
 * IOServerIsConnect until the session is connected and in work status 0. The handle lives in
 * m_connectHandle, and every status check pushes it, or 0, to the owner through
 * writeHandleDelegate. After a successful connect, five native status callbacks are registered,
 * and each one writes its event into one shared status object.
 */
using System;
using System.Linq;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices; //调用DLL需要的库

namespace IOServerCSharpClassLibrary
{
    /// <summary>
    /// One instance holds at most one session at a time: each connect call closes any handle it
    /// still has before it opens a new one.
    /// </summary>
    public class ClassAboutIOServerConnect
    {
        /// <summary>
        /// Owner callback that receives the current handle, or 0 when there is no usable session;
        /// connect, disconnect and every IOServerIsConnect call use it.
        /// </summary>
        IOServerCSharpCommom.writeHandleDelegate writeHandleDelegate;
        /// <summary>
        /// Handle of the native session; a value greater than 0 means a session is open. The worker
        /// threads set it, and disconnect or a failed connect sets it back to 0.
        /// </summary>
        private long m_connectHandle;

        private IOServerCSharpApiClassLibrary.csJavaAPIImport apiJavaCall = new  IOServerCSharpApiClassLibrary.csJavaAPIImport();  //API转换层Java函数
        private IOServerCSharpApiClassLibrary.csCppAPIImport apiCppCall = new IOServerCSharpApiClassLibrary.csCppAPIImport();     //API转换层C++函数

        /// <summary>
        /// Primary address, secondary address, client name and port are kept in fields so
        /// funThreadIOServerConnectEx can read them on its own thread; they are set before that
        /// thread starts.
        /// </summary>
        private string PrimaryConnectServerip;
        private string PrimaryConnectClientName;

        private string SecondaryConnectServerip;
        private string SecondaryConnectClientName;
        private int RedunPort;

        //以下为IOServerConnect函数的变量
        private string connectIp;
        /// <summary>
        /// Together with connectIp and connectClientName, set by IOServerConnect just before
        /// funThreadIOServerConnect starts, which reads them on the worker thread.
        /// </summary>
        private int connnectPort;
        private string connectClientName;

        //以下为GetIOServerStatusChanged所用变量
        private IOServerCSharpApiClassLibrary.callbackConnectDelegate pdConn;
        /// <summary>
        /// These delegate fields hold the callbacks handed to native code in
        /// callbackIOServerStatus, so the callbacks stay reachable after that method returns.
        /// </summary>
        private IOServerCSharpApiClassLibrary.callbackWorkedDelegate pdWork;
        private IOServerCSharpApiClassLibrary.callbackRunningDelegate pdRun;
        private IOServerCSharpApiClassLibrary.callbackOperateDelegate pdOperate;
        private IOServerCSharpApiClassLibrary.callbackDeviceDelegate pdDevice;
        /// <summary>
        /// One status object shared by all five callbacks; each callback writes only its own
        /// section, and the other sections keep their last values.
        /// </summary>
        private UserClassLibrary.csharpStruct_IOServerStatus structIOServerStatus;
        /// <summary>
        /// User handler set by GetIOServerStatusChanged; every callback skips the call while it is
        /// null.
        /// </summary>
        private UserClassLibrary.callbackIOServerStatusDelegate pdIOServerStatus;

        //构造函数
        public ClassAboutIOServerConnect(IOServerCSharpCommom.writeHandleDelegate pdWriteHandle)
        {
            writeHandleDelegate = pdWriteHandle;
        }
        /// <summary>
        /// 连接IOServer，支持双网络端口进行连接操作
        /// </summary>
        /// <param name="PrimaryServerip">用来连接IOServer的主网络IP地址</param>
        /// <param name="SecondaryServerip">用来连接IOServer的从网络IP地址：端口号，例如：192.168.253.128:16330</param>
        /// <param name="ClientName">用来连接IOServer的代理名称</param>
        /// <param name="Port">连接IOServer时使用的网络端口号</param>
        /// <param name="pdIOServerStatus">用户事件处理函数</param>
        /// <returns>连接问题代码-1=主从IOServer服务器不能连接；0=IOServer连接未能建立；
        /// 大于0=函数操作成功,返回值是IOServer连接句柄，且存储有IOSercer状态信息变化时的事件处理指针函数地址</returns>
        public int IOServerConnectEx(string PrimaryServerip, string SecondaryServerip, string ClientName, int Port, UserClassLibrary.callbackIOServerStatusDelegate pdIOServerStatus)
        {
            IPAddress Primaryipaddress;
            IPEndPoint Primaryendpoint;
            bool Primaryisconnected = false;

            IPAddress Secondaryipaddress;
            IPEndPoint Secondaryendpoint;
            bool Secondaryisconnected = false;

            /*-------------------------开始解析并判断如下两个ip地址是否可以连接-------------------------*/
            Primaryipaddress = IPAddress.Parse(PrimaryServerip);           //解析主IOServer ip地址字符串
            // Only a plain TCP connect and close are tried; a SocketException marks the primary
            // address as unreachable instead of ending the call.
            try
            {
                Primaryendpoint = new IPEndPoint(Primaryipaddress, Port);
                using (Socket Primarysock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    Primarysock.Connect(Primaryendpoint);//尝试连接
                    Primarysock.Close();
                    Primaryisconnected = true;
                }
            }
            catch (SocketException)
            {
                Primaryisconnected = false;
            }

            if (SecondaryServerip.Contains(":") == true)
            {
                string[] host = SecondaryServerip.Split(':');                   //以冒号:划分ip地址和port部分
                Secondaryipaddress = IPAddress.Parse(host[0]);           //解析从IOServer ip地址字符串
                int port = int.Parse(host[1]);
                try
                {
                    Secondaryendpoint = new IPEndPoint(Secondaryipaddress, port);
                    using (Socket Secondarysock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                    {
                        Secondarysock.Connect(Secondaryendpoint);//尝试连接
                        Secondarysock.Close();
                        Secondaryisconnected = true;
                    }
                }
                catch (SocketException)
                {
                    Secondaryisconnected = false;
                }
            }

            // Either reachable address is enough to go on; -1 is returned only when both TCP tests
            // fail.
            if ((Primaryisconnected == false) && (Secondaryisconnected == false))
            {
                return -1;
            }
            /*-------------------------末尾：判断参数设置是否可以正常连接过程-------------------------*/

            /*-------------------------开始正式创建连接过程-------------------------*/
            int connectstatus;
            connectstatus = 0;
            // These fields must be written before the worker thread starts, because
            // funThreadIOServerConnectEx reads them on that thread.
            PrimaryConnectServerip = PrimaryServerip;
            PrimaryConnectClientName = ClientName;
            SecondaryConnectServerip = SecondaryServerip;
            RedunPort = Port;
            // Any existing session is closed first, so the new handle replaces it instead of
            // leaving the old one open.
            if (m_connectHandle > 0)  //如已有连接尝试断开
            {
                apiJavaCall.KSIOJavaCSharpServerDisconnect(m_connectHandle);
                m_connectHandle = 0;
            }
            // The native connect runs on its own thread so this method can stop waiting on its own
            // schedule; the thread stores its result in m_connectHandle, which the loop below
            // polls.
            Thread Connectthread = new Thread(funThreadIOServerConnectEx);     //新线程正式连接到IOServer（为了不阻塞程序）
            Connectthread.Start();
            // i goes up by 2 on each pass (the loop step plus the i++ inside), so the loop runs at
            // most 8 times, about 8 × 400 ms = 3.2 s. Setting i to 21 ends it at once on success.
            for (int i = 0; i < 16; i++)
            {
                Thread.Sleep(400);
                i++;
                // A non-zero handle alone is not enough; the session must also report connected
                // with work status 0 before the connect counts as done.
                if (m_connectHandle != 0)
                {
                    if (IOServerIsConnect() == 0) //判断是否进入数据稳定状态，如进入即可确认连接是否存在
                    {
                        i = 21;
                        connectstatus = 1;
                    }
                }
            }
            /*-------------------------末尾：正式创建连接过程-------------------------*/

            if (connectstatus == 1)
            {
                // Callbacks are registered only after the session is confirmed, and the handle is
                // pushed to the owner before it is returned.
                GetIOServerStatusChanged(pdIOServerStatus); //成功连接后立即关联事件处理
                writeHandleDelegate(m_connectHandle);
                return (int)m_connectHandle;
            }
            else
            {
                // The connect thread is joined, and a session it opened after the wait is
                // released, so no handle is left set after 0 is returned.
                Connectthread.Join();
                if (m_connectHandle > 0)
                {
                    apiJavaCall.KSIOJavaCSharpServerDisconnect(m_connectHandle);
                    m_connectHandle = 0;
                }
                return 0;
            }
        }
        private void funThreadIOServerConnectEx()
        {
            // Runs on the worker thread; the native call may take longer than the polling loop
            // waits, and its result reaches that loop only through m_connectHandle.
            m_connectHandle = apiJavaCall.KSIOJavaCSharpConnectionEx(PrimaryConnectServerip, SecondaryConnectServerip, PrimaryConnectClientName, RedunPort);
        }
        /// <summary>
        /// 单网络方式连接到IOServer程序（调用该函数连接IOServer后按照API编程指导说明调用GetIOServerStatusChanged函数可以在客户端关联状态变化事件处理）
        /// </summary>
        /// <param name="ip">输入IOServer的网络IP地址</param>
        /// <param name="port">输入IOServer的网络Port端口值</param>
        /// <param name="clientName">输入连接IOServer的客户端名称</param>
        /// <param name="pdIOServerStatus">用户事件处理函数</param>
        /// <returns>连接问题代码-1=IOServer服务器不能连接；0=IOServer连接未能建立；
        /// 大于0=函数操作成功,返回值是IOServer连接句柄，且存储有IOSercer状态信息变化时的事件处理指针函数地址</returns>
        public int IOServerConnect(string ip, int port, string clientName, UserClassLibrary.callbackIOServerStatusDelegate pdIOServerStatus)
        {
            IPAddress Primaryipaddress;
            IPEndPoint Primaryendpoint;

            /*-------------------------开始解析并判断ip地址是否可以连接-------------------------*/
            Primaryipaddress = IPAddress.Parse(ip);           //解析主IOServer ip地址字符串
            // Unlike IOServerConnectEx, a failed test here returns -1 at once, because there is no
            // second address to fall back to.
            try
            {
                Primaryendpoint = new IPEndPoint(Primaryipaddress, port);
                using (Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    sock.Connect(Primaryendpoint);//尝试连接
                    sock.Close();
                }
            }
            catch (SocketException)
            {
                return -1;                                                //需要连接的IOServer ip地址不能连接
            }
            /*-------------------------末尾：判断参数设置是否可以正常连接过程-------------------------*/

            /*-------------------------开始正式创建连接过程-------------------------*/
            int connectstatus;
            connectstatus = 0;
            // Stored for funThreadIOServerConnect, which reads them on the worker thread started
            // below.
            connectIp = ip;
            connnectPort = port;
            connectClientName = clientName;
            if (m_connectHandle > 0)  //如已有连接尝试断开
            {
                apiJavaCall.KSIOJavaCSharpServerDisconnect(m_connectHandle);
                m_connectHandle = 0;
            }
            Thread Connectthread = new Thread(funThreadIOServerConnect);     //新线程正式连接到IOServer（为了不阻塞程序）
            Connectthread.Start();
            // Same wait as in IOServerConnectEx: at most 8 passes of 400 ms each, about 3.2 s,
            // before it gives up.
            for (int i = 0; i < 16; i++)
            {
                Thread.Sleep(400);
                i++;
                if (m_connectHandle != 0)
                {
                    if (IOServerIsConnect() == 0) //判断是否进入数据稳定状态，如进入即可确认连接是否存在
                    {
                        i = 21;
                        connectstatus = 1;
                    }
                }
            }
            /*-------------------------末尾：正式创建连接过程-------------------------*/

            if (connectstatus == 1)
            {
                GetIOServerStatusChanged(pdIOServerStatus); //成功连接后立即关联事件处理
                writeHandleDelegate(m_connectHandle);
                return (int)m_connectHandle;
            }
            else
            {
                // Waits for the native connect to return, so a session opened after the wait ended
                // is closed here and no handle stays set once 0 is returned.
                Connectthread.Join();
                if (m_connectHandle > 0)
                {
                    apiJavaCall.KSIOJavaCSharpServerDisconnect(m_connectHandle);
                    m_connectHandle = 0;
                }
                return 0;
            }
        }
        private void funThreadIOServerConnect()
        {
            // Worker-thread body for IOServerConnect; its result is the handle the polling loop
            // waits for.
            m_connectHandle = apiJavaCall.KSIOJavaCSharpConnection(connectIp, connnectPort, connectClientName);
        }
        /// <summary>
        /// 断开IOServer服务器连接（调用该函数前已经调用了IOServerConnect或ConnectionEx连接函数）
        /// </summary>
        /// <returns>操作状态：-1=未经连接不能进行连接断开操作，其余为断开操作返回值</returns>
        public int IOServerDisconnect()
        {
            // The checks and the native disconnect all use this one local copy of the handle.
            long handle = m_connectHandle;
            if (handle < 1)
                return -1;

            // The session is released whether the link is healthy, dropped or not working; only
            // -2, no handle left, gives -1.
            if (IOServerIsConnect() != -2)
            {
                int discnnectStatus = apiJavaCall.KSIOJavaCSharpServerDisconnect(handle);
                // The handle is cleared and 0 is pushed to the owner even when the native
                // disconnect returns an error code; that code is passed back unchanged.
                m_connectHandle = 0;
                writeHandleDelegate(0);
                return discnnectStatus;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// 获取IOServer服务器当前连接状态
        /// </summary>
        /// <returns>连接状态：-1=连接未建立或意外断开，0=状态正常，-2=未经连接,-3=连接正常但IOServer工作状态异常</returns>
        public int IOServerIsConnect()
        {
            // Read once into a local; the tests and native calls below use this copy.
            long handle = m_connectHandle;
            if (handle > 0)  //如果连接已经执行
            {
                // 0 needs both a connected state of 1 and a work status of 0. Each call here
                // pushes the handle or 0 to the owner, so the owner's copy is 0 whenever the
                // session is not fully usable.
                if ((1 == apiJavaCall.KSIOJavaCSharpIsConnected(handle)) && (apiJavaCall.KSIOJavaCSharpGetWorkStatus(handle) == 0) && (handle > 0)) //连接良好且已经稳定，不可轻易更改返回值的返回条件（下个判断有调用该函数，需保证函数返回正确参数）
                {
                    writeHandleDelegate(m_connectHandle);
                    return 0;
                }
                else
                {
                    writeHandleDelegate(0);
                    // The connected state is queried again here, so -1 or -3 depends on this
                    // second reading: a value other than 1 gives -1, and 1 means the link is up
                    // but the work status is not 0, which gives -3.
                    if (1 != apiJavaCall.KSIOJavaCSharpIsConnected(handle)) //连接变为不为1的异常状态
                    {
                        return -1;
                    }
                    else//连接状态正常，某种原因导致IOServer工作状态异常,可通过调用ClearErrIOServer函数清空工作状态
                    {
                        return -3;
                    }
                }
            }
            else    //连接未被执行则本身无法执行操作
            {
                // No handle at all gives -2, which IOServerDisconnect uses to tell that there is
                // nothing to release.
                writeHandleDelegate(0);
                return -2;
            }
        }
        /// <summary>
        /// 以回调函数方式获取IOServer服务器状态（调用该函数后，由于IOServer所发生的状态变化，不需要用户再去查询，驱动软件会触发自动回调到用户的处理函数中）
        /// 用户在自己写回调函数时第一个传入参数是变化状态的种类（1=IOServer连接断开或连接，2=总线工作状态变化，3=总线运作状态变化，4=共用数据区改变，5=设备运作状态变化），第二个传入参数是对应的回调参数同IOServer编程指导一致
        /// 在连接到IOServer三种状态（连接状态、工作状态、运作状态）变化时，调用该函数相应的回调事件函数会进行响应，响应对象为结构体，具体可查看csharpStructInterface，H类
        /// 在变量表变化时，调用该函数相应的回调函数会进行响应，响应对象为结构体：不同时刻IOServer变量表发生变化，会有不同的返回结果，如下所示：
        /// 创建变量时IOServerCSharpApiClassLibrary.CppStruct_OperateChange结构体中变量CollectElementType有5种可能：1=子域变量，2=组变量，3=设备变量，4=通道变量，5=子域变化时，变量中的变量
        /// 创建变量时IOServerCSharpApiClassLibrary.CppStruct_OperateChange结构体中变量CollectElementOperateType为-1，删除变量时IOServerCSharpApiClassLibrary.CppStruct_OperateChange结构体中变量CollectElementOperateType为1
        /// 创建变量时IOServerCSharpApiClassLibrary.CppStruct_OperateChange结构体中变量csCollectElementName是子域变量、组变量、设备变量、通道变量的名称路径或子域变量中变量的名称
        /// 通道变量状态发生变化时，不会收到相应响应
        /// 设备状态发生变化时收到的响应IOServerCSharpApiClassLibrary.CppStruct_DeviceStatus结构体中DeviceStatus：1则表示设备状态恢复正常，唯一表示变化
        /// 在写入变量值后，以及读取变量值或取消订阅变量时，将会调用writeTagsAsyncCallbackDelegate或readTagsAsyncCallbackDelegate异步回调函数进行响应，具体可以查看IOServerCsharpCommom.cs中的委托定义
        /// 在订阅变量值或读取变量值时，调用该函数相应的回调函数会进行响应，响应对象为结构体，变量值的数据类型有可能会有不同的响应结构体，关于订阅和读取变量响应的结构体可以查看IOServerCSharpAPiClassLibrary.cs中约定
        /// 订阅变量后如果在ADVISE不开启模块状态下，仅在变量值发生变化时才会被触发回调函数，在串口的通信状态发生变化或者是网络的通信状态发生变化时，会触发该回调函数，在ADVISE开启时，只要订阅都会立即触发一次回调函数，之后与不开启时相同 
        /// </summary>
        /// <param name="pdStatus">用户自定义用于相应回调事件的指针函数</param>
        /// <returns>用户事件指针设置错误代码：-1=未连接IOServer，0=操作成功</returns>
        private int GetIOServerStatusChanged(UserClassLibrary.callbackIOServerStatusDelegate pdStatus)
        {
            long handle = m_connectHandle;
            // The handler is stored before the handle check, so it is kept even when -1 is
            // returned without registering callbacks.
            pdIOServerStatus = pdStatus;
            if (handle < 1)
                return -1;
            callbackIOServerStatus(handle);
            return 0;
        }
        private int callbackIOServerStatus(long handle)
        {
            // New delegates are created and stored in fields before they go to the native
            // registration, so they stay reachable after this method returns; a delegate held only
            // by a local could be collected while unmanaged code still calls it.
            pdConn = new IOServerCSharpApiClassLibrary.callbackConnectDelegate(pdConnectChanged);
            pdWork = new IOServerCSharpApiClassLibrary.callbackWorkedDelegate(pdWorkedChanged);
            pdRun = new IOServerCSharpApiClassLibrary.callbackRunningDelegate(pdRunningChanged);
            pdOperate = new IOServerCSharpApiClassLibrary.callbackOperateDelegate(pdOperateChanged);
            pdDevice = new IOServerCSharpApiClassLibrary.callbackDeviceDelegate(pdDeviceChanged);
            // All five callbacks are registered in one native call for this handle; this method
            // returns 0 whatever that call reports.
            apiCppCall.KSIOCppCSharpGetIOServerStatusChanged(handle, pdConn, pdWork, pdRun, pdOperate, pdDevice);
            return 0;
        }
        private int pdConnectChanged(int connectStatus)
        {
            // The status object accumulates values. Each callback bumps statusChangedCount and sets
            // its own flag to 1 while the user handler runs, then clears it, so the handler sees
            // only the section that changed in this event.
            structIOServerStatus.statusChangedCount += 1;
            structIOServerStatus.stuConnectStatus.connectFlag = 1;
            structIOServerStatus.stuConnectStatus.connectStatus = connectStatus;
            if (pdIOServerStatus != null)
            {
                pdIOServerStatus(structIOServerStatus);
            }
            structIOServerStatus.stuConnectStatus.connectFlag = 0;
            return 0;
        }
        private int pdWorkedChanged(int nodeType, int workedStatus)
        {
            // Same pattern as pdConnectChanged: the count goes up, workFlag is 1 only while the
            // handler runs, and nodeType and workedStatus keep their last values for later events.
            structIOServerStatus.statusChangedCount += 1;
            structIOServerStatus.stuWorkedStatus.workFlag = 1;
            structIOServerStatus.stuWorkedStatus.nodeType = nodeType;
            structIOServerStatus.stuWorkedStatus.workedStatus = workedStatus;
            if (pdIOServerStatus != null)
            {
                pdIOServerStatus(structIOServerStatus);
            }
            structIOServerStatus.stuWorkedStatus.workFlag = 0;
            return 0;
        }
        private int pdRunningChanged(int nodeType, int runningStatus)
        {
            // Running events update only the running section. For example, after a work event and
            // then a running event, the second handler call sees workFlag 0 and runningFlag 1,
            // with both sections filled.
            structIOServerStatus.statusChangedCount += 1;
            structIOServerStatus.stuRunningStatus.runningFlag = 1;
            structIOServerStatus.stuRunningStatus.nodeType = nodeType;
            structIOServerStatus.stuRunningStatus.runningStatus = runningStatus;
            if (pdIOServerStatus != null)
            {
                pdIOServerStatus(structIOServerStatus);
            }
            structIOServerStatus.stuRunningStatus.runningFlag = 0;
            return 0;
        }
        private int pdOperateChanged(IOServerCSharpApiClassLibrary.CppStruct_OperateChange OperateChange)
        {
            // Any exception from copying the fields or from the user handler is swallowed, so
            // native code always gets 0 back and the flag below is still reset.
            try
            {
                structIOServerStatus.statusChangedCount += 1;
                structIOServerStatus.stuOperateChange.CollectElementFlag = 1;
                structIOServerStatus.stuOperateChange.CollectElementName = OperateChange.CollectElementName;
                structIOServerStatus.stuOperateChange.CollectElementType = OperateChange.CollectElementType;
                structIOServerStatus.stuOperateChange.CollectElementOperateType = OperateChange.CollectElementOperateType;
                if (pdIOServerStatus != null)
                {
                    pdIOServerStatus(structIOServerStatus);
                }
            }
            catch
            { }

            structIOServerStatus.stuOperateChange.CollectElementFlag = 0;
            return 0;
        }
        private int pdDeviceChanged(IOServerCSharpApiClassLibrary.CppStruct_DeviceStatus DeviceStatus)
        {
            try
            {
                structIOServerStatus.statusChangedCount += 1;
                structIOServerStatus.stuDeviceStatus.DeviceStatusFlag = 1;
                structIOServerStatus.stuDeviceStatus.DeviceID = DeviceStatus.DeviceID;
                structIOServerStatus.stuDeviceStatus.ChannelID = DeviceStatus.ChannelID;
                structIOServerStatus.stuDeviceStatus.DeviceStatus = DeviceStatus.DeviceStatus;
                // NodeName is split on colons into server, channel and device names; for A:B:C
                // these are A, B and C. Fewer than three parts, or a null name, throws into the
                // catch below after the count, flag and IDs are already set, and the handler is
                // not called.
                string[] strRtn = DeviceStatus.NodeName.Split(':');
                structIOServerStatus.stuDeviceStatus.IOServerName = strRtn[0];
                structIOServerStatus.stuDeviceStatus.ChannelName = strRtn[1];
                structIOServerStatus.stuDeviceStatus.DeviceName = strRtn[2];
                if (pdIOServerStatus != null)
                {
                    pdIOServerStatus(structIOServerStatus);
                }
            }
            catch
            { }
            // Reset after the catch, so the flag is 0 even when the event failed partway.
            structIOServerStatus.stuDeviceStatus.DeviceStatusFlag = 0;
            return 0;
        }
    }
}
