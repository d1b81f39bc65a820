/*
 * Opens and watches a session with the IOServer through the imported API. Each connect method
 * first probes the TCP endpoint with a plain socket. It then runs the API connect on a worker
 * thread while polling IOServerIsConnect. On success it registers status callbacks and reports the
 * handle through the writeHandleDelegate given at construction. m_connectHandle is written by the
 * worker thread and read by the poll loop, disconnect and status check. The five native status
 * handlers update one shared csharpStruct_IOServerStatus and pass a copy to the user's callback.
 */
using System;
using System.Linq;
using System.Threading;
using System.Net;
using System.Net.Sockets;

using IOServerCSharpCommom;
using IOServerCSharpApiClassLibrary;
using UserClassLibrary;
using System.Windows.Forms;

namespace IOServerCSharpClassLibrary
{
    public class ClassAboutIOServerConnect
    {
        /// <summary>
        /// Session handle from the API. Values above 0 mean a session is open, and 0 means none.
        /// </summary>
        private int m_connectHandle = 0;
        csJavaAPIImport apiJavaCall = new csJavaAPIImport();
        csCppAPIImport apiCppCall = new csCppAPIImport();

        /// <summary>
        /// Called with the live handle when a check succeeds and with 0 when it fails or the
        /// session closes, so the owner's cached handle follows the state.
        /// </summary>
        private writeHandleDelegate writeHandleDelegate;

        /// <summary>
        /// One record shared by all five handlers; each event changes only its own part plus the
        /// running count.
        /// </summary>
        private csharpStruct_IOServerStatus structIOServerStatus = new csharpStruct_IOServerStatus();

        public ClassAboutIOServerConnect(writeHandleDelegate pdWriteHandle)
        {
            this.writeHandleDelegate = pdWriteHandle;
        }

        /// <summary>
        /// Connect arguments are kept in fields because the worker thread method takes no
        /// parameters.
        /// </summary>
        private string PrimaryConnectServerip = null;
        private string PrimaryConnectClientName = null;
        private string SecondaryConnectServerip = null;
        private string SecondaryConnectClientName = null;
        private int RedunPort = 0;

