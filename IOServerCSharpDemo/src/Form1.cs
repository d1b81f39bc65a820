/*
 * Windows Forms front end that drives one IO server client object (IODevice1) through connecting,
 * tag subscription, asynchronous reads and writes with callbacks, and synchronous reads and
 * writes, each shown on its own panel that fnTabPanelChange moves into panelAllTab. Read results
 * are not written to the grids where they arrive. Subscriptions fill tableTagValue, the async read
 * callback stores an array and raises AsyncReadFlag, and sync reads store an array and raise
 * SyncReadFlag. timerShowRefresh_Tick, every second, copies all three into their grids and lowers
 * the flags. timerStatusRefresh_Tick polls the connection, colours the lamp and reloads
 * tableIdName, the ID-to-name table used for every name column, each time the server is found
 * connected after being disconnected. Four cycle timers repeat a read or a write at a typed
 * interval, each started and stopped by one button and tracked by a 0/1 flag.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace IOServerCSharpDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The status delegate handed to the connect call is kept in a static field, so it stays
        /// referenced after btnConnect_Click returns.
        /// </summary>
        static UserClassLibrary.callbackIOServerStatusDelegate pdStatus;
        /// <summary>
        /// Replaced by the Hashtable that SubscribeTagValuesChange returns through its out
        /// parameter. The display tick reads keys as tag IDs and values as csharpStruct_TagInfo,
        /// and falls back to raw text for any value that is not that type.
        /// </summary>
        Hashtable tableTagValue = new Hashtable();
        /// <summary>
        /// Keys are tag IDs in string form (every lookup uses id.ToString(), e.g. tag 12 is looked
        /// up as "12") and values are tag names. Several handlers reload it from the server before
        /// use.
        /// </summary>
        Hashtable tableIdName = new Hashtable();
        /// <summary>
        /// Holds 0 until a status tick finds the server connected, then 1. Any tick that finds it
        /// disconnected sets it back to 0, so the name table is fetched once per reconnection and
        /// not on every tick.
        /// </summary>
        int connectFlag_GetId = 0;

        /// <summary>
        /// Kept static for the same reason as pdStatus: the registered callbacks must stay
        /// referenced after btnRegisterAsyncReadWrite_Click returns.
        /// </summary>
        static UserClassLibrary.callbackUserWriteDelegate WriteDelegate;
        static UserClassLibrary.callbackUserReadDelegate ReadDelegate;

        /// <summary>
        /// Each cycle flag is 1 while its timer runs and 0 otherwise. The matching button click
        /// reads it to decide between start and stop, and a failing tick resets it to 0 along with
        /// the button text.
        /// </summary>
        int AsyncReadCycleFlag = 0;
        int AsyncWriteCycleFlag = 0;

        /// <summary>
        /// Set by callbackRead and read by timerShowRefresh_Tick only when AsyncReadFlag is 1.
        /// </summary>
        UserClassLibrary.csharpStruct_TagInfo[] asyncReadTagsValueArray;
        int AsyncReadFlag = 0;

        /// <summary>
        /// Filled through the out parameter of SyncReadTags by the manual read button and by the
        /// read cycle tick.
        /// </summary>
        UserClassLibrary.csharpStruct_TagInfo[] syncReadTagsValueArray;
        int SyncReadFlag = 0;//控制表格刷新，防止写入时读到错误值
        /// <summary>
        /// Same start/stop toggles as the async cycle flags, for the two sync cycle timers.
        /// </summary>
        int SyncWriteCycleFlag = 0;
        int SyncReadCycleFlag = 0;


        /// <summary>
        /// The single client object for the whole form. Its members csIOServerConnect,
        /// csPropertyAcquire, csTagsSubscribe, csTagsAsyncReadWrite and csTagsSyncReadWrite serve
        /// every handler in this class.
        /// </summary>
        UserClassLibrary.ClassClientIODevice IODevice1 = new UserClassLibrary.ClassClientIODevice();
        /// <summary>
        /// Used by timerSyncReadCycle_Tick to record the message and stack trace of a failed cycle
        /// read.
        /// </summary>
        UAClientUI_ErrorLog.classLog ADF_LOG = new UAClientUI_ErrorLog.classLog();
        public Form1()
        {
            // The designer places the three content panels small and outside the visible client
            // area, so none shows until a tab button docks one into panelAllTab.
            InitializeComponent();
        }

      
        private void Form1_Load(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// Hides all three panels, then for 1, 2 or 3 shows the subscribe, async or sync panel,
        /// reparents it into panelAllTab and docks it to fill that area. Any other value leaves all
        /// three hidden.
        /// </summary>
        public void fnTabPanelChange(int i)
        {
            panelSubscribe.Visible = false;
            panelAsyncReadWrite.Visible = false;
            panelSyncReadWrite.Visible = false;
            switch (i)
            {
                case 1:
                    panelSubscribe.Visible = true;
                    panelAllTab.Controls.Add(panelSubscribe);
                    panelSubscribe.Dock = DockStyle.Fill;
                    break;
                case 2:
                    panelAsyncReadWrite.Visible = true;
                    panelAllTab.Controls.Add(panelAsyncReadWrite);
                    panelAsyncReadWrite.Dock = DockStyle.Fill;
                    break;
                case 3:
                    panelSyncReadWrite.Visible = true;
                    panelAllTab.Controls.Add(panelSyncReadWrite);
                    panelSyncReadWrite.Dock = DockStyle.Fill;
                    break;
            }
        }
        private void btnChangeToSubscribe_Click(object sender, EventArgs e)
        {
            fnTabPanelChange(1);
        }

        private void btnChangeToAsyncReadWrite_Click(object sender, EventArgs e)
        {
            fnTabPanelChange(2);
        }

        private void btnChangeToSyncReadWrite_Click(object sender, EventArgs e)
        {
            fnTabPanelChange(3);
        }
      
        /// <summary>
        /// The port box is parsed with Convert.ToInt32, and the fixed client name "CSharpDemo" is
        /// sent with the connection. The lamp reflects the result only at the next status tick, up
        /// to 3.5 seconds later.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            string strIOServerIP = textBoxIp.Text;
            int iPort = Convert.ToInt32(textBoxPort.Text);
            string strClientAppName = "CSharpDemo";

            // Assigned before either connect call so both receive the same stored delegate.
            pdStatus = triggerConnectChanged;

            // With redundancy ticked, the second address comes from TestboxRudunIP, which
            // checkBoxRedun_CheckedChanged makes visible. The Ex call also takes its arguments in
            // a different order from the plain call.
            if (checkBoxRedun.Checked)
            {
                IODevice1.csIOServerConnect.IOServerConnectEx(strIOServerIP, TestboxRudunIP.Text, strClientAppName, iPort, pdStatus);
            }
            else
            {
                IODevice1.csIOServerConnect.IOServerConnect(strIOServerIP, iPort, strClientAppName, pdStatus);
            }

        }

        
        private void btnDisconnect_Click(object sender, EventArgs e)
            {
            // The lamp turns black and connectFlag_GetId drops to 0 at the next status tick that
            // sees the connection gone.
            IODevice1.csIOServerConnect.IOServerDisconnect();
        }

        private void btnIdNameConvert_Click(object sender, EventArgs e)
        {

            // The table is fetched fresh on each click, so the conversion reflects the server's
            // current tags.
            tableIdName = IODevice1.csPropertyAcquire.GetAllTagsIdNameToTable();
            int tagId = 0;
            String tagName="";
            try
            {

                // When neither radio button is checked, the else branch runs and the text is
                // treated as a name.
                if(radioBtnIdConvert.Checked)
                {
                    // Example: input " 12 " trims to 12 and is looked up under key "12". A
                    // non-number throws FormatException, and an unknown ID gives null, whose
                    // ToString throws. Both end in the catch and its message.
                    tagId = Convert.ToInt32 (textBoxIdNameConvert.Text.Trim());
                    tagName = tableIdName[tagId.ToString()].ToString();
                    textBoxIdNameConvertResult.Text = tagName;
                }
                else
                    {
                    // The name is compared exactly, without trimming, against every value. When
                    // several IDs share the name, the last one enumerated wins, and with no match
                    // the result box keeps its previous text.
                    tagName = textBoxIdNameConvert.Text.ToString ();
                     foreach (DictionaryEntry d in tableIdName)
                    {
                        if (d.Value.ToString ()==tagName)
                        {
                            textBoxIdNameConvertResult.Text = d.Key.ToString();
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("格式错误");
            }

        }

        private void checkBoxRedun_CheckedChanged(object sender, EventArgs e)
        {
            // Ticked, the label changes to prompt for the redundant address and its box appears;
            // unticked, both are reverted.
            if (checkBoxRedun.Checked)
            {
                checkBoxRedun.Text = "RedunIP:";
                TestboxRudunIP.Visible = true;
            }
            else
            {
                checkBoxRedun.Text = "冗余";
                TestboxRudunIP.Visible = false;
            }
        }
        /// <summary>
        /// Status callback registered by btnConnect_Click. Each of the five flag fields that reads
        /// 1 is set to 0 on the received stuIOServerStatus; nothing else on the form is updated
        /// here.
        /// </summary>
        private void triggerConnectChanged(UserClassLibrary.csharpStruct_IOServerStatus stuIOServerStatus)
        {

            if (stuIOServerStatus.stuConnectStatus.connectFlag == 1)
            {
                stuIOServerStatus.stuConnectStatus.connectFlag = 0;

            }

            if (stuIOServerStatus.stuWorkedStatus.workFlag == 1)
            {
                stuIOServerStatus.stuWorkedStatus.workFlag = 0;

            }

            if (stuIOServerStatus.stuRunningStatus.runningFlag == 1)
            {
                stuIOServerStatus.stuRunningStatus.runningFlag = 0;

            }

            if (stuIOServerStatus.stuOperateChange.CollectElementFlag == 1)
            {
                stuIOServerStatus.stuOperateChange.CollectElementFlag = 0;

            }

            if (stuIOServerStatus.stuDeviceStatus.DeviceStatusFlag == 1)
            {
                stuIOServerStatus.stuDeviceStatus.DeviceStatusFlag = 0;

            }
        }

        /// <summary>
        /// Browses collected tags, devices, channels and projects, using empty filter strings where
        /// a filter is taken, then resolves three fixed tag names to access IDs. The results stay
        /// in the local variables and are not shown.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            UserClassLibrary.csharpStruct_TagPropertyArray tagPropertyArray = new UserClassLibrary.csharpStruct_TagPropertyArray();
            string regexp = "";
            IODevice1.csPropertyAcquire.BrowseCollectTags(out tagPropertyArray, regexp);


            UserClassLibrary.csharpStruct_DevicePropertyArray csharpdevicePropertyArray = new UserClassLibrary.csharpStruct_DevicePropertyArray();
            string regexp1 = "";
            IODevice1.csPropertyAcquire.BrowserDevices(out csharpdevicePropertyArray, regexp1);

            UserClassLibrary.csharpStruct_ChannelPropertyArray ChannelPropertyArray = new UserClassLibrary.csharpStruct_ChannelPropertyArray();
            IODevice1.csPropertyAcquire.BrowserChannels(out ChannelPropertyArray);


            UserClassLibrary.csharpStruct_IOServerPropertyArray ProjectsPropertyArray = new UserClassLibrary.csharpStruct_IOServerPropertyArray();
            IODevice1.csPropertyAcquire.BrowserProjects(out ProjectsPropertyArray);



            String[] tagsName = { "Tag10", "Tag100000", "Tag101"};
            int[] tagsID = null;
            IODevice1.csPropertyAcquire.GetTagAccessIDsByNames(tagsName, out tagsID);
        }


       public int zhanzhi (UserClassLibrary.csharpStruct_TagInfo[] csharpTagValueArray){




            return 0;

        }
        #region 读写变量
        /// <summary>
        /// Subscribes every tag the server lists. The name table is reloaded first because its keys
        /// are the IDs to subscribe, so each key must parse as an int.
        /// </summary>
        private void btnSubscribeAllTags_Click(object sender, EventArgs e)
        {
            tableIdName = IODevice1.csPropertyAcquire.GetAllTagsIdNameToTable();
            // Clearing the grid lets the next display tick rebuild exactly one row per entry of
            // the new tableTagValue.
            TagGridView.Rows.Clear();

            int[] tagsID = new int [tableIdName.Count];
            int i = 0;
            foreach (DictionaryEntry d in tableIdName)
            {
                tagsID[i] = Convert.ToInt32(d.Key);
                i++;
            }
            // tableTagValue is replaced by the returned table, which the display tick picks up
            // within a second.
            IODevice1.csTagsSubscribe.SubscribeTagValuesChange(tagsID, out tableTagValue);
            
           

        }

        /// <summary>
        /// Adds the comma-separated IDs in the text box to the subscription. Any parse or call
        /// failure shows one message and leaves tableTagValue as it was.
        /// </summary>
        private void btnAddSubscribeTag_Click(object sender, EventArgs e)
        {
            try
            {
                string[] stringTagNameArray;
                int[] AddtagsID;



                string temp = textBoxTagsArray_Subscribe.Text.Trim();
                // Example: "3, 5,8" splits into "3", " 5" and "8". Convert.ToInt32 accepts the
                // surrounding spaces, giving [3, 5, 8]. Empty text splits into one empty string,
                // which fails to parse and reaches the catch.
                stringTagNameArray = temp.Split(',');
                AddtagsID = new int[stringTagNameArray.Length];

                for (int i = 0; i < stringTagNameArray.Length; i++)
                {
                    AddtagsID[i] = Convert.ToInt32(stringTagNameArray[i]);
                }

                IODevice1.csTagsSubscribe.SubscribeTagValuesChange(AddtagsID, out tableTagValue);
                // Cleared after the call so the grid is rebuilt from the returned table and not
                // from rows of the earlier one.
                TagGridView.Rows.Clear();
            }
            catch
            {
                MessageBox.Show("变量格式错误/未连接");
            }

        }
        #endregion
        /// <summary>
        /// Parses the same comma-separated ID list as btnAddSubscribeTag_Click and unsubscribes
        /// those IDs. The grid is cleared so the next display tick redraws it from tableTagValue.
        /// </summary>
        private void removeSubscribeTag_Click(object sender, EventArgs e)
        {

            try
            {
                tableIdName = IODevice1.csPropertyAcquire.GetAllTagsIdNameToTable();
                String[] stringTagNameArray;
                int[] removetagsID;
                string temp = textBoxTagsArray_Subscribe.Text.Trim();
                stringTagNameArray = temp.Split(',');
                removetagsID = new int[stringTagNameArray.Length];

                for (int i = 0; i < stringTagNameArray.Length; i++)
                {
                    removetagsID[i] = Convert.ToInt32(stringTagNameArray[i]);
                }

                IODevice1.csTagsSubscribe.UnsubscribeTagValuesChange(removetagsID);
                TagGridView.Rows.Clear();


            }
            catch
            {
                MessageBox.Show("变量格式错误/未连接");

            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void radioBtnIdConvert_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void radioBtnNameConvert_CheckedChanged(object sender, EventArgs e)
        {

        }




        /// <summary>
        /// Sends one async read for the parsed IDs. Values come back through callbackRead, and only
        /// after btnRegisterAsyncReadWrite_Click has registered it.
        /// </summary>
        private void btnAsyncRead_Click(object sender, EventArgs e)
        {

            try
            {


                string[] stringTagNameArray;
                int[] tagsID;
                string temp = textBoxTagsArray_AsyncRead.Text.Trim();
                stringTagNameArray = temp.Split(',');
                tagsID = new int[stringTagNameArray.Length];

                for (int i = 0; i < stringTagNameArray.Length; i++)
                {
                    tagsID[i] = Convert.ToInt32(stringTagNameArray[i]);
                }
                IODevice1.csTagsAsyncReadWrite.AsyncReadTags(tagsID);
            }
            catch
            {
                MessageBox.Show("数据格式不正确");
            }


        }

        /// <summary>
        /// The delegates are stored in the static fields before registration, so the objects the
        /// library calls back into stay referenced.
        /// </summary>
        private void btnRegisterAsyncReadWrite_Click(object sender, EventArgs e)
        {
            WriteDelegate = callbackWrite;
            ReadDelegate = callbackRead;
            IODevice1.csTagsAsyncReadWrite.RegisterReadWriteCallback(WriteDelegate, ReadDelegate);
        }

        /// <summary>
        /// Fills the async read box with every known ID joined by commas, e.g. keys 1, 2 and 7 give
        /// "1,2,7". Hashtable enumeration order is unspecified, so the order can differ from ID
        /// order. It also clears the subscription grid, which the next display tick refills from
        /// tableTagValue.
        /// </summary>
        private void btnAsyncAddAllTags_Click(object sender, EventArgs e)
        {
            tableIdName = IODevice1.csPropertyAcquire.GetAllTagsIdNameToTable();
            TagGridView.Rows.Clear();

            int i = 0;
            string tagIdList = "";
            foreach (DictionaryEntry d in tableIdName)
            {
                if (i == 0)
                {
                    tagIdList = d.Key.ToString();
                }
                else
                {
                    tagIdList = tagIdList + "," + d.Key.ToString();
                }
                i++;
            }
            textBoxTagsArray_AsyncRead.Text = tagIdList;
        }

        private void btnAsyncReadCycle_Click(object sender, EventArgs e)
        {
            // The interval is read only when the cycle starts, so a changed value needs a stop and
            // restart. The text must parse to a positive number of milliseconds, since
            // Timer.Interval rejects zero or less; other text shows a message and the cycle stays
            // off.
            if (AsyncReadCycleFlag == 0)
            {
                try
                {
                    timerAsyncReadCycle.Interval = Convert.ToInt32(textBoxAsyncReadInterval.Text);
                }
                catch
                {
                    MessageBox.Show("数据格式不正确");
                    return;
                }
                btnAsyncReadCycle.Text = "循环读取中......";
                timerAsyncReadCycle.Enabled = true;
                AsyncReadCycleFlag = 1;
            }
            else
            {
                timerAsyncReadCycle.Enabled = false;
                btnAsyncReadCycle.Text = "循环异步读测试";
                AsyncReadCycleFlag = 0;
            }
        }

        /// <summary>
        /// Same start/stop toggle as btnAsyncReadCycle_Click, applied to the write timer. The
        /// interval is read only at start and must be a positive number of milliseconds.
        /// </summary>
        private void btnAsyncWriteCycle_Click(object sender, EventArgs e)
        {
            if (AsyncWriteCycleFlag == 0)
            {
                try
                {
                    timerAsyncWriteCycle.Interval = Convert.ToInt32(textBoxAsyncWriteInterval.Text);
                }
                catch
                {
                    MessageBox.Show("数据格式不正确");
                    return;
                }
                btnAsyncWriteCycle.Text = "循环写入中......";
                timerAsyncWriteCycle.Enabled = true;
                AsyncWriteCycleFlag = 1;
            }
            else
            {
                timerAsyncWriteCycle.Enabled = false;
                btnAsyncWriteCycle.Text = "循环异步写测试";
                AsyncWriteCycleFlag = 0;
            }

        }

        /// <summary>
        /// The ID box is parsed again on every tick, so edits take effect on the next cycle without
        /// a restart. Text that does not parse ends the cycle.
        /// </summary>
        private void timerAsyncReadCycle_Tick(object sender, EventArgs e)
        {
            try
            {
                string[] stringTagNameArray;
                int[] tagsID;
                string temp = textBoxTagsArray_AsyncRead.Text.Trim();
                stringTagNameArray = temp.Split(',');
                tagsID = new int[stringTagNameArray.Length];

                for (int i = 0; i < stringTagNameArray.Length; i++)
                {
                    tagsID[i] = Convert.ToInt32(stringTagNameArray[i]);
                }

                // A successful tick only issues the request; the values reach the grid through
                // callbackRead and the next display tick.
                IODevice1.csTagsAsyncReadWrite.AsyncReadTags(tagsID);
            }
            catch
            {
                // The cycle stops before the message box, so ticks do not stack more boxes.
                timerAsyncReadCycle.Enabled = false;
                btnAsyncReadCycle.Text = "循环异步读测试";
                AsyncReadCycleFlag = 0;
                MessageBox.Show("数据格式不正确");
            }
        }


        #region 异步读写
      
        /// <summary>
        /// Registered as the write-completion callback. It ignores the handle and tag IDs it
        /// receives, so write results are not shown.
        /// </summary>
        private void callbackWrite(int handle, string[] TagId)
        {
        }

        //回调函数中将读取的变量存到全局变量，在timer刷新中赋值到界面
        private void callbackRead(int handle, int number, UserClassLibrary.csharpStruct_TagInfo[] csharpTagsValueArray)
        {
            // The array is stored before the flag is raised, so a display tick that sees the flag
            // finds the array in place. A second callback arriving before that tick replaces the
            // first result, and only the latest one is shown.
            asyncReadTagsValueArray = csharpTagsValueArray;
            AsyncReadFlag = 1;

        }
        /// <summary>
        /// The write is sent only when AsyncWriteTag returns true. Failures have already shown
        /// their message there.
        /// </summary>
        private void btnAsyncWrite_Click(object sender, EventArgs e)
        {
            UserClassLibrary.csharpStruct_AsyncWriteTagsArray AsyncWriteTagsArray = new UserClassLibrary.csharpStruct_AsyncWriteTagsArray();
            if (AsyncWriteTag(out AsyncWriteTagsArray))
            {
                IODevice1.csTagsAsyncReadWrite.AsyncWriteTags(AsyncWriteTagsArray);
            }

        }

        private void timerAsyncWriteCycle_Tick(object sender, EventArgs e)
        {
            UserClassLibrary.csharpStruct_AsyncWriteTagsArray AsyncWriteTagsArray = new UserClassLibrary.csharpStruct_AsyncWriteTagsArray();
            // The timer waits while the array is built, so the builder's message box is not shown
            // again on every tick; a failed build ends the cycle.
            timerAsyncWriteCycle.Enabled = false;
            if (!AsyncWriteTag(out AsyncWriteTagsArray))
            {
                btnAsyncWriteCycle.Text = "循环异步写测试";
                AsyncWriteCycleFlag = 0;
                return;
            }
            timerAsyncWriteCycle.Enabled = true;
            IODevice1.csTagsAsyncReadWrite.AsyncWriteTags(AsyncWriteTagsArray);
        }

        /// <summary>
        /// Always builds a one-element array. The type radio buttons start unchecked, so a type
        /// must be picked before the first write. Returns false, after a message, when no type is
        /// picked or the ID or value does not parse; nothing is then to be written.
        /// </summary>
        private bool AsyncWriteTag(out UserClassLibrary.csharpStruct_AsyncWriteTagsArray AsyncWriteTagsArray)
        {
            AsyncWriteTagsArray.number = 1;
            AsyncWriteTagsArray.TagsArray = new UserClassLibrary.csharpStruct_AsyncWriteTag[AsyncWriteTagsArray.number];


            // The buttons are checked in order and a later match overrides an earlier one. Since
            // the radio buttons share one panel, at most one is checked at a time.
            int TypeFlag = 0;
            if (radioBtnInt_AsyncWrite.Checked)
            {
                TypeFlag = 1;
            }
            if (radioBtnFloat_AsyncWrit.Checked)
            {
                TypeFlag = 2;
            }
            if (radioBtnString_AsyncWrite.Checked)
            {
                TypeFlag = 3;
            }
            // All three buttons start unchecked, so this is the case the first click hits until a
            // type is chosen.
            if (TypeFlag == 0)
            {
                MessageBox.Show("请选择类型");
                return false;

            }
            if (TypeFlag == 1)
            {
                try
                {
                    AsyncWriteTagsArray.TagsArray[0].TagValue.DataType = 0;//Int32
                    AsyncWriteTagsArray.TagsArray[0].TagId = Convert.ToInt32(textBoxTagID_AsyncWrite.Text.Trim());
                    // Example: ID "7" with value "42" gives TagId 7 and iTagValue 42. A value like
                    // "4.2" fails Convert.ToInt32 and returns false.
                    AsyncWriteTagsArray.TagsArray[0].TagValue.iTagValue = Convert.ToInt32(textBoxTagValue_AsyncWrite.Text.Trim());
                }
                catch
                {
                    MessageBox.Show("格式错误");
                    return false;
                }
            }

            if (TypeFlag == 2)
            {
                try
                {
                    AsyncWriteTagsArray.TagsArray[0].TagValue.DataType = 1;//Double
                    AsyncWriteTagsArray.TagsArray[0].TagId = Convert.ToInt32(textBoxTagID_AsyncWrite.Text.Trim());
                    AsyncWriteTagsArray.TagsArray[0].TagValue.dTagValue = Convert.ToDouble(textBoxTagValue_AsyncWrite.Text.Trim());
                }
                catch
                {
                    MessageBox.Show("格式错误");
                    return false;
                }
            }

            if (TypeFlag == 3)
            {
                try
                {
                    AsyncWriteTagsArray.TagsArray[0].TagValue.DataType = 2;//String
                    // Only the ID is parsed in the string case. The value text is sent untrimmed,
                    // so an empty value is accepted.
                    AsyncWriteTagsArray.TagsArray[0].TagId = Convert.ToInt32(textBoxTagID_AsyncWrite.Text.Trim());
                    AsyncWriteTagsArray.TagsArray[0].TagValue.strTagValue = textBoxTagValue_AsyncWrite.Text;
                }
                catch
                {
                    MessageBox.Show("格式错误");
                    return false;
                }
            }
            return true;
        }


        #endregion

        #region 同步读写
        /// <summary>
        /// Reads the parsed IDs synchronously, so the values are already in syncReadTagsValueArray
        /// when the call returns.
        /// </summary>
        private void btnSyncRead_Click(object sender, EventArgs e)
        {
            try
            {

                string[] stringTagNameArray;
                int[] tagsID;
                string temp = textBoxTagsArray_SyncRead.Text.Trim();
                stringTagNameArray = temp.Split(',');
                tagsID = new int[stringTagNameArray.Length];

                for (int i = 0; i < stringTagNameArray.Length; i++)
                {
                    tagsID[i] = Convert.ToInt32(stringTagNameArray[i]);
                }
                IODevice1.csTagsSyncReadWrite.SyncReadTags(tagsID, out syncReadTagsValueArray);
                // Raised only after a successful read, so a parse or read failure does not redraw
                // the grid. The display tick shows the values within a second.
                SyncReadFlag = 1;
            }
            catch
            {
                MessageBox.Show("数据格式不正确");
            }

        }

        /// <summary>
        /// Sync writes use the same array type as async writes, built by SyncWriteTag from the sync
        /// panel's controls.
        /// </summary>
        private void btnSyncWrite_Click(object sender, EventArgs e)
        {
            UserClassLibrary.csharpStruct_AsyncWriteTagsArray AsyncWriteTagsArray = new UserClassLibrary.csharpStruct_AsyncWriteTagsArray();
            if (SyncWriteTag(out AsyncWriteTagsArray))
            {
                IODevice1.csTagsSyncReadWrite.SyncWriteTags(AsyncWriteTagsArray);
            }

        }

        /// <summary>
        /// Same start/stop toggle as the other cycle buttons, for the sync write timer.
        /// </summary>
        private void btnSyncWriteCycle_Click(object sender, EventArgs e)
        {
            if (SyncWriteCycleFlag == 0)
            {
                try
                {
                    timerSyncWriteCycle.Interval = Convert.ToInt32(textBoxSyncWriteInterval.Text);
                }
                catch
                {
                    MessageBox.Show("数据格式不正确");
                    return;
                }
                btnSyncWriteCycle.Text = "循环写入中......";
                timerSyncWriteCycle.Enabled = true;
                SyncWriteCycleFlag = 1;
            }
            else
            {
                timerSyncWriteCycle.Enabled = false;
                btnSyncWriteCycle.Text = "循环同步写测试";
                SyncWriteCycleFlag = 0;
            }
        }

        private void timerSyncWriteCycle_Tick(object sender, EventArgs e)
        {
            UserClassLibrary.csharpStruct_AsyncWriteTagsArray AsyncWriteTagsArray = new UserClassLibrary.csharpStruct_AsyncWriteTagsArray();
            // Same rule as timerAsyncWriteCycle_Tick.
            timerSyncWriteCycle.Enabled = false;
            if (!SyncWriteTag(out AsyncWriteTagsArray))
            {
                btnSyncWriteCycle.Text = "循环同步写测试";
                SyncWriteCycleFlag = 0;
                return;
            }
            timerSyncWriteCycle.Enabled = true;
            IODevice1.csTagsSyncReadWrite.SyncWriteTags(AsyncWriteTagsArray);
        }
        /// <summary>
        /// Same layout and result as AsyncWriteTag, with Int64 added as data type 3.
        /// </summary>
        private bool SyncWriteTag(out UserClassLibrary.csharpStruct_AsyncWriteTagsArray SyncWriteTagsArray)
        {
            SyncWriteTagsArray.number = 1;
            SyncWriteTagsArray.TagsArray = new UserClassLibrary.csharpStruct_AsyncWriteTag[SyncWriteTagsArray.number];


            int TypeFlag = 0;
            if (radioBtnInt_SyncWrite.Checked)
            {
                TypeFlag = 1;
            }
            if (radioBtnFloat_SyncWrite.Checked)
            {
                TypeFlag = 2;
            }
            if (radioBtnString_SyncWrite.Checked)
            {
                TypeFlag = 3;
            }
            if (radioBtnINT64_SyncWrite.Checked)
            {
                TypeFlag = 4;
            }
            if (TypeFlag == 0)
            {
                MessageBox.Show("请选择类型");
                return false;

            }
            // Type codes match AsyncWriteTag: 0 Int32, 1 Double, 2 String. Code 3 is used only by
            // this sync path.
            if (TypeFlag == 1)
            {
                try
                {
                    SyncWriteTagsArray.TagsArray[0].TagValue.DataType = 0;//Int32
                    SyncWriteTagsArray.TagsArray[0].TagId = Convert.ToInt32(textBoxTagId_SyncWrite.Text.Trim());
                    SyncWriteTagsArray.TagsArray[0].TagValue.iTagValue = Convert.ToInt32(textBoxTagValue_SyncWrite.Text.Trim());
                }
                catch
                {
                    MessageBox.Show("格式错误");
                    return false;
                }
            }

            if (TypeFlag == 2)
            {
                try
                {
                    SyncWriteTagsArray.TagsArray[0].TagValue.DataType = 1;//Double
                    SyncWriteTagsArray.TagsArray[0].TagId = Convert.ToInt32(textBoxTagId_SyncWrite.Text.Trim());
                    SyncWriteTagsArray.TagsArray[0].TagValue.dTagValue = Convert.ToDouble(textBoxTagValue_SyncWrite.Text.Trim());
                }
                catch
                {
                    MessageBox.Show("格式错误");
                    return false;
                }
            }

            if (TypeFlag == 3)
            {
                try
                {
                    SyncWriteTagsArray.TagsArray[0].TagValue.DataType = 2;//String
                    SyncWriteTagsArray.TagsArray[0].TagId = Convert.ToInt32(textBoxTagId_SyncWrite.Text.Trim());
                    SyncWriteTagsArray.TagsArray[0].TagValue.strTagValue = textBoxTagValue_SyncWrite.Text;
                }
                catch
                {
                    MessageBox.Show("格式错误");
                    return false;
                }
            }

            if (TypeFlag == 4)
            {
                try
                {
                    SyncWriteTagsArray.TagsArray[0].TagValue.DataType = 3;//Int64
                    SyncWriteTagsArray.TagsArray[0].TagId = Convert.ToInt32(textBoxTagId_SyncWrite.Text.Trim());
                    // The Int64 value is not parsed here. Its text goes in strTagValue under
                    // DataType 3, so any text passes this check, and the grids show such values
                    // through their default string branch.
                    SyncWriteTagsArray.TagsArray[0].TagValue.strTagValue = textBoxTagValue_SyncWrite.Text;
                }
                catch
                {
                    MessageBox.Show("格式错误");
                    return false;
                }
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Same list building as btnAsyncAddAllTags_Click, written into the sync read box instead.
        /// </summary>
        private void btnSyncAddAllTags_Click(object sender, EventArgs e)
        {
            tableIdName = IODevice1.csPropertyAcquire.GetAllTagsIdNameToTable();
            TagGridView.Rows.Clear();

            int i = 0;
            string tagIdList = "";
            foreach (DictionaryEntry d in tableIdName)
            {
                if (i == 0)
                {
                    tagIdList = d.Key.ToString();
                }
                else
                {
                    tagIdList = tagIdList + "," + d.Key.ToString();
                }
                i++;
            }
            textBoxTagsArray_SyncRead.Text = tagIdList;
        }

        /// <summary>
        /// Same start/stop toggle for the sync read timer, with the interval read only at start.
        /// </summary>
        private void btnSyncReadCycle_Click(object sender, EventArgs e)
        {
            if (SyncReadCycleFlag == 0)
            {
                try
                {
                    timerSyncReadCycle.Interval = Convert.ToInt32(textBoxSyncReadInterval.Text);
                }
                catch
                {
                    MessageBox.Show("数据格式不正确");
                    return;
                }
                btnSyncReadCycle.Text = "循环读取中......";
                timerSyncReadCycle.Enabled = true;
                SyncReadCycleFlag = 1;
            }
            else
            {
                timerSyncReadCycle.Enabled = false;
                btnSyncReadCycle.Text = "循环同步读测试";
                SyncReadCycleFlag = 0;
            }

        }

        /// <summary>
        /// Re-parses the ID box on each tick, so edits apply on the next cycle without a restart.
        /// </summary>
        private void timerSyncReadCycle_Tick(object sender, EventArgs e)
        {
            try
            {
                string[] stringTagNameArray;
                int[] tagsID;
                string temp = textBoxTagsArray_SyncRead.Text.Trim();
                stringTagNameArray = temp.Split(',');
                tagsID = new int[stringTagNameArray.Length];

                for (int i = 0; i < stringTagNameArray.Length; i++)
                {
                    tagsID[i] = Convert.ToInt32(stringTagNameArray[i]);
                }
                IODevice1.csTagsSyncReadWrite.SyncReadTags(tagsID, out syncReadTagsValueArray);
                SyncReadFlag = 1;
            }
            catch (Exception E)
            {
                 // Any exception, whether from parsing or from SyncReadTags itself, lowers the
                 // flag so a failed tick does not redraw the grid. The cycle is stopped before the
                 // message box appears, and the exception is then logged through ADF_LOG.
                 SyncReadFlag = 0;
                 timerSyncReadCycle.Enabled = false;
                 btnSyncReadCycle.Text = "循环同步读测试";
                 SyncReadCycleFlag = 0;
                 MessageBox.Show("数据格式不正确");
                 ADF_LOG.PRINT(true, E.Message + "\n" + E.StackTrace);
                
            }

        }


        /// <summary>
        /// Appends one line to Log\UA_DEVELOP_LOG.log under the application's base directory. With
        /// flag true the line is prefixed by the current time and three spaces. Any failure is
        /// swallowed, including a missing Log folder, which StreamWriter does not create.
        /// </summary>
        public void PRINT(bool flag, string strLog)
        {

            try
            {
                System.IO.StreamWriter writer = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "Log\\UA_DEVELOP_LOG.log", true);
                if (flag == false)
                {
                    writer.WriteLine(strLog);
                }
                else
                {
                    writer.WriteLine(DateTime.Now.ToString() + "   " + strLog);
                }
                writer.Close();

            }
            catch
            {

            }
        }

       

        private void timerStatusRefresh_Tick(object sender, EventArgs e)
        {
            // A negative return from IOServerIsConnect counts as disconnected; zero or more counts
            // as connected.
            if (IODevice1.csIOServerConnect.IOServerIsConnect() < 0)
            {
                lampConnect.BackColor = System.Drawing.Color.Black;
                connectFlag_GetId = 0;

            }
            else
            {
                lampConnect.BackColor = System.Drawing.Color.LawnGreen;
                // Fetches the name table only on the first connected tick after a disconnect, so
                // names are ready for the grids without a request every 3.5 seconds.
                if (connectFlag_GetId == 0)
                {
                    connectFlag_GetId = 1;
                    tableIdName = IODevice1.csPropertyAcquire.GetAllTagsIdNameToTable();
                }
            }
        }

        private void timerShowRefresh_Tick(object sender, EventArgs e)
        {

            // Iterating a shallow copy keeps the loop valid even if a handler replaces or changes
            // tableTagValue while rows are being filled.
            Hashtable tableTagValueTemp = (Hashtable)tableTagValue.Clone();

            // Rows are only added here, never removed. Example: 3 entries and 1 existing row add 2
            // rows. When the set shrinks, the subscribe handlers clear the grid so surplus rows
            // disappear.
            while (TagGridView.Rows.Count < tableTagValueTemp.Count)
            {
                TagGridView.Rows.Add();
            }


            int i = 0;
            UserClassLibrary.csharpStruct_TagInfo csharpTagValue;
            foreach (DictionaryEntry d in tableTagValueTemp)
            {
                // Looked up by ID string in tableIdName. An ID the table does not hold leaves the
                // name cell empty.
                TagGridView.Rows[i].Cells[0].Value = tableIdName[d.Key.ToString()];
                try
                {
                    csharpTagValue = (UserClassLibrary.csharpStruct_TagInfo)d.Value;
                    // DataType 0 shows the integer value. Every other type shows strTagValue,
                    // including doubles, unlike the read grids, which format type 1 separately.
                    if (csharpTagValue.TagValue.DataType == 0)
                    {
                        TagGridView.Rows[i].Cells[1].Value = csharpTagValue.TagValue.iTagValue;
                    }
                    else
                    {
                        TagGridView.Rows[i].Cells[1].Value = csharpTagValue.TagValue.strTagValue;
                    }
                    TagGridView.Rows[i].Cells[2].Value = csharpTagValue.TimeStamp.dateTime;
                    TagGridView.Rows[i].Cells[3].Value = csharpTagValue.QualityStamp.ToString();
                    TagGridView.Rows[i].Cells[4].Value = csharpTagValue.TagID.ToString();

                    i++;
                }
                catch
                {
                    // Reached when the value is not a csharpStruct_TagInfo. The key goes in the
                    // name column, the value's text goes in the Id column, and i still advances so
                    // rows stay aligned.
                    TagGridView.Rows[i].Cells[0].Value = d.Key.ToString();
                    TagGridView.Rows[i].Cells[1].Value = "";
                    TagGridView.Rows[i].Cells[2].Value = "";
                    TagGridView.Rows[i].Cells[3].Value = "";
                    TagGridView.Rows[i].Cells[4].Value = d.Value.ToString();

                    i++;

                }


            }



            #region 异步读写

            // I.界面刷新
            // 刷新asyncread界面
            if (AsyncReadFlag == 1)
            {
                // The flag is lowered first and the grid is rebuilt from scratch, so each result
                // is drawn once and rows from a longer earlier result do not remain.
                AsyncReadFlag = 0;
                tagGridView_AsyncRead.Rows.Clear();
                while (tagGridView_AsyncRead.Rows.Count < asyncReadTagsValueArray.Length)
                {
                    tagGridView_AsyncRead.Rows.Add();
                }
                for (i = 0; i < asyncReadTagsValueArray.Length; i++)
                {
                    tagGridView_AsyncRead.Rows[i].Cells[0].Value = tableIdName[asyncReadTagsValueArray[i].TagID.ToString()];
                    tagGridView_AsyncRead.Rows[i].Cells[2].Value = asyncReadTagsValueArray[i].TimeStamp.dateTime;
                    tagGridView_AsyncRead.Rows[i].Cells[3].Value = asyncReadTagsValueArray[i].QualityStamp.ToString();
                    tagGridView_AsyncRead.Rows[i].Cells[4].Value = asyncReadTagsValueArray[i].TagID.ToString();
                    switch (asyncReadTagsValueArray[i].TagValue.DataType)
                    {
                        case 0:
                            tagGridView_AsyncRead.Rows[i].Cells[1].Value = asyncReadTagsValueArray[i].TagValue.iTagValue.ToString();
                            break;
                        case 1:
                            // "G17" prints enough digits to round-trip a double, e.g. 0.1 shows as
                            // 0.10000000000000001.
                            tagGridView_AsyncRead.Rows[i].Cells[1].Value = asyncReadTagsValueArray[i].TagValue.dTagValue.ToString("G17");
                            break;
                        default:
                            // any string res
                            tagGridView_AsyncRead.Rows[i].Cells[1].Value = asyncReadTagsValueArray[i].TagValue.strTagValue;
                            break;
                    }
                }
            }

            //sync read:
            if (SyncReadFlag == 1)
            {
                // Same rebuild as the async grid, driven by the array the last successful sync
                // read stored.
                SyncReadFlag = 0;
                tagGridView_SyncRead.Rows.Clear();
                while (tagGridView_SyncRead.Rows.Count < syncReadTagsValueArray.Length)
                {
                    tagGridView_SyncRead.Rows.Add();
                }
                for (i = 0; i < syncReadTagsValueArray.Length; i++)
                {
                    tagGridView_SyncRead.Rows[i].Cells[0].Value = tableIdName[syncReadTagsValueArray[i].TagID.ToString()];
                    tagGridView_SyncRead.Rows[i].Cells[2].Value = syncReadTagsValueArray[i].TimeStamp.dateTime;
                    tagGridView_SyncRead.Rows[i].Cells[3].Value = syncReadTagsValueArray[i].QualityStamp.ToString();
                    tagGridView_SyncRead.Rows[i].Cells[4].Value = syncReadTagsValueArray[i].TagID.ToString();
                    switch (syncReadTagsValueArray[i].TagValue.DataType)
                    {
                        case 0:
                            tagGridView_SyncRead.Rows[i].Cells[1].Value = syncReadTagsValueArray[i].TagValue.iTagValue.ToString();
                            break;
                        case 1:
                            tagGridView_SyncRead.Rows[i].Cells[1].Value = syncReadTagsValueArray[i].TagValue.dTagValue.ToString("G17");
                            break;
                        default:
                            // any string res
                            tagGridView_SyncRead.Rows[i].Cells[1].Value = syncReadTagsValueArray[i].TagValue.strTagValue;
                            break;
                    }
                }
            }
            #endregion

        }
    }
}
