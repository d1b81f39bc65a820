namespace IOServerCSharpDemo
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.btnConnect = new System.Windows.Forms.Button();
            this.timerShowRefresh = new System.Windows.Forms.Timer(this.components);
            this.TagGridView = new System.Windows.Forms.DataGridView();
            this.columnTagName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTagValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnQuality = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnTest = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TestboxRudunIP = new System.Windows.Forms.TextBox();
            this.checkBoxRedun = new System.Windows.Forms.CheckBox();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.textBoxIp = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lampConnect = new System.Windows.Forms.Button();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.timerStatusRefresh = new System.Windows.Forms.Timer(this.components);
            this.removeSubscribeTag = new System.Windows.Forms.Button();
            this.btnAddSubscribeTag = new System.Windows.Forms.Button();
            this.textBoxTagsArray_Subscribe = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSubscribeAllTags = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBoxIdConvert = new System.Windows.Forms.GroupBox();
            this.textBoxIdNameConvertResult = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnIdNameConvert = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.radioBtnNameConvert = new System.Windows.Forms.RadioButton();
            this.radioBtnIdConvert = new System.Windows.Forms.RadioButton();
            this.textBoxIdNameConvert = new System.Windows.Forms.TextBox();
            this.btnSyncRead = new System.Windows.Forms.Button();
            this.btnRegisterAsyncReadWrite = new System.Windows.Forms.Button();
            this.btnSyncWrite = new System.Windows.Forms.Button();
            this.textBoxTagsArray_AsyncRead = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnAsyncWrite = new System.Windows.Forms.Button();
            this.btnAsyncRead = new System.Windows.Forms.Button();
            this.tagGridView_AsyncRead = new System.Windows.Forms.DataGridView();
            this.ColumnSyncName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AsyncColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAsyncTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAsyncQuality = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AsyncColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label8 = new System.Windows.Forms.Label();
            this.tagGridView_SyncRead = new System.Windows.Forms.DataGridView();
            this.ColumnSyncTagName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSyncRead = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSyncTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSyncQuality = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSyncId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label10 = new System.Windows.Forms.Label();
            this.btnChangeToSubscribe = new System.Windows.Forms.Button();
            this.btnChangeToAsyncReadWrite = new System.Windows.Forms.Button();
            this.btnChangeToSyncReadWrite = new System.Windows.Forms.Button();
            this.panelSubscribe = new System.Windows.Forms.Panel();
            this.panelSyncReadWrite = new System.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.textBoxSyncWriteInterval = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.textBoxSyncReadInterval = new System.Windows.Forms.TextBox();
            this.radioBtnINT64_SyncWrite = new System.Windows.Forms.RadioButton();
            this.radioBtnString_SyncWrite = new System.Windows.Forms.RadioButton();
            this.radioBtnFloat_SyncWrite = new System.Windows.Forms.RadioButton();
            this.radioBtnInt_SyncWrite = new System.Windows.Forms.RadioButton();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxTagValue_SyncWrite = new System.Windows.Forms.TextBox();
            this.textBoxTagId_SyncWrite = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxTagsArray_SyncRead = new System.Windows.Forms.TextBox();
            this.btnSyncWriteCycle = new System.Windows.Forms.Button();
            this.btnSyncReadCycle = new System.Windows.Forms.Button();
            this.btnSyncAddAllTags = new System.Windows.Forms.Button();
            this.panelAsyncReadWrite = new System.Windows.Forms.Panel();
            this.btnAsyncWriteCycle = new System.Windows.Forms.Button();
            this.btnAsyncReadCycle = new System.Windows.Forms.Button();
            this.textBoxAsyncWriteInterval = new System.Windows.Forms.TextBox();
            this.textBoxAsyncReadInterval = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.btnAsyncAddAllTags = new System.Windows.Forms.Button();
            this.radioBtnString_AsyncWrite = new System.Windows.Forms.RadioButton();
            this.radioBtnFloat_AsyncWrit = new System.Windows.Forms.RadioButton();
            this.radioBtnInt_AsyncWrite = new System.Windows.Forms.RadioButton();
            this.textBoxTagValue_AsyncWrite = new System.Windows.Forms.TextBox();
            this.textBoxTagID_AsyncWrite = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.panelAllTab = new System.Windows.Forms.Panel();
            this.lineSliptTile = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.timerSyncReadCycle = new System.Windows.Forms.Timer(this.components);
            this.timerSyncWriteCycle = new System.Windows.Forms.Timer(this.components);
            this.timerAsyncReadCycle = new System.Windows.Forms.Timer(this.components);
            this.timerAsyncWriteCycle = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TagGridView)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBoxIdConvert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tagGridView_AsyncRead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagGridView_SyncRead)).BeginInit();
            this.panelSubscribe.SuspendLayout();
            this.panelSyncReadWrite.SuspendLayout();
            this.panelAsyncReadWrite.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.White;
            this.btnConnect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConnect.BackgroundImage")));
            this.btnConnect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnConnect.FlatAppearance.BorderColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnConnect.FlatAppearance.BorderSize = 0;
            this.btnConnect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnConnect.Font = new System.Drawing.Font("华文新魏", 10.66667F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnConnect.ForeColor = System.Drawing.Color.Black;
            this.btnConnect.Location = new System.Drawing.Point(21, 165);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(69, 30);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "连接";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // timerShowRefresh
            // 
            this.timerShowRefresh.Enabled = true;
            this.timerShowRefresh.Interval = 1000;
            this.timerShowRefresh.Tick += new System.EventHandler(this.timerShowRefresh_Tick);
            // 
            // TagGridView
            // 
            this.TagGridView.AllowUserToAddRows = false;
            this.TagGridView.BackgroundColor = System.Drawing.Color.LightSteelBlue;
            this.TagGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TagGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TagGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnTagName,
            this.columnTagValue,
            this.ColumnTime,
            this.ColumnQuality,
            this.ColumnId});
            this.TagGridView.GridColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.TagGridView.Location = new System.Drawing.Point(65, 54);
            this.TagGridView.Name = "TagGridView";
            this.TagGridView.RowHeadersWidth = 25;
            this.TagGridView.RowTemplate.Height = 24;
            this.TagGridView.Size = new System.Drawing.Size(411, 232);
            this.TagGridView.TabIndex = 4;
            // 
            // columnTagName
            // 
            this.columnTagName.HeaderText = "TagName";
            this.columnTagName.Name = "columnTagName";
            // 
            // columnTagValue
            // 
            this.columnTagValue.HeaderText = "TagValue";
            this.columnTagValue.Name = "columnTagValue";
            // 
            // ColumnTime
            // 
            this.ColumnTime.HeaderText = "Time";
            this.ColumnTime.Name = "ColumnTime";
            // 
            // ColumnQuality
            // 
            this.ColumnQuality.HeaderText = "Quality";
            this.ColumnQuality.Name = "ColumnQuality";
            this.ColumnQuality.Width = 75;
            // 
            // ColumnId
            // 
            this.ColumnId.HeaderText = "Id";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.Width = 75;
            // 
            // btnTest
            // 
            this.btnTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTest.Location = new System.Drawing.Point(753, 611);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(64, 21);
            this.btnTest.TabIndex = 5;
            this.btnTest.Text = "调试用";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TestboxRudunIP);
            this.groupBox1.Controls.Add(this.checkBoxRedun);
            this.groupBox1.Controls.Add(this.textBoxPort);
            this.groupBox1.Controls.Add(this.textBoxIp);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lampConnect);
            this.groupBox1.Controls.Add(this.btnDisconnect);
            this.groupBox1.Controls.Add(this.btnConnect);
            this.groupBox1.Location = new System.Drawing.Point(0, 206);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(214, 215);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "连接控制";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // TestboxRudunIP
            // 
            this.TestboxRudunIP.Location = new System.Drawing.Point(83, 132);
            this.TestboxRudunIP.Name = "TestboxRudunIP";
            this.TestboxRudunIP.Size = new System.Drawing.Size(105, 21);
            this.TestboxRudunIP.TabIndex = 11;
            this.TestboxRudunIP.Visible = false;
            // 
            // checkBoxRedun
            // 
            this.checkBoxRedun.AutoSize = true;
            this.checkBoxRedun.Location = new System.Drawing.Point(15, 135);
            this.checkBoxRedun.Name = "checkBoxRedun";
            this.checkBoxRedun.Size = new System.Drawing.Size(48, 16);
            this.checkBoxRedun.TabIndex = 10;
            this.checkBoxRedun.Text = "冗余";
            this.checkBoxRedun.UseVisualStyleBackColor = true;
            this.checkBoxRedun.CheckedChanged += new System.EventHandler(this.checkBoxRedun_CheckedChanged);
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(83, 100);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(105, 21);
            this.textBoxPort.TabIndex = 9;
            this.textBoxPort.Text = "12380";
            // 
            // textBoxIp
            // 
            this.textBoxIp.Location = new System.Drawing.Point(83, 67);
            this.textBoxIp.Name = "textBoxIp";
            this.textBoxIp.Size = new System.Drawing.Size(105, 21);
            this.textBoxIp.TabIndex = 8;
            this.textBoxIp.Text = "127.0.0.1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "port:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(31, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "ip:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "指示灯：";
            // 
            // lampConnect
            // 
            this.lampConnect.BackColor = System.Drawing.Color.Black;
            this.lampConnect.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lampConnect.FlatAppearance.BorderSize = 3;
            this.lampConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lampConnect.Location = new System.Drawing.Point(105, 26);
            this.lampConnect.Name = "lampConnect";
            this.lampConnect.Size = new System.Drawing.Size(51, 27);
            this.lampConnect.TabIndex = 4;
            this.lampConnect.UseVisualStyleBackColor = false;
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.BackColor = System.Drawing.Color.Transparent;
            this.btnDisconnect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDisconnect.BackgroundImage")));
            this.btnDisconnect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDisconnect.FlatAppearance.BorderColor = System.Drawing.Color.Purple;
            this.btnDisconnect.FlatAppearance.BorderSize = 0;
            this.btnDisconnect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDisconnect.Font = new System.Drawing.Font("华文新魏", 10.66667F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDisconnect.ForeColor = System.Drawing.Color.Black;
            this.btnDisconnect.Location = new System.Drawing.Point(111, 165);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(69, 30);
            this.btnDisconnect.TabIndex = 3;
            this.btnDisconnect.Text = "断开";
            this.btnDisconnect.UseVisualStyleBackColor = false;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // timerStatusRefresh
            // 
            this.timerStatusRefresh.Enabled = true;
            this.timerStatusRefresh.Interval = 3500;
            this.timerStatusRefresh.Tick += new System.EventHandler(this.timerStatusRefresh_Tick);
            // 
            // removeSubscribeTag
            // 
            this.removeSubscribeTag.BackColor = System.Drawing.Color.Transparent;
            this.removeSubscribeTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("removeSubscribeTag.BackgroundImage")));
            this.removeSubscribeTag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.removeSubscribeTag.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.removeSubscribeTag.FlatAppearance.BorderSize = 0;
            this.removeSubscribeTag.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.removeSubscribeTag.Font = new System.Drawing.Font("华文新魏", 10.66667F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.removeSubscribeTag.ForeColor = System.Drawing.Color.Black;
            this.removeSubscribeTag.Location = new System.Drawing.Point(219, 398);
            this.removeSubscribeTag.Name = "removeSubscribeTag";
            this.removeSubscribeTag.Size = new System.Drawing.Size(94, 30);
            this.removeSubscribeTag.TabIndex = 4;
            this.removeSubscribeTag.Text = "移除变量";
            this.removeSubscribeTag.UseVisualStyleBackColor = false;
            this.removeSubscribeTag.Click += new System.EventHandler(this.removeSubscribeTag_Click);
            // 
            // btnAddSubscribeTag
            // 
            this.btnAddSubscribeTag.BackColor = System.Drawing.Color.Transparent;
            this.btnAddSubscribeTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddSubscribeTag.BackgroundImage")));
            this.btnAddSubscribeTag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAddSubscribeTag.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnAddSubscribeTag.FlatAppearance.BorderSize = 0;
            this.btnAddSubscribeTag.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAddSubscribeTag.Font = new System.Drawing.Font("华文新魏", 10.66667F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAddSubscribeTag.ForeColor = System.Drawing.Color.Black;
            this.btnAddSubscribeTag.Location = new System.Drawing.Point(70, 398);
            this.btnAddSubscribeTag.Name = "btnAddSubscribeTag";
            this.btnAddSubscribeTag.Size = new System.Drawing.Size(94, 30);
            this.btnAddSubscribeTag.TabIndex = 3;
            this.btnAddSubscribeTag.Text = "添加变量";
            this.btnAddSubscribeTag.UseVisualStyleBackColor = false;
            this.btnAddSubscribeTag.Click += new System.EventHandler(this.btnAddSubscribeTag_Click);
            // 
            // textBoxTagsArray_Subscribe
            // 
            this.textBoxTagsArray_Subscribe.BackColor = System.Drawing.Color.GhostWhite;
            this.textBoxTagsArray_Subscribe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxTagsArray_Subscribe.Location = new System.Drawing.Point(69, 351);
            this.textBoxTagsArray_Subscribe.Name = "textBoxTagsArray_Subscribe";
            this.textBoxTagsArray_Subscribe.Size = new System.Drawing.Size(257, 21);
            this.textBoxTagsArray_Subscribe.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 10.66667F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(68, 329);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(181, 15);
            this.label4.TabIndex = 1;
            this.label4.Text = "输入变量ID，以逗号分隔:";
            // 
            // btnSubscribeAllTags
            // 
            this.btnSubscribeAllTags.BackColor = System.Drawing.Color.Transparent;
            this.btnSubscribeAllTags.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSubscribeAllTags.BackgroundImage")));
            this.btnSubscribeAllTags.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSubscribeAllTags.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnSubscribeAllTags.FlatAppearance.BorderSize = 0;
            this.btnSubscribeAllTags.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSubscribeAllTags.Font = new System.Drawing.Font("华文新魏", 10.66667F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSubscribeAllTags.ForeColor = System.Drawing.Color.Black;
            this.btnSubscribeAllTags.Location = new System.Drawing.Point(362, 396);
            this.btnSubscribeAllTags.Name = "btnSubscribeAllTags";
            this.btnSubscribeAllTags.Size = new System.Drawing.Size(119, 30);
            this.btnSubscribeAllTags.TabIndex = 0;
            this.btnSubscribeAllTags.Text = "订阅全部变量";
            this.btnSubscribeAllTags.UseVisualStyleBackColor = false;
            this.btnSubscribeAllTags.Click += new System.EventHandler(this.btnSubscribeAllTags_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("华文仿宋", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.DarkMagenta;
            this.label5.Location = new System.Drawing.Point(221, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 18);
            this.label5.TabIndex = 8;
            this.label5.Text = "订阅变量";
            // 
            // groupBoxIdConvert
            // 
            this.groupBoxIdConvert.Controls.Add(this.textBoxIdNameConvertResult);
            this.groupBoxIdConvert.Controls.Add(this.label7);
            this.groupBoxIdConvert.Controls.Add(this.btnIdNameConvert);
            this.groupBoxIdConvert.Controls.Add(this.label6);
            this.groupBoxIdConvert.Controls.Add(this.radioBtnNameConvert);
            this.groupBoxIdConvert.Controls.Add(this.radioBtnIdConvert);
            this.groupBoxIdConvert.Controls.Add(this.textBoxIdNameConvert);
            this.groupBoxIdConvert.Location = new System.Drawing.Point(0, 434);
            this.groupBoxIdConvert.Name = "groupBoxIdConvert";
            this.groupBoxIdConvert.Size = new System.Drawing.Size(213, 161);
            this.groupBoxIdConvert.TabIndex = 9;
            this.groupBoxIdConvert.TabStop = false;
            // 
            // textBoxIdNameConvertResult
            // 
            this.textBoxIdNameConvertResult.Location = new System.Drawing.Point(61, 117);
            this.textBoxIdNameConvertResult.Name = "textBoxIdNameConvertResult";
            this.textBoxIdNameConvertResult.Size = new System.Drawing.Size(119, 21);
            this.textBoxIdNameConvertResult.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 121);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 5;
            this.label7.Text = "结果：";
            // 
            // btnIdNameConvert
            // 
            this.btnIdNameConvert.BackColor = System.Drawing.Color.Transparent;
            this.btnIdNameConvert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnIdNameConvert.BackgroundImage")));
            this.btnIdNameConvert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnIdNameConvert.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnIdNameConvert.FlatAppearance.BorderSize = 0;
            this.btnIdNameConvert.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnIdNameConvert.Font = new System.Drawing.Font("华文新魏", 10.66667F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnIdNameConvert.ForeColor = System.Drawing.Color.Black;
            this.btnIdNameConvert.Location = new System.Drawing.Point(74, 81);
            this.btnIdNameConvert.Name = "btnIdNameConvert";
            this.btnIdNameConvert.Size = new System.Drawing.Size(67, 27);
            this.btnIdNameConvert.TabIndex = 4;
            this.btnIdNameConvert.Text = "转换";
            this.btnIdNameConvert.UseVisualStyleBackColor = false;
            this.btnIdNameConvert.Click += new System.EventHandler(this.btnIdNameConvert_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "Id/Name:";
            // 
            // radioBtnNameConvert
            // 
            this.radioBtnNameConvert.AutoSize = true;
            this.radioBtnNameConvert.Location = new System.Drawing.Point(111, 56);
            this.radioBtnNameConvert.Name = "radioBtnNameConvert";
            this.radioBtnNameConvert.Size = new System.Drawing.Size(47, 16);
            this.radioBtnNameConvert.TabIndex = 2;
            this.radioBtnNameConvert.TabStop = true;
            this.radioBtnNameConvert.Text = "Name";
            this.radioBtnNameConvert.UseVisualStyleBackColor = true;
            this.radioBtnNameConvert.CheckedChanged += new System.EventHandler(this.radioBtnNameConvert_CheckedChanged);
            // 
            // radioBtnIdConvert
            // 
            this.radioBtnIdConvert.AutoSize = true;
            this.radioBtnIdConvert.Location = new System.Drawing.Point(35, 56);
            this.radioBtnIdConvert.Name = "radioBtnIdConvert";
            this.radioBtnIdConvert.Size = new System.Drawing.Size(35, 16);
            this.radioBtnIdConvert.TabIndex = 1;
            this.radioBtnIdConvert.TabStop = true;
            this.radioBtnIdConvert.Text = "ID";
            this.radioBtnIdConvert.UseVisualStyleBackColor = true;
            this.radioBtnIdConvert.CheckedChanged += new System.EventHandler(this.radioBtnIdConvert_CheckedChanged);
            // 
            // textBoxIdNameConvert
            // 
            this.textBoxIdNameConvert.Location = new System.Drawing.Point(69, 25);
            this.textBoxIdNameConvert.Name = "textBoxIdNameConvert";
            this.textBoxIdNameConvert.Size = new System.Drawing.Size(111, 21);
            this.textBoxIdNameConvert.TabIndex = 0;
            // 
            // btnSyncRead
            // 
            this.btnSyncRead.BackColor = System.Drawing.Color.Transparent;
            this.btnSyncRead.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSyncRead.BackgroundImage")));
            this.btnSyncRead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSyncRead.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnSyncRead.FlatAppearance.BorderSize = 0;
            this.btnSyncRead.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSyncRead.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSyncRead.ForeColor = System.Drawing.Color.Black;
            this.btnSyncRead.Location = new System.Drawing.Point(35, 368);
            this.btnSyncRead.Name = "btnSyncRead";
            this.btnSyncRead.Size = new System.Drawing.Size(93, 30);
            this.btnSyncRead.TabIndex = 8;
            this.btnSyncRead.Text = "同步读";
            this.btnSyncRead.UseVisualStyleBackColor = false;
            this.btnSyncRead.Click += new System.EventHandler(this.btnSyncRead_Click);
            // 
            // btnRegisterAsyncReadWrite
            // 
            this.btnRegisterAsyncReadWrite.BackColor = System.Drawing.Color.Transparent;
            this.btnRegisterAsyncReadWrite.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRegisterAsyncReadWrite.BackgroundImage")));
            this.btnRegisterAsyncReadWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRegisterAsyncReadWrite.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnRegisterAsyncReadWrite.FlatAppearance.BorderSize = 0;
            this.btnRegisterAsyncReadWrite.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRegisterAsyncReadWrite.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRegisterAsyncReadWrite.ForeColor = System.Drawing.Color.Black;
            this.btnRegisterAsyncReadWrite.Location = new System.Drawing.Point(126, 357);
            this.btnRegisterAsyncReadWrite.Name = "btnRegisterAsyncReadWrite";
            this.btnRegisterAsyncReadWrite.Size = new System.Drawing.Size(148, 31);
            this.btnRegisterAsyncReadWrite.TabIndex = 5;
            this.btnRegisterAsyncReadWrite.Text = "注册异步读写回调";
            this.btnRegisterAsyncReadWrite.UseVisualStyleBackColor = false;
            this.btnRegisterAsyncReadWrite.Click += new System.EventHandler(this.btnRegisterAsyncReadWrite_Click);
            // 
            // btnSyncWrite
            // 
            this.btnSyncWrite.BackColor = System.Drawing.Color.Transparent;
            this.btnSyncWrite.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSyncWrite.BackgroundImage")));
            this.btnSyncWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSyncWrite.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnSyncWrite.FlatAppearance.BorderSize = 0;
            this.btnSyncWrite.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSyncWrite.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSyncWrite.ForeColor = System.Drawing.Color.Black;
            this.btnSyncWrite.Location = new System.Drawing.Point(53, 488);
            this.btnSyncWrite.Name = "btnSyncWrite";
            this.btnSyncWrite.Size = new System.Drawing.Size(93, 31);
            this.btnSyncWrite.TabIndex = 9;
            this.btnSyncWrite.Text = "同步写";
            this.btnSyncWrite.UseVisualStyleBackColor = false;
            this.btnSyncWrite.Click += new System.EventHandler(this.btnSyncWrite_Click);
            // 
            // textBoxTagsArray_AsyncRead
            // 
            this.textBoxTagsArray_AsyncRead.Location = new System.Drawing.Point(29, 328);
            this.textBoxTagsArray_AsyncRead.Name = "textBoxTagsArray_AsyncRead";
            this.textBoxTagsArray_AsyncRead.Size = new System.Drawing.Size(360, 21);
            this.textBoxTagsArray_AsyncRead.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(35, 308);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(155, 12);
            this.label9.TabIndex = 3;
            this.label9.Text = "输入读变量ID，以逗号分隔:";
            // 
            // btnAsyncWrite
            // 
            this.btnAsyncWrite.BackColor = System.Drawing.Color.Transparent;
            this.btnAsyncWrite.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAsyncWrite.BackgroundImage")));
            this.btnAsyncWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAsyncWrite.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnAsyncWrite.FlatAppearance.BorderSize = 0;
            this.btnAsyncWrite.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAsyncWrite.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAsyncWrite.ForeColor = System.Drawing.Color.Black;
            this.btnAsyncWrite.Location = new System.Drawing.Point(36, 473);
            this.btnAsyncWrite.Name = "btnAsyncWrite";
            this.btnAsyncWrite.Size = new System.Drawing.Size(74, 31);
            this.btnAsyncWrite.TabIndex = 6;
            this.btnAsyncWrite.Text = "异步写";
            this.btnAsyncWrite.UseVisualStyleBackColor = false;
            this.btnAsyncWrite.Click += new System.EventHandler(this.btnAsyncWrite_Click);
            // 
            // btnAsyncRead
            // 
            this.btnAsyncRead.BackColor = System.Drawing.Color.Transparent;
            this.btnAsyncRead.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAsyncRead.BackgroundImage")));
            this.btnAsyncRead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAsyncRead.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnAsyncRead.FlatAppearance.BorderSize = 0;
            this.btnAsyncRead.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAsyncRead.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAsyncRead.ForeColor = System.Drawing.Color.Black;
            this.btnAsyncRead.Location = new System.Drawing.Point(32, 356);
            this.btnAsyncRead.Name = "btnAsyncRead";
            this.btnAsyncRead.Size = new System.Drawing.Size(74, 31);
            this.btnAsyncRead.TabIndex = 0;
            this.btnAsyncRead.Text = "异步读";
            this.btnAsyncRead.UseVisualStyleBackColor = false;
            this.btnAsyncRead.Click += new System.EventHandler(this.btnAsyncRead_Click);
            // 
            // tagGridView_AsyncRead
            // 
            this.tagGridView_AsyncRead.AllowUserToAddRows = false;
            this.tagGridView_AsyncRead.BackgroundColor = System.Drawing.Color.LightSteelBlue;
            this.tagGridView_AsyncRead.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tagGridView_AsyncRead.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSyncName,
            this.AsyncColumnValue,
            this.ColumnAsyncTime,
            this.ColumnAsyncQuality,
            this.AsyncColumnId});
            this.tagGridView_AsyncRead.Location = new System.Drawing.Point(9, 48);
            this.tagGridView_AsyncRead.Name = "tagGridView_AsyncRead";
            this.tagGridView_AsyncRead.RowHeadersWidth = 25;
            this.tagGridView_AsyncRead.RowTemplate.Height = 25;
            this.tagGridView_AsyncRead.Size = new System.Drawing.Size(551, 232);
            this.tagGridView_AsyncRead.TabIndex = 11;
            // 
            // ColumnSyncName
            // 
            this.ColumnSyncName.HeaderText = "Name";
            this.ColumnSyncName.Name = "ColumnSyncName";
            this.ColumnSyncName.Width = 150;
            // 
            // AsyncColumnValue
            // 
            this.AsyncColumnValue.HeaderText = "Value";
            this.AsyncColumnValue.Name = "AsyncColumnValue";
            this.AsyncColumnValue.Width = 150;
            // 
            // ColumnAsyncTime
            // 
            this.ColumnAsyncTime.HeaderText = "Time";
            this.ColumnAsyncTime.Name = "ColumnAsyncTime";
            // 
            // ColumnAsyncQuality
            // 
            this.ColumnAsyncQuality.HeaderText = "Quality";
            this.ColumnAsyncQuality.Name = "ColumnAsyncQuality";
            this.ColumnAsyncQuality.Width = 60;
            // 
            // AsyncColumnId
            // 
            this.AsyncColumnId.HeaderText = "Id";
            this.AsyncColumnId.Name = "AsyncColumnId";
            this.AsyncColumnId.Width = 60;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("华文仿宋", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.ForeColor = System.Drawing.Color.DarkMagenta;
            this.label8.Location = new System.Drawing.Point(215, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(93, 18);
            this.label8.TabIndex = 12;
            this.label8.Text = "异步读变量";
            // 
            // tagGridView_SyncRead
            // 
            this.tagGridView_SyncRead.AllowUserToAddRows = false;
            this.tagGridView_SyncRead.BackgroundColor = System.Drawing.Color.LightSteelBlue;
            this.tagGridView_SyncRead.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tagGridView_SyncRead.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tagGridView_SyncRead.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSyncTagName,
            this.ColumnSyncRead,
            this.ColumnSyncTime,
            this.ColumnSyncQuality,
            this.ColumnSyncId});
            this.tagGridView_SyncRead.Location = new System.Drawing.Point(39, 45);
            this.tagGridView_SyncRead.Name = "tagGridView_SyncRead";
            this.tagGridView_SyncRead.RowHeadersVisible = false;
            this.tagGridView_SyncRead.RowTemplate.Height = 25;
            this.tagGridView_SyncRead.Size = new System.Drawing.Size(572, 250);
            this.tagGridView_SyncRead.TabIndex = 13;
            // 
            // ColumnSyncTagName
            // 
            this.ColumnSyncTagName.HeaderText = "TagName";
            this.ColumnSyncTagName.Name = "ColumnSyncTagName";
            this.ColumnSyncTagName.Width = 130;
            // 
            // ColumnSyncRead
            // 
            this.ColumnSyncRead.HeaderText = "Value";
            this.ColumnSyncRead.Name = "ColumnSyncRead";
            this.ColumnSyncRead.Width = 130;
            // 
            // ColumnSyncTime
            // 
            this.ColumnSyncTime.HeaderText = "Time";
            this.ColumnSyncTime.Name = "ColumnSyncTime";
            this.ColumnSyncTime.Width = 130;
            // 
            // ColumnSyncQuality
            // 
            this.ColumnSyncQuality.HeaderText = "Quanlity";
            this.ColumnSyncQuality.Name = "ColumnSyncQuality";
            // 
            // ColumnSyncId
            // 
            this.ColumnSyncId.HeaderText = "Id";
            this.ColumnSyncId.Name = "ColumnSyncId";
            this.ColumnSyncId.Width = 80;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("华文仿宋", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.ForeColor = System.Drawing.Color.DarkMagenta;
            this.label10.Location = new System.Drawing.Point(224, 15);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(110, 21);
            this.label10.TabIndex = 14;
            this.label10.Text = "同步读变量";
            // 
            // btnChangeToSubscribe
            // 
            this.btnChangeToSubscribe.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnChangeToSubscribe.BackgroundImage")));
            this.btnChangeToSubscribe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnChangeToSubscribe.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnChangeToSubscribe.FlatAppearance.BorderSize = 0;
            this.btnChangeToSubscribe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeToSubscribe.Location = new System.Drawing.Point(-2, 65);
            this.btnChangeToSubscribe.Name = "btnChangeToSubscribe";
            this.btnChangeToSubscribe.Size = new System.Drawing.Size(225, 43);
            this.btnChangeToSubscribe.TabIndex = 17;
            this.btnChangeToSubscribe.Text = "订阅";
            this.btnChangeToSubscribe.UseVisualStyleBackColor = true;
            this.btnChangeToSubscribe.Click += new System.EventHandler(this.btnChangeToSubscribe_Click);
            // 
            // btnChangeToAsyncReadWrite
            // 
            this.btnChangeToAsyncReadWrite.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnChangeToAsyncReadWrite.BackgroundImage")));
            this.btnChangeToAsyncReadWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnChangeToAsyncReadWrite.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnChangeToAsyncReadWrite.FlatAppearance.BorderSize = 0;
            this.btnChangeToAsyncReadWrite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeToAsyncReadWrite.Location = new System.Drawing.Point(-2, 106);
            this.btnChangeToAsyncReadWrite.Name = "btnChangeToAsyncReadWrite";
            this.btnChangeToAsyncReadWrite.Size = new System.Drawing.Size(225, 43);
            this.btnChangeToAsyncReadWrite.TabIndex = 18;
            this.btnChangeToAsyncReadWrite.Text = "异步读写";
            this.btnChangeToAsyncReadWrite.UseVisualStyleBackColor = true;
            this.btnChangeToAsyncReadWrite.Click += new System.EventHandler(this.btnChangeToAsyncReadWrite_Click);
            // 
            // btnChangeToSyncReadWrite
            // 
            this.btnChangeToSyncReadWrite.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnChangeToSyncReadWrite.BackgroundImage")));
            this.btnChangeToSyncReadWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnChangeToSyncReadWrite.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnChangeToSyncReadWrite.FlatAppearance.BorderSize = 0;
            this.btnChangeToSyncReadWrite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeToSyncReadWrite.Location = new System.Drawing.Point(-2, 147);
            this.btnChangeToSyncReadWrite.Name = "btnChangeToSyncReadWrite";
            this.btnChangeToSyncReadWrite.Size = new System.Drawing.Size(225, 43);
            this.btnChangeToSyncReadWrite.TabIndex = 19;
            this.btnChangeToSyncReadWrite.Text = "同步读写";
            this.btnChangeToSyncReadWrite.UseVisualStyleBackColor = true;
            this.btnChangeToSyncReadWrite.Click += new System.EventHandler(this.btnChangeToSyncReadWrite_Click);
            // 
            // panelSubscribe
            // 
            this.panelSubscribe.BackColor = System.Drawing.Color.Transparent;
            this.panelSubscribe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSubscribe.Controls.Add(this.removeSubscribeTag);
            this.panelSubscribe.Controls.Add(this.btnAddSubscribeTag);
            this.panelSubscribe.Controls.Add(this.label5);
            this.panelSubscribe.Controls.Add(this.textBoxTagsArray_Subscribe);
            this.panelSubscribe.Controls.Add(this.TagGridView);
            this.panelSubscribe.Controls.Add(this.label4);
            this.panelSubscribe.Controls.Add(this.btnSubscribeAllTags);
            this.panelSubscribe.Location = new System.Drawing.Point(868, 341);
            this.panelSubscribe.Name = "panelSubscribe";
            this.panelSubscribe.Size = new System.Drawing.Size(85, 96);
            this.panelSubscribe.TabIndex = 20;
            // 
            // panelSyncReadWrite
            // 
            this.panelSyncReadWrite.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSyncReadWrite.Controls.Add(this.label19);
            this.panelSyncReadWrite.Controls.Add(this.label20);
            this.panelSyncReadWrite.Controls.Add(this.textBoxSyncWriteInterval);
            this.panelSyncReadWrite.Controls.Add(this.button3);
            this.panelSyncReadWrite.Controls.Add(this.label18);
            this.panelSyncReadWrite.Controls.Add(this.label17);
            this.panelSyncReadWrite.Controls.Add(this.textBoxSyncReadInterval);
            this.panelSyncReadWrite.Controls.Add(this.radioBtnINT64_SyncWrite);
            this.panelSyncReadWrite.Controls.Add(this.radioBtnString_SyncWrite);
            this.panelSyncReadWrite.Controls.Add(this.radioBtnFloat_SyncWrite);
            this.panelSyncReadWrite.Controls.Add(this.radioBtnInt_SyncWrite);
            this.panelSyncReadWrite.Controls.Add(this.label16);
            this.panelSyncReadWrite.Controls.Add(this.label15);
            this.panelSyncReadWrite.Controls.Add(this.textBoxTagValue_SyncWrite);
            this.panelSyncReadWrite.Controls.Add(this.textBoxTagId_SyncWrite);
            this.panelSyncReadWrite.Controls.Add(this.label12);
            this.panelSyncReadWrite.Controls.Add(this.label10);
            this.panelSyncReadWrite.Controls.Add(this.tagGridView_SyncRead);
            this.panelSyncReadWrite.Controls.Add(this.textBoxTagsArray_SyncRead);
            this.panelSyncReadWrite.Controls.Add(this.btnSyncWriteCycle);
            this.panelSyncReadWrite.Controls.Add(this.btnSyncReadCycle);
            this.panelSyncReadWrite.Controls.Add(this.btnSyncAddAllTags);
            this.panelSyncReadWrite.Controls.Add(this.btnSyncRead);
            this.panelSyncReadWrite.Controls.Add(this.btnSyncWrite);
            this.panelSyncReadWrite.Location = new System.Drawing.Point(868, 206);
            this.panelSyncReadWrite.Name = "panelSyncReadWrite";
            this.panelSyncReadWrite.Size = new System.Drawing.Size(85, 88);
            this.panelSyncReadWrite.TabIndex = 21;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label19.Location = new System.Drawing.Point(579, 430);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(24, 16);
            this.label19.TabIndex = 27;
            this.label19.Text = "ms";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label20.Location = new System.Drawing.Point(430, 432);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(63, 14);
            this.label20.TabIndex = 28;
            this.label20.Text = "写周期：";
            // 
            // textBoxSyncWriteInterval
            // 
            this.textBoxSyncWriteInterval.Location = new System.Drawing.Point(499, 430);
            this.textBoxSyncWriteInterval.Name = "textBoxSyncWriteInterval";
            this.textBoxSyncWriteInterval.Size = new System.Drawing.Size(76, 21);
            this.textBoxSyncWriteInterval.TabIndex = 26;
            this.textBoxSyncWriteInterval.Text = "3000";
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Location = new System.Drawing.Point(16, 414);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(600, 2);
            this.button3.TabIndex = 25;
            this.button3.UseVisualStyleBackColor = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label18.Location = new System.Drawing.Point(542, 334);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(24, 16);
            this.label18.TabIndex = 20;
            this.label18.Text = "ms";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label17.Location = new System.Drawing.Point(459, 313);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(63, 14);
            this.label17.TabIndex = 20;
            this.label17.Text = "读周期：";
            // 
            // textBoxSyncReadInterval
            // 
            this.textBoxSyncReadInterval.Location = new System.Drawing.Point(462, 334);
            this.textBoxSyncReadInterval.Name = "textBoxSyncReadInterval";
            this.textBoxSyncReadInterval.Size = new System.Drawing.Size(76, 21);
            this.textBoxSyncReadInterval.TabIndex = 19;
            this.textBoxSyncReadInterval.Text = "3000";
            // 
            // radioBtnINT64_SyncWrite
            // 
            this.radioBtnINT64_SyncWrite.AutoSize = true;
            this.radioBtnINT64_SyncWrite.Location = new System.Drawing.Point(272, 460);
            this.radioBtnINT64_SyncWrite.Name = "radioBtnINT64_SyncWrite";
            this.radioBtnINT64_SyncWrite.Size = new System.Drawing.Size(53, 16);
            this.radioBtnINT64_SyncWrite.TabIndex = 18;
            this.radioBtnINT64_SyncWrite.TabStop = true;
            this.radioBtnINT64_SyncWrite.Text = "Int64";
            this.radioBtnINT64_SyncWrite.UseVisualStyleBackColor = true;
            // 
            // radioBtnString_SyncWrite
            // 
            this.radioBtnString_SyncWrite.AutoSize = true;
            this.radioBtnString_SyncWrite.Location = new System.Drawing.Point(193, 460);
            this.radioBtnString_SyncWrite.Name = "radioBtnString_SyncWrite";
            this.radioBtnString_SyncWrite.Size = new System.Drawing.Size(59, 16);
            this.radioBtnString_SyncWrite.TabIndex = 18;
            this.radioBtnString_SyncWrite.TabStop = true;
            this.radioBtnString_SyncWrite.Text = "String";
            this.radioBtnString_SyncWrite.UseVisualStyleBackColor = true;
            // 
            // radioBtnFloat_SyncWrite
            // 
            this.radioBtnFloat_SyncWrite.AutoSize = true;
            this.radioBtnFloat_SyncWrite.Location = new System.Drawing.Point(121, 460);
            this.radioBtnFloat_SyncWrite.Name = "radioBtnFloat_SyncWrite";
            this.radioBtnFloat_SyncWrite.Size = new System.Drawing.Size(53, 16);
            this.radioBtnFloat_SyncWrite.TabIndex = 18;
            this.radioBtnFloat_SyncWrite.TabStop = true;
            this.radioBtnFloat_SyncWrite.Text = "Float";
            this.radioBtnFloat_SyncWrite.UseVisualStyleBackColor = true;
            // 
            // radioBtnInt_SyncWrite
            // 
            this.radioBtnInt_SyncWrite.AutoSize = true;
            this.radioBtnInt_SyncWrite.Location = new System.Drawing.Point(51, 460);
            this.radioBtnInt_SyncWrite.Name = "radioBtnInt_SyncWrite";
            this.radioBtnInt_SyncWrite.Size = new System.Drawing.Size(41, 16);
            this.radioBtnInt_SyncWrite.TabIndex = 18;
            this.radioBtnInt_SyncWrite.TabStop = true;
            this.radioBtnInt_SyncWrite.Text = "Int";
            this.radioBtnInt_SyncWrite.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(203, 432);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(59, 12);
            this.label16.TabIndex = 17;
            this.label16.Text = "写变量值:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(38, 432);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(59, 12);
            this.label15.TabIndex = 17;
            this.label15.Text = "写变量Id:";
            // 
            // textBoxTagValue_SyncWrite
            // 
            this.textBoxTagValue_SyncWrite.Location = new System.Drawing.Point(264, 427);
            this.textBoxTagValue_SyncWrite.Name = "textBoxTagValue_SyncWrite";
            this.textBoxTagValue_SyncWrite.Size = new System.Drawing.Size(137, 21);
            this.textBoxTagValue_SyncWrite.TabIndex = 16;
            // 
            // textBoxTagId_SyncWrite
            // 
            this.textBoxTagId_SyncWrite.Location = new System.Drawing.Point(98, 428);
            this.textBoxTagId_SyncWrite.Name = "textBoxTagId_SyncWrite";
            this.textBoxTagId_SyncWrite.Size = new System.Drawing.Size(79, 21);
            this.textBoxTagId_SyncWrite.TabIndex = 16;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("宋体", 10.66667F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label12.Location = new System.Drawing.Point(33, 313);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(204, 15);
            this.label12.TabIndex = 15;
            this.label12.Text = "输入变量ID，并以“,”分隔:";
            // 
            // textBoxTagsArray_SyncRead
            // 
            this.textBoxTagsArray_SyncRead.Location = new System.Drawing.Point(36, 334);
            this.textBoxTagsArray_SyncRead.Name = "textBoxTagsArray_SyncRead";
            this.textBoxTagsArray_SyncRead.Size = new System.Drawing.Size(377, 21);
            this.textBoxTagsArray_SyncRead.TabIndex = 13;
            // 
            // btnSyncWriteCycle
            // 
            this.btnSyncWriteCycle.BackColor = System.Drawing.Color.Transparent;
            this.btnSyncWriteCycle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSyncWriteCycle.BackgroundImage")));
            this.btnSyncWriteCycle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSyncWriteCycle.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnSyncWriteCycle.FlatAppearance.BorderSize = 0;
            this.btnSyncWriteCycle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSyncWriteCycle.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSyncWriteCycle.ForeColor = System.Drawing.Color.Black;
            this.btnSyncWriteCycle.Location = new System.Drawing.Point(192, 489);
            this.btnSyncWriteCycle.Name = "btnSyncWriteCycle";
            this.btnSyncWriteCycle.Size = new System.Drawing.Size(134, 30);
            this.btnSyncWriteCycle.TabIndex = 8;
            this.btnSyncWriteCycle.Text = "循环同步写测试";
            this.btnSyncWriteCycle.UseVisualStyleBackColor = false;
            this.btnSyncWriteCycle.Click += new System.EventHandler(this.btnSyncWriteCycle_Click);
            // 
            // btnSyncReadCycle
            // 
            this.btnSyncReadCycle.BackColor = System.Drawing.Color.Transparent;
            this.btnSyncReadCycle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSyncReadCycle.BackgroundImage")));
            this.btnSyncReadCycle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSyncReadCycle.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnSyncReadCycle.FlatAppearance.BorderSize = 0;
            this.btnSyncReadCycle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSyncReadCycle.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSyncReadCycle.ForeColor = System.Drawing.Color.Black;
            this.btnSyncReadCycle.Location = new System.Drawing.Point(166, 370);
            this.btnSyncReadCycle.Name = "btnSyncReadCycle";
            this.btnSyncReadCycle.Size = new System.Drawing.Size(128, 30);
            this.btnSyncReadCycle.TabIndex = 8;
            this.btnSyncReadCycle.Text = "循环同步读测试";
            this.btnSyncReadCycle.UseVisualStyleBackColor = false;
            this.btnSyncReadCycle.Click += new System.EventHandler(this.btnSyncReadCycle_Click);
            // 
            // btnSyncAddAllTags
            // 
            this.btnSyncAddAllTags.BackColor = System.Drawing.Color.Transparent;
            this.btnSyncAddAllTags.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSyncAddAllTags.BackgroundImage")));
            this.btnSyncAddAllTags.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSyncAddAllTags.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnSyncAddAllTags.FlatAppearance.BorderSize = 0;
            this.btnSyncAddAllTags.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSyncAddAllTags.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSyncAddAllTags.ForeColor = System.Drawing.Color.Black;
            this.btnSyncAddAllTags.Location = new System.Drawing.Point(331, 372);
            this.btnSyncAddAllTags.Name = "btnSyncAddAllTags";
            this.btnSyncAddAllTags.Size = new System.Drawing.Size(118, 30);
            this.btnSyncAddAllTags.TabIndex = 8;
            this.btnSyncAddAllTags.Text = "加载所有变量";
            this.btnSyncAddAllTags.UseVisualStyleBackColor = false;
            this.btnSyncAddAllTags.Click += new System.EventHandler(this.btnSyncAddAllTags_Click);
            // 
            // panelAsyncReadWrite
            // 
            this.panelAsyncReadWrite.BackColor = System.Drawing.Color.Transparent;
            this.panelAsyncReadWrite.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelAsyncReadWrite.Controls.Add(this.btnAsyncWriteCycle);
            this.panelAsyncReadWrite.Controls.Add(this.btnAsyncReadCycle);
            this.panelAsyncReadWrite.Controls.Add(this.textBoxAsyncWriteInterval);
            this.panelAsyncReadWrite.Controls.Add(this.textBoxAsyncReadInterval);
            this.panelAsyncReadWrite.Controls.Add(this.label22);
            this.panelAsyncReadWrite.Controls.Add(this.label21);
            this.panelAsyncReadWrite.Controls.Add(this.btnAsyncAddAllTags);
            this.panelAsyncReadWrite.Controls.Add(this.radioBtnString_AsyncWrite);
            this.panelAsyncReadWrite.Controls.Add(this.radioBtnFloat_AsyncWrit);
            this.panelAsyncReadWrite.Controls.Add(this.radioBtnInt_AsyncWrite);
            this.panelAsyncReadWrite.Controls.Add(this.textBoxTagValue_AsyncWrite);
            this.panelAsyncReadWrite.Controls.Add(this.textBoxTagID_AsyncWrite);
            this.panelAsyncReadWrite.Controls.Add(this.label14);
            this.panelAsyncReadWrite.Controls.Add(this.label13);
            this.panelAsyncReadWrite.Controls.Add(this.btnRegisterAsyncReadWrite);
            this.panelAsyncReadWrite.Controls.Add(this.label9);
            this.panelAsyncReadWrite.Controls.Add(this.label8);
            this.panelAsyncReadWrite.Controls.Add(this.btnAsyncRead);
            this.panelAsyncReadWrite.Controls.Add(this.tagGridView_AsyncRead);
            this.panelAsyncReadWrite.Controls.Add(this.textBoxTagsArray_AsyncRead);
            this.panelAsyncReadWrite.Controls.Add(this.btnAsyncWrite);
            this.panelAsyncReadWrite.Location = new System.Drawing.Point(868, 62);
            this.panelAsyncReadWrite.Name = "panelAsyncReadWrite";
            this.panelAsyncReadWrite.Size = new System.Drawing.Size(85, 87);
            this.panelAsyncReadWrite.TabIndex = 22;
            // 
            // btnAsyncWriteCycle
            // 
            this.btnAsyncWriteCycle.BackColor = System.Drawing.Color.Transparent;
            this.btnAsyncWriteCycle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAsyncWriteCycle.BackgroundImage")));
            this.btnAsyncWriteCycle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAsyncWriteCycle.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnAsyncWriteCycle.FlatAppearance.BorderSize = 0;
            this.btnAsyncWriteCycle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAsyncWriteCycle.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAsyncWriteCycle.ForeColor = System.Drawing.Color.Black;
            this.btnAsyncWriteCycle.Location = new System.Drawing.Point(160, 473);
            this.btnAsyncWriteCycle.Name = "btnAsyncWriteCycle";
            this.btnAsyncWriteCycle.Size = new System.Drawing.Size(129, 31);
            this.btnAsyncWriteCycle.TabIndex = 24;
            this.btnAsyncWriteCycle.Text = "循环异步写测试";
            this.btnAsyncWriteCycle.UseVisualStyleBackColor = false;
            this.btnAsyncWriteCycle.Click += new System.EventHandler(this.btnAsyncWriteCycle_Click);
            // 
            // btnAsyncReadCycle
            // 
            this.btnAsyncReadCycle.BackColor = System.Drawing.Color.Transparent;
            this.btnAsyncReadCycle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAsyncReadCycle.BackgroundImage")));
            this.btnAsyncReadCycle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAsyncReadCycle.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnAsyncReadCycle.FlatAppearance.BorderSize = 0;
            this.btnAsyncReadCycle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAsyncReadCycle.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAsyncReadCycle.ForeColor = System.Drawing.Color.Black;
            this.btnAsyncReadCycle.Location = new System.Drawing.Point(292, 357);
            this.btnAsyncReadCycle.Name = "btnAsyncReadCycle";
            this.btnAsyncReadCycle.Size = new System.Drawing.Size(129, 31);
            this.btnAsyncReadCycle.TabIndex = 23;
            this.btnAsyncReadCycle.Text = "循环异步读测试";
            this.btnAsyncReadCycle.UseVisualStyleBackColor = false;
            this.btnAsyncReadCycle.Click += new System.EventHandler(this.btnAsyncReadCycle_Click);
            // 
            // textBoxAsyncWriteInterval
            // 
            this.textBoxAsyncWriteInterval.Location = new System.Drawing.Point(478, 403);
            this.textBoxAsyncWriteInterval.Name = "textBoxAsyncWriteInterval";
            this.textBoxAsyncWriteInterval.Size = new System.Drawing.Size(76, 21);
            this.textBoxAsyncWriteInterval.TabIndex = 22;
            this.textBoxAsyncWriteInterval.Text = "3000";
            // 
            // textBoxAsyncReadInterval
            // 
            this.textBoxAsyncReadInterval.Location = new System.Drawing.Point(438, 327);
            this.textBoxAsyncReadInterval.Name = "textBoxAsyncReadInterval";
            this.textBoxAsyncReadInterval.Size = new System.Drawing.Size(76, 21);
            this.textBoxAsyncReadInterval.TabIndex = 22;
            this.textBoxAsyncReadInterval.Text = "3000";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label22.Location = new System.Drawing.Point(416, 407);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(63, 14);
            this.label22.TabIndex = 21;
            this.label22.Text = "写周期：";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label21.Location = new System.Drawing.Point(435, 306);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(63, 14);
            this.label21.TabIndex = 21;
            this.label21.Text = "读周期：";
            // 
            // btnAsyncAddAllTags
            // 
            this.btnAsyncAddAllTags.BackColor = System.Drawing.Color.Transparent;
            this.btnAsyncAddAllTags.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAsyncAddAllTags.BackgroundImage")));
            this.btnAsyncAddAllTags.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAsyncAddAllTags.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnAsyncAddAllTags.FlatAppearance.BorderSize = 0;
            this.btnAsyncAddAllTags.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAsyncAddAllTags.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAsyncAddAllTags.ForeColor = System.Drawing.Color.Black;
            this.btnAsyncAddAllTags.Location = new System.Drawing.Point(436, 356);
            this.btnAsyncAddAllTags.Name = "btnAsyncAddAllTags";
            this.btnAsyncAddAllTags.Size = new System.Drawing.Size(129, 31);
            this.btnAsyncAddAllTags.TabIndex = 19;
            this.btnAsyncAddAllTags.Text = "加载所有变量";
            this.btnAsyncAddAllTags.UseVisualStyleBackColor = false;
            this.btnAsyncAddAllTags.Click += new System.EventHandler(this.btnAsyncAddAllTags_Click);
            // 
            // radioBtnString_AsyncWrite
            // 
            this.radioBtnString_AsyncWrite.AutoSize = true;
            this.radioBtnString_AsyncWrite.Location = new System.Drawing.Point(172, 441);
            this.radioBtnString_AsyncWrite.Name = "radioBtnString_AsyncWrite";
            this.radioBtnString_AsyncWrite.Size = new System.Drawing.Size(59, 16);
            this.radioBtnString_AsyncWrite.TabIndex = 18;
            this.radioBtnString_AsyncWrite.TabStop = true;
            this.radioBtnString_AsyncWrite.Text = "String";
            this.radioBtnString_AsyncWrite.UseVisualStyleBackColor = true;
            // 
            // radioBtnFloat_AsyncWrit
            // 
            this.radioBtnFloat_AsyncWrit.AutoSize = true;
            this.radioBtnFloat_AsyncWrit.Location = new System.Drawing.Point(97, 441);
            this.radioBtnFloat_AsyncWrit.Name = "radioBtnFloat_AsyncWrit";
            this.radioBtnFloat_AsyncWrit.Size = new System.Drawing.Size(53, 16);
            this.radioBtnFloat_AsyncWrit.TabIndex = 17;
            this.radioBtnFloat_AsyncWrit.TabStop = true;
            this.radioBtnFloat_AsyncWrit.Text = "Float";
            this.radioBtnFloat_AsyncWrit.UseVisualStyleBackColor = true;
            // 
            // radioBtnInt_AsyncWrite
            // 
            this.radioBtnInt_AsyncWrite.AutoSize = true;
            this.radioBtnInt_AsyncWrite.Location = new System.Drawing.Point(36, 441);
            this.radioBtnInt_AsyncWrite.Name = "radioBtnInt_AsyncWrite";
            this.radioBtnInt_AsyncWrite.Size = new System.Drawing.Size(41, 16);
            this.radioBtnInt_AsyncWrite.TabIndex = 16;
            this.radioBtnInt_AsyncWrite.TabStop = true;
            this.radioBtnInt_AsyncWrite.Text = "Int";
            this.radioBtnInt_AsyncWrite.UseVisualStyleBackColor = true;
            // 
            // textBoxTagValue_AsyncWrite
            // 
            this.textBoxTagValue_AsyncWrite.Location = new System.Drawing.Point(256, 403);
            this.textBoxTagValue_AsyncWrite.Name = "textBoxTagValue_AsyncWrite";
            this.textBoxTagValue_AsyncWrite.Size = new System.Drawing.Size(135, 21);
            this.textBoxTagValue_AsyncWrite.TabIndex = 15;
            // 
            // textBoxTagID_AsyncWrite
            // 
            this.textBoxTagID_AsyncWrite.Location = new System.Drawing.Point(96, 403);
            this.textBoxTagID_AsyncWrite.Name = "textBoxTagID_AsyncWrite";
            this.textBoxTagID_AsyncWrite.Size = new System.Drawing.Size(86, 21);
            this.textBoxTagID_AsyncWrite.TabIndex = 14;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(200, 405);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(47, 12);
            this.label14.TabIndex = 13;
            this.label14.Text = "变量值:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(37, 409);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 13;
            this.label13.Text = "变量ID：";
            // 
            // panelAllTab
            // 
            this.panelAllTab.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelAllTab.Location = new System.Drawing.Point(218, 65);
            this.panelAllTab.Name = "panelAllTab";
            this.panelAllTab.Size = new System.Drawing.Size(625, 533);
            this.panelAllTab.TabIndex = 23;
            // 
            // lineSliptTile
            // 
            this.lineSliptTile.BackColor = System.Drawing.Color.RoyalBlue;
            this.lineSliptTile.FlatAppearance.BorderSize = 0;
            this.lineSliptTile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lineSliptTile.Location = new System.Drawing.Point(-2, 62);
            this.lineSliptTile.Name = "lineSliptTile";
            this.lineSliptTile.Size = new System.Drawing.Size(845, 3);
            this.lineSliptTile.TabIndex = 24;
            this.lineSliptTile.UseVisualStyleBackColor = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("华文行楷", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.ForeColor = System.Drawing.Color.DarkMagenta;
            this.label11.Location = new System.Drawing.Point(329, 11);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(214, 51);
            this.label11.TabIndex = 25;
            this.label11.Text = "星河工控";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.RoyalBlue;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(-2, 601);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(845, 3);
            this.button1.TabIndex = 26;
            this.button1.UseVisualStyleBackColor = false;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.CornflowerBlue;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Location = new System.Drawing.Point(5, 433);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(210, 2);
            this.button2.TabIndex = 27;
            this.button2.UseVisualStyleBackColor = false;
            // 
            // timerSyncReadCycle
            // 
            this.timerSyncReadCycle.Tick += new System.EventHandler(this.timerSyncReadCycle_Tick);
            // 
            // timerSyncWriteCycle
            // 
            this.timerSyncWriteCycle.Tick += new System.EventHandler(this.timerSyncWriteCycle_Tick);
            // 
            // timerAsyncReadCycle
            // 
            this.timerAsyncReadCycle.Tick += new System.EventHandler(this.timerAsyncReadCycle_Tick);
            // 
            // timerAsyncWriteCycle
            // 
            this.timerAsyncWriteCycle.Tick += new System.EventHandler(this.timerAsyncWriteCycle_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(861, 606);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.lineSliptTile);
            this.Controls.Add(this.panelAllTab);
            this.Controls.Add(this.panelAsyncReadWrite);
            this.Controls.Add(this.panelSyncReadWrite);
            this.Controls.Add(this.panelSubscribe);
            this.Controls.Add(this.btnChangeToSyncReadWrite);
            this.Controls.Add(this.btnChangeToAsyncReadWrite);
            this.Controls.Add(this.btnChangeToSubscribe);
            this.Controls.Add(this.groupBoxIdConvert);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnTest);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "IOServer C# API Demo";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TagGridView)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxIdConvert.ResumeLayout(false);
            this.groupBoxIdConvert.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tagGridView_AsyncRead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagGridView_SyncRead)).EndInit();
            this.panelSubscribe.ResumeLayout(false);
            this.panelSubscribe.PerformLayout();
            this.panelSyncReadWrite.ResumeLayout(false);
            this.panelSyncReadWrite.PerformLayout();
            this.panelAsyncReadWrite.ResumeLayout(false);
            this.panelAsyncReadWrite.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Timer timerShowRefresh;
        private System.Windows.Forms.DataGridView TagGridView;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.Button lampConnect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timerStatusRefresh;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.TextBox textBoxIp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSubscribeAllTags;
        private System.Windows.Forms.TextBox textBoxTagsArray_Subscribe;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button removeSubscribeTag;
        private System.Windows.Forms.Button btnAddSubscribeTag;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBoxIdConvert;
        private System.Windows.Forms.TextBox textBoxIdNameConvert;
        private System.Windows.Forms.RadioButton radioBtnIdConvert;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnIdNameConvert;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton radioBtnNameConvert;
        private System.Windows.Forms.TextBox textBoxIdNameConvertResult;
        private System.Windows.Forms.DataGridView tagGridView_AsyncRead;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnAsyncRead;
        private System.Windows.Forms.TextBox textBoxTagsArray_AsyncRead;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnRegisterAsyncReadWrite;
        private System.Windows.Forms.Button btnAsyncWrite;
        private System.Windows.Forms.Button btnSyncRead;
        private System.Windows.Forms.DataGridView tagGridView_SyncRead;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnSyncWrite;
        private System.Windows.Forms.Button btnChangeToSubscribe;
        private System.Windows.Forms.Button btnChangeToAsyncReadWrite;
        private System.Windows.Forms.Button btnChangeToSyncReadWrite;
        private System.Windows.Forms.Panel panelSubscribe;
        private System.Windows.Forms.Panel panelSyncReadWrite;
        private System.Windows.Forms.Panel panelAsyncReadWrite;
        private System.Windows.Forms.Panel panelAllTab;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTagName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTagValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnQuality;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        private System.Windows.Forms.TextBox textBoxTagsArray_SyncRead;
        private System.Windows.Forms.Button lineSliptTile;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBoxTagID_AsyncWrite;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBoxTagValue_AsyncWrite;
        private System.Windows.Forms.RadioButton radioBtnString_AsyncWrite;
        private System.Windows.Forms.RadioButton radioBtnFloat_AsyncWrit;
        private System.Windows.Forms.RadioButton radioBtnInt_AsyncWrite;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxTagValue_SyncWrite;
        private System.Windows.Forms.TextBox textBoxTagId_SyncWrite;
        private System.Windows.Forms.RadioButton radioBtnString_SyncWrite;
        private System.Windows.Forms.RadioButton radioBtnFloat_SyncWrite;
        private System.Windows.Forms.RadioButton radioBtnInt_SyncWrite;
        private System.Windows.Forms.RadioButton radioBtnINT64_SyncWrite;
        private System.Windows.Forms.CheckBox checkBoxRedun;
        private System.Windows.Forms.TextBox TestboxRudunIP;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btnSyncReadCycle;
        private System.Windows.Forms.TextBox textBoxSyncReadInterval;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button btnSyncAddAllTags;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button btnSyncWriteCycle;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSyncTagName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSyncRead;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSyncTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSyncQuality;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSyncId;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox textBoxSyncWriteInterval;
        private System.Windows.Forms.Timer timerSyncReadCycle;
        private System.Windows.Forms.Timer timerSyncWriteCycle;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSyncName;
        private System.Windows.Forms.DataGridViewTextBoxColumn AsyncColumnValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAsyncTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAsyncQuality;
        private System.Windows.Forms.DataGridViewTextBoxColumn AsyncColumnId;
        private System.Windows.Forms.Button btnAsyncAddAllTags;
        private System.Windows.Forms.TextBox textBoxAsyncReadInterval;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button btnAsyncReadCycle;
        private System.Windows.Forms.Button btnAsyncWriteCycle;
        private System.Windows.Forms.TextBox textBoxAsyncWriteInterval;
        private System.Windows.Forms.Timer timerAsyncReadCycle;
        private System.Windows.Forms.Timer timerAsyncWriteCycle;
    }
}