        /// <summary>
        /// Returns the handle on success, -1 when neither server accepts a TCP connection, and 0
        /// when the API session isn't confirmed in time. SecondaryServerip is probed only in
        /// "host:port" form; otherwise the primary probe alone decides.
        /// </summary>
        public int IOServerConnectEx(string PrimaryServerip, string SecondaryServerip, string ClientName, int Port, callbackIOServerStatusDelegate pdIOServerStatus)
        {
            #region IP isvalidation
            bool bIsConnect1 = false;
            bool bIsConnect2 = false;

            //主站IP有效性验证
            IPAddress Ipaddress = IPAddress.Parse(PrimaryServerip);
            try
            {
                IPEndPoint server = new IPEndPoint(Ipaddress, Port);
                // The probe only learns whether the port answers and carries no API traffic.
                // AddressFamily.InterNetwork means the address must be IPv4.
                using (Socket testConnect = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    testConnect.Connect(server);
                    testConnect.Close();
                    bIsConnect1 = true;
                }
            }
            catch (SocketException)
            {
                bIsConnect1 = false;
            }

            if (SecondaryServerip.Contains(":"))//备站IP有效性验证
            {
                string[] strAddr = SecondaryServerip.Split(':');
                IPAddress hostip2 = IPAddress.Parse(strAddr[0]);
                int port2 = int.Parse(strAddr[1]);
                try
                {
                    IPEndPoint server2 = new IPEndPoint(hostip2, port2);
                    using (Socket testConnect2 = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                    {
                        testConnect2.Connect(server2);
                        testConnect2.Close();
                        bIsConnect2 = true;
                    }
                }
                catch (SocketException)
                {
                    bIsConnect2 = false;
                }
            }

            // Both probes failed, so no API call is made and no field is changed.
            if (bIsConnect1 == false && bIsConnect2 == false)
            {
                return -1;
            }
            #endregion

            int nConnectState = 0;

            // These fields are read by funThreadIOServerConnectEx, so they must be set before that
            // thread starts.
            PrimaryConnectServerip = PrimaryServerip;

            PrimaryConnectClientName = ClientName;

            SecondaryConnectServerip = SecondaryServerip;

            RedunPort = Port;

            // Any earlier session is released first so the new handle replaces it cleanly.
            if (m_connectHandle > 0)
            {
                apiJavaCall.KSIOJavaCSharpServerDisconnect(m_connectHandle);
                m_connectHandle = 0;
            }

            // The API call runs on its own thread so this method can stop waiting. When the wait
            // ends without a confirmed link, the thread is joined and a session it opened late is
            // released, so no handle is left set after 0 is returned.
            Thread IOServerConnectThreadEx = new Thread(funThreadIOServerConnectEx);
            IOServerConnectThreadEx.Start();

            // i rises twice per pass, so there are 8 polls: at most 8 × 400 ms = 3.2 s of waiting.
            // Setting i to 21 ends the loop as soon as the link is confirmed.
            for (int i = 0; i < 16; i++)
            {
                Thread.Sleep(400);
                i++;

                // A handle alone isn't enough; IOServerIsConnect must also report connected and
                // working (0).
                if (m_connectHandle != 0)
                {
                    if (0 == IOServerIsConnect())
                    {
                        i = 21;
                        nConnectState = 1;
                    }
                }
            }

            if (nConnectState == 1)
            {
                // Status callbacks are registered only after the link is confirmed.
                GetIOServerStatusChanged(pdIOServerStatus);

                writeHandleDelegate(m_connectHandle);
                return m_connectHandle;
            }
            else
            {
                IOServerConnectThreadEx.Join();
                if (m_connectHandle > 0)
                {
                    apiJavaCall.KSIOJavaCSharpServerDisconnect(m_connectHandle);
                    m_connectHandle = 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Runs on the worker thread. The API call may block, and its return value becomes the
        /// shared handle that the poll loop watches.
        /// </summary>
        private void funThreadIOServerConnectEx()
        {
            m_connectHandle = apiJavaCall.KSIOJavaCSharpConnectionEx(PrimaryConnectServerip, SecondaryConnectServerip, PrimaryConnectClientName, RedunPort);
        }

        private string connectIp = null;

        private int connnectPort = 0;

        private string connectClientName = null;

        /// <summary>
        /// Single-server form of IOServerConnectEx. Returns -1 if the TCP probe fails, the handle
        /// if the session is confirmed within the same 3.2 s poll, and 0 otherwise.
        /// </summary>
        public int IOServerConnect(string ip, int port, string clientName, callbackIOServerStatusDelegate pdIOServerStatus)
        {
            IPAddress hostip = IPAddress.Parse(ip);
            try
            {
                IPEndPoint server = new IPEndPoint(hostip, port);
                using (Socket testConnect = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    testConnect.Connect(server);
                    testConnect.Close();
                }
            }
            catch (SocketException)
            {
                return -1;
            }

            int nConnectState = 0;

            connectIp = ip;

            connnectPort = port;

            connectClientName = clientName;

            if (m_connectHandle > 0)
            {
                apiJavaCall.KSIOJavaCSharpServerDisconnect(m_connectHandle);
                m_connectHandle = 0;
            }

            Thread IOServerConnectThread = new Thread(funThreadIOServerConnect);
            IOServerConnectThread.Start();

            // Same stepping as in IOServerConnectEx: 8 polls of 400 ms.
            for (int i = 0; i < 16; i++)
            {
                Thread.Sleep(400);
                i++;

                if (m_connectHandle != 0)
                {
                    if (0 == IOServerIsConnect())
                    {
                        i = 21;
                        nConnectState = 1;
                    }
                }
            }

            if (nConnectState == 1)
            {
                GetIOServerStatusChanged(pdIOServerStatus);
                writeHandleDelegate(m_connectHandle);
                return m_connectHandle;
            }
            else
            {
                // Waits for the connect call to finish, so a session opened after polling ended is
                // released rather than left open.
                IOServerConnectThread.Join();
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
            m_connectHandle = apiJavaCall.KSIOJavaCSharpConnection(connectIp, connnectPort, connectClientName);
        }

        //断开连接
        public int IOServerDisconnect()
        {
            // Releases the session whether the link is up, dropped or not working; returns -1 only
            // when no handle is left to release.
            int nRet = -1;
            // A local copy, so the check and the release both use one value even if the field
            // changes meanwhile.
            int connectHandle = m_connectHandle;

            if (connectHandle < 1)
            {
                return -1;
            }

            nRet = IOServerIsConnect();

            // -2 means there is no handle. Any other result (0, -1, -3, -4) still releases the
            // session.
            if (-2 != nRet)
            {
                int nDisRet = apiJavaCall.KSIOJavaCSharpServerDisconnect(connectHandle);
                m_connectHandle = 0;
                // Clears the owner's cached handle so the tag classes stop using the closed
                // session.
                writeHandleDelegate(0);
                return nDisRet;
            }
            else
            {
                return -1;
            }
        }

        //判断是否已经连接上KSIOServer. 
        public int IOServerIsConnect()
        {
            // Returns 0 when the API reports connected (1) and work status 0, and -1 when not
            // connected. It returns -3 when connected with a nonzero work status, -2 with no
            // handle, and -4 if an API call throws. Each outcome except -4 also pushes the handle,
            // or 0, to writeHandleDelegate.
            try
            {
                int connectHandle = m_connectHandle;

                if (connectHandle > 0)
                {
                    if ((1 == apiJavaCall.KSIOJavaCSharpIsConnected(connectHandle)) && (0 == apiJavaCall.KSIOJavaCSharpGetWorkStatus(connectHandle)))
                    {
                        writeHandleDelegate(m_connectHandle);
                        return 0;
                    }

                    writeHandleDelegate(0);

                    // Connection state is queried again, so the split between -1 and -3 uses the
                    // newer answer.
                    if (1 != apiJavaCall.KSIOJavaCSharpIsConnected(connectHandle))
                    {
                        return -1;
                    }

                    return -3;
                }
                else
                {
                    writeHandleDelegate(0);
                    return -2;
                }
            }
            catch
            {
                return -4;
            }
        }

        /// <summary>
        /// Kept in fields so each delegate given to the API stays referenced after registration
        /// returns.
        /// </summary>
        private callbackConnectDelegate pdConn;
        private callbackWorkedDelegate pdWork;
        private callbackRunningDelegate pdRun;
        private callbackOperateDelegate pdOperate;
        private callbackDeviceDelegate pdDevice;

        private callbackIOServerStatusDelegate pdIOServerStatus;

        //设置IOServer的状态的变化的回调
        private int GetIOServerStatusChanged(callbackIOServerStatusDelegate pdStatus)
        {
            int Handle = m_connectHandle;

            // The user callback is stored even with no handle. In that case -1 is returned and
            // nothing is registered with the API.
            pdIOServerStatus = pdStatus;

            if (Handle < 1)
            {
                return -1;
            }

            callbackIOServerStatus(Handle);

            return 0;
        }

        private int callbackIOServerStatus(int handle)
        {
            //注册Connect变化回调函数
            pdConn = new callbackConnectDelegate(pdConnectChanged);
            //注册Worked变化回调函数
            pdWork = new callbackWorkedDelegate(pdWorkedChanged);
            //注册Working变化回调函数
            pdRun = new callbackRunningDelegate(pdRunningChanged);
            //注册Operate变化回调函数
            pdOperate = new callbackOperateDelegate(pdOperateChanged);
            //注册Device变化回调函数
            pdDevice = new callbackDeviceDelegate(pdDeviceChanged);

            // One call registers all five handlers for this handle.
            apiCppCall.KSIOCppCSharpGetIOServerStatusChanged(handle, pdConn, pdWork, pdRun, pdOperate, pdDevice);

            return 0;
        }

        /// <summary>
        /// Every handler follows the same steps: count the event, set its flag to 1, and fill its
        /// fields. It then passes a copy of the record to the user callback and sets the flag back
        /// to 0. So in the copy the user gets, the fired event's flag reads 1.
        /// </summary>
        private int pdConnectChanged(int connectStatus)
        {
            structIOServerStatus.statusChangedCount++;

            structIOServerStatus.stuConnectStatus.connectFlag = 1;
            structIOServerStatus.stuConnectStatus.connectStatus = connectStatus;

            // Without a user callback the event is still counted and stored in the record.
            if (pdIOServerStatus != null)
            {
                pdIOServerStatus(structIOServerStatus);
            }

            structIOServerStatus.stuConnectStatus.connectFlag = 0;
            return 0;
        }

        private int pdWorkedChanged(int nodeType, int workedStatus)
        {
            structIOServerStatus.statusChangedCount++;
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
            structIOServerStatus.statusChangedCount++;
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

        /// <summary>
        /// Exceptions from filling the record or from the user callback are swallowed, so the flag
        /// is still reset and 0 is returned to the API.
        /// </summary>
        private int pdOperateChanged(CppStruct_OperateChange OperateChange)
        {
            try
            {
                structIOServerStatus.statusChangedCount++;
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

        private int pdDeviceChanged(CppStruct_DeviceStatus DeviceStatus)
        {
            try
            {
                structIOServerStatus.statusChangedCount++;
                structIOServerStatus.stuDeviceStatus.DeviceStatusFlag = 1;
                structIOServerStatus.stuDeviceStatus.DeviceID = DeviceStatus.DeviceID;
                structIOServerStatus.stuDeviceStatus.ChannelID = DeviceStatus.ChannelID;
                structIOServerStatus.stuDeviceStatus.DeviceStatus = DeviceStatus.DeviceStatus;


                string strTemp = DeviceStatus.NodeName;
                // "S:C:D" gives IOServerName "S", ChannelName "C" and DeviceName "D". With fewer
                // than three parts the index error is swallowed and the user callback is skipped,
                // though the count and IDs were already updated.
                string[] NodeNameArray = strTemp.Split(':');
                structIOServerStatus.stuDeviceStatus.IOServerName = NodeNameArray[0];
                structIOServerStatus.stuDeviceStatus.ChannelName = NodeNameArray[1];
                structIOServerStatus.stuDeviceStatus.DeviceName = NodeNameArray[2];


                if (pdIOServerStatus != null)
                {
                    pdIOServerStatus(structIOServerStatus);
                }
            }
            catch
            { }

            structIOServerStatus.stuDeviceStatus.DeviceStatusFlag = 0;
            return 0;
        }
    }
}
