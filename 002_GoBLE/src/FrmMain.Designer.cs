namespace GoBLE
{
    partial class FrmMain
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.Btn_Scan = new System.Windows.Forms.Button();
            this.Grp_Send = new System.Windows.Forms.GroupBox();
            this.Txt_Send = new System.Windows.Forms.TextBox();
            this.Pnl_Send = new System.Windows.Forms.Panel();
            this.Num_Timeout = new System.Windows.Forms.NumericUpDown();
            this.Lbl_Timeout = new System.Windows.Forms.Label();
            this.Btn_SendFile = new System.Windows.Forms.Button();
            this.Btn_Send = new System.Windows.Forms.Button();
            this.Cbo_Cmd = new System.Windows.Forms.ComboBox();
            this.Btn_Clear = new System.Windows.Forms.Button();
            this.Txt_Reply = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.Lbl_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.Grp_BleDevice = new System.Windows.Forms.GroupBox();
            this.Grid_BLE = new System.Windows.Forms.DataGridView();
            this.Col_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_MAC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_RSSI = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_BleAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.Txt_DevInfo = new System.Windows.Forms.TextBox();
            this.Pnl_Scan = new System.Windows.Forms.Panel();
            this.Btn_Select = new System.Windows.Forms.Button();
            this.Grp_Reply = new System.Windows.Forms.GroupBox();
            this.Pnl_Select_BLE = new System.Windows.Forms.Panel();
            this.Grp_SelectBLE = new System.Windows.Forms.GroupBox();
            this.Lbl_Select_BLE = new System.Windows.Forms.Label();
            this.TabCtrl = new System.Windows.Forms.TabControl();
            this.Tab_Scan = new System.Windows.Forms.TabPage();
            this.Tab_Terminal = new System.Windows.Forms.TabPage();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.Tab_Service = new System.Windows.Forms.TabPage();
            this.Grp_Config = new System.Windows.Forms.GroupBox();
            this.Num_Port = new System.Windows.Forms.NumericUpDown();
            this.Lbl_ListenPort = new System.Windows.Forms.Label();
            this.Grp_Execute = new System.Windows.Forms.GroupBox();
            this.Lbl_Status_Start_Info = new System.Windows.Forms.Label();
            this.Btn_Stop = new System.Windows.Forms.Button();
            this.Btn_Start = new System.Windows.Forms.Button();
            this.Lbl_Status_Start = new System.Windows.Forms.Label();
            this.Grp_Install = new System.Windows.Forms.GroupBox();
            this.Lbl_Status_Install_Info = new System.Windows.Forms.Label();
            this.Btn_Uninstall = new System.Windows.Forms.Button();
            this.Btn_Install = new System.Windows.Forms.Button();
            this.Lbl_Status_Install = new System.Windows.Forms.Label();
            this.Tab_Log = new System.Windows.Forms.TabPage();
            this.Grp_Log = new System.Windows.Forms.GroupBox();
            this.Btn_LogPath = new System.Windows.Forms.Button();
            this.Chk_LogEnalbe = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mi_Lang = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Pic = new System.Windows.Forms.PictureBox();
            this.Lbl_ScanTimeout = new System.Windows.Forms.Label();
            this.Num_ScanTimeout = new System.Windows.Forms.NumericUpDown();
            this.Grp_Send.SuspendLayout();
            this.Pnl_Send.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Num_Timeout)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.Grp_BleDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_BLE)).BeginInit();
            this.Pnl_Scan.SuspendLayout();
            this.Grp_Reply.SuspendLayout();
            this.Pnl_Select_BLE.SuspendLayout();
            this.Grp_SelectBLE.SuspendLayout();
            this.TabCtrl.SuspendLayout();
            this.Tab_Scan.SuspendLayout();
            this.Tab_Terminal.SuspendLayout();
            this.Tab_Service.SuspendLayout();
            this.Grp_Config.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Num_Port)).BeginInit();
            this.Grp_Execute.SuspendLayout();
            this.Grp_Install.SuspendLayout();
            this.Tab_Log.SuspendLayout();
            this.Grp_Log.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Pic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Num_ScanTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // Btn_Scan
            // 
            this.Btn_Scan.Dock = System.Windows.Forms.DockStyle.Left;
            this.Btn_Scan.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Btn_Scan.Location = new System.Drawing.Point(0, 0);
            this.Btn_Scan.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_Scan.Name = "Btn_Scan";
            this.Btn_Scan.Size = new System.Drawing.Size(100, 31);
            this.Btn_Scan.TabIndex = 0;
            this.Btn_Scan.Text = "Scan";
            this.Btn_Scan.UseVisualStyleBackColor = true;
            this.Btn_Scan.Click += new System.EventHandler(this.Btn_Scan_Click);
            // 
            // Grp_Send
            // 
            this.Grp_Send.Controls.Add(this.Txt_Send);
            this.Grp_Send.Controls.Add(this.Pnl_Send);
            this.Grp_Send.Controls.Add(this.Cbo_Cmd);
            this.Grp_Send.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grp_Send.Location = new System.Drawing.Point(3, 3);
            this.Grp_Send.Margin = new System.Windows.Forms.Padding(4);
            this.Grp_Send.Name = "Grp_Send";
            this.Grp_Send.Padding = new System.Windows.Forms.Padding(4);
            this.Grp_Send.Size = new System.Drawing.Size(564, 169);
            this.Grp_Send.TabIndex = 5;
            this.Grp_Send.TabStop = false;
            this.Grp_Send.Text = "Send";
            // 
            // Txt_Send
            // 
            this.Txt_Send.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Txt_Send.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Txt_Send.Location = new System.Drawing.Point(4, 46);
            this.Txt_Send.Margin = new System.Windows.Forms.Padding(4);
            this.Txt_Send.Multiline = true;
            this.Txt_Send.Name = "Txt_Send";
            this.Txt_Send.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Txt_Send.Size = new System.Drawing.Size(556, 88);
            this.Txt_Send.TabIndex = 7;
            this.Txt_Send.Text = "~B";
            // 
            // Pnl_Send
            // 
            this.Pnl_Send.Controls.Add(this.Num_Timeout);
            this.Pnl_Send.Controls.Add(this.Lbl_Timeout);
            this.Pnl_Send.Controls.Add(this.Btn_SendFile);
            this.Pnl_Send.Controls.Add(this.Btn_Send);
            this.Pnl_Send.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Pnl_Send.Location = new System.Drawing.Point(4, 134);
            this.Pnl_Send.Name = "Pnl_Send";
            this.Pnl_Send.Size = new System.Drawing.Size(556, 31);
            this.Pnl_Send.TabIndex = 15;
            // 
            // Num_Timeout
            // 
            this.Num_Timeout.Location = new System.Drawing.Point(309, 4);
            this.Num_Timeout.Name = "Num_Timeout";
            this.Num_Timeout.Size = new System.Drawing.Size(49, 22);
            this.Num_Timeout.TabIndex = 16;
            this.Num_Timeout.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // Lbl_Timeout
            // 
            this.Lbl_Timeout.AutoSize = true;
            this.Lbl_Timeout.Location = new System.Drawing.Point(213, 7);
            this.Lbl_Timeout.Name = "Lbl_Timeout";
            this.Lbl_Timeout.Size = new System.Drawing.Size(89, 16);
            this.Lbl_Timeout.TabIndex = 15;
            this.Lbl_Timeout.Text = "Timeout (sec)";
            // 
            // Btn_SendFile
            // 
            this.Btn_SendFile.Dock = System.Windows.Forms.DockStyle.Left;
            this.Btn_SendFile.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Btn_SendFile.Location = new System.Drawing.Point(100, 0);
            this.Btn_SendFile.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_SendFile.Name = "Btn_SendFile";
            this.Btn_SendFile.Size = new System.Drawing.Size(100, 31);
            this.Btn_SendFile.TabIndex = 14;
            this.Btn_SendFile.Text = "Send File";
            this.Btn_SendFile.UseVisualStyleBackColor = true;
            this.Btn_SendFile.Click += new System.EventHandler(this.btn_SendFile_Click);
            // 
            // Btn_Send
            // 
            this.Btn_Send.Dock = System.Windows.Forms.DockStyle.Left;
            this.Btn_Send.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Btn_Send.Location = new System.Drawing.Point(0, 0);
            this.Btn_Send.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_Send.Name = "Btn_Send";
            this.Btn_Send.Size = new System.Drawing.Size(100, 31);
            this.Btn_Send.TabIndex = 8;
            this.Btn_Send.Text = "Write";
            this.Btn_Send.UseVisualStyleBackColor = true;
            this.Btn_Send.Click += new System.EventHandler(this.Btn_Send_Click);
            // 
            // Cbo_Cmd
            // 
            this.Cbo_Cmd.Dock = System.Windows.Forms.DockStyle.Top;
            this.Cbo_Cmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cbo_Cmd.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Cbo_Cmd.FormattingEnabled = true;
            this.Cbo_Cmd.Items.AddRange(new object[] {
            "~B",
            "~S,CHECK",
            "~Z",
            "^XGET,CONFIG"});
            this.Cbo_Cmd.Location = new System.Drawing.Point(4, 19);
            this.Cbo_Cmd.Margin = new System.Windows.Forms.Padding(4);
            this.Cbo_Cmd.Name = "Cbo_Cmd";
            this.Cbo_Cmd.Size = new System.Drawing.Size(556, 27);
            this.Cbo_Cmd.TabIndex = 12;
            this.Cbo_Cmd.SelectedIndexChanged += new System.EventHandler(this.Cbo_Cmd_SelectedIndexChanged);
            // 
            // Btn_Clear
            // 
            this.Btn_Clear.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Btn_Clear.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Btn_Clear.Location = new System.Drawing.Point(3, 200);
            this.Btn_Clear.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_Clear.Name = "Btn_Clear";
            this.Btn_Clear.Size = new System.Drawing.Size(558, 31);
            this.Btn_Clear.TabIndex = 11;
            this.Btn_Clear.Text = "Clear";
            this.Btn_Clear.UseVisualStyleBackColor = true;
            this.Btn_Clear.Click += new System.EventHandler(this.Btn_Clear_Click);
            // 
            // Txt_Reply
            // 
            this.Txt_Reply.BackColor = System.Drawing.SystemColors.Info;
            this.Txt_Reply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Txt_Reply.Location = new System.Drawing.Point(3, 18);
            this.Txt_Reply.Margin = new System.Windows.Forms.Padding(4);
            this.Txt_Reply.Multiline = true;
            this.Txt_Reply.Name = "Txt_Reply";
            this.Txt_Reply.ReadOnly = true;
            this.Txt_Reply.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Txt_Reply.Size = new System.Drawing.Size(558, 182);
            this.Txt_Reply.TabIndex = 6;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Lbl_Status});
            this.statusStrip1.Location = new System.Drawing.Point(0, 497);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip1.Size = new System.Drawing.Size(578, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "AppStatusStrip";
            // 
            // Lbl_Status
            // 
            this.Lbl_Status.Name = "Lbl_Status";
            this.Lbl_Status.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.Lbl_Status.Size = new System.Drawing.Size(8, 17);
            // 
            // Grp_BleDevice
            // 
            this.Grp_BleDevice.Controls.Add(this.Grid_BLE);
            this.Grp_BleDevice.Controls.Add(this.splitter2);
            this.Grp_BleDevice.Controls.Add(this.Txt_DevInfo);
            this.Grp_BleDevice.Controls.Add(this.Pnl_Scan);
            this.Grp_BleDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grp_BleDevice.Location = new System.Drawing.Point(3, 3);
            this.Grp_BleDevice.Name = "Grp_BleDevice";
            this.Grp_BleDevice.Size = new System.Drawing.Size(564, 403);
            this.Grp_BleDevice.TabIndex = 8;
            this.Grp_BleDevice.TabStop = false;
            this.Grp_BleDevice.Text = "BLE Device List";
            // 
            // Grid_BLE
            // 
            this.Grid_BLE.AllowUserToAddRows = false;
            this.Grid_BLE.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid_BLE.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Name,
            this.Col_MAC,
            this.Col_RSSI,
            this.Col_BleAddr});
            this.Grid_BLE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid_BLE.Location = new System.Drawing.Point(3, 18);
            this.Grid_BLE.Name = "Grid_BLE";
            this.Grid_BLE.RowTemplate.Height = 24;
            this.Grid_BLE.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid_BLE.Size = new System.Drawing.Size(558, 219);
            this.Grid_BLE.TabIndex = 8;
            this.Grid_BLE.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_BLE_CellClick);
            // 
            // Col_Name
            // 
            this.Col_Name.HeaderText = "Local Name";
            this.Col_Name.Name = "Col_Name";
            this.Col_Name.ReadOnly = true;
            this.Col_Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_Name.Width = 160;
            // 
            // Col_MAC
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Col_MAC.DefaultCellStyle = dataGridViewCellStyle1;
            this.Col_MAC.HeaderText = "Mac Address";
            this.Col_MAC.Name = "Col_MAC";
            this.Col_MAC.ReadOnly = true;
            this.Col_MAC.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_MAC.Width = 130;
            // 
            // Col_RSSI
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Col_RSSI.DefaultCellStyle = dataGridViewCellStyle2;
            this.Col_RSSI.HeaderText = "RSSI";
            this.Col_RSSI.Name = "Col_RSSI";
            this.Col_RSSI.ReadOnly = true;
            this.Col_RSSI.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_RSSI.Width = 80;
            // 
            // Col_BleAddr
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Col_BleAddr.DefaultCellStyle = dataGridViewCellStyle3;
            this.Col_BleAddr.HeaderText = "BLE Address";
            this.Col_BleAddr.Name = "Col_BleAddr";
            this.Col_BleAddr.ReadOnly = true;
            this.Col_BleAddr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_BleAddr.Width = 120;
            // 
            // splitter2
            // 
            this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(3, 237);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(558, 8);
            this.splitter2.TabIndex = 11;
            this.splitter2.TabStop = false;
            // 
            // Txt_DevInfo
            // 
            this.Txt_DevInfo.BackColor = System.Drawing.SystemColors.Info;
            this.Txt_DevInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Txt_DevInfo.Location = new System.Drawing.Point(3, 245);
            this.Txt_DevInfo.Margin = new System.Windows.Forms.Padding(4);
            this.Txt_DevInfo.Multiline = true;
            this.Txt_DevInfo.Name = "Txt_DevInfo";
            this.Txt_DevInfo.ReadOnly = true;
            this.Txt_DevInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Txt_DevInfo.Size = new System.Drawing.Size(558, 124);
            this.Txt_DevInfo.TabIndex = 7;
            // 
            // Pnl_Scan
            // 
            this.Pnl_Scan.Controls.Add(this.Num_ScanTimeout);
            this.Pnl_Scan.Controls.Add(this.Lbl_ScanTimeout);
            this.Pnl_Scan.Controls.Add(this.Btn_Select);
            this.Pnl_Scan.Controls.Add(this.Btn_Scan);
            this.Pnl_Scan.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Pnl_Scan.Location = new System.Drawing.Point(3, 369);
            this.Pnl_Scan.Name = "Pnl_Scan";
            this.Pnl_Scan.Size = new System.Drawing.Size(558, 31);
            this.Pnl_Scan.TabIndex = 10;
            // 
            // Btn_Select
            // 
            this.Btn_Select.Dock = System.Windows.Forms.DockStyle.Left;
            this.Btn_Select.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Btn_Select.Location = new System.Drawing.Point(100, 0);
            this.Btn_Select.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_Select.Name = "Btn_Select";
            this.Btn_Select.Size = new System.Drawing.Size(100, 31);
            this.Btn_Select.TabIndex = 9;
            this.Btn_Select.Text = "Select";
            this.Btn_Select.UseVisualStyleBackColor = true;
            this.Btn_Select.Click += new System.EventHandler(this.Btn_Select_Click);
            // 
            // Grp_Reply
            // 
            this.Grp_Reply.Controls.Add(this.Txt_Reply);
            this.Grp_Reply.Controls.Add(this.Btn_Clear);
            this.Grp_Reply.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Grp_Reply.Location = new System.Drawing.Point(3, 172);
            this.Grp_Reply.Name = "Grp_Reply";
            this.Grp_Reply.Size = new System.Drawing.Size(564, 234);
            this.Grp_Reply.TabIndex = 10;
            this.Grp_Reply.TabStop = false;
            this.Grp_Reply.Text = "Response";
            // 
            // Pnl_Select_BLE
            // 
            this.Pnl_Select_BLE.BackColor = System.Drawing.SystemColors.Control;
            this.Pnl_Select_BLE.Controls.Add(this.Grp_SelectBLE);
            this.Pnl_Select_BLE.Dock = System.Windows.Forms.DockStyle.Top;
            this.Pnl_Select_BLE.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Pnl_Select_BLE.ForeColor = System.Drawing.Color.Black;
            this.Pnl_Select_BLE.Location = new System.Drawing.Point(0, 0);
            this.Pnl_Select_BLE.Name = "Pnl_Select_BLE";
            this.Pnl_Select_BLE.Size = new System.Drawing.Size(578, 59);
            this.Pnl_Select_BLE.TabIndex = 11;
            // 
            // Grp_SelectBLE
            // 
            this.Grp_SelectBLE.Controls.Add(this.Lbl_Select_BLE);
            this.Grp_SelectBLE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grp_SelectBLE.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Grp_SelectBLE.Location = new System.Drawing.Point(0, 0);
            this.Grp_SelectBLE.Name = "Grp_SelectBLE";
            this.Grp_SelectBLE.Size = new System.Drawing.Size(578, 59);
            this.Grp_SelectBLE.TabIndex = 0;
            this.Grp_SelectBLE.TabStop = false;
            this.Grp_SelectBLE.Text = "Selected BLE Device";
            // 
            // Lbl_Select_BLE
            // 
            this.Lbl_Select_BLE.Dock = System.Windows.Forms.DockStyle.Top;
            this.Lbl_Select_BLE.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_Select_BLE.ForeColor = System.Drawing.Color.Maroon;
            this.Lbl_Select_BLE.Location = new System.Drawing.Point(3, 18);
            this.Lbl_Select_BLE.Name = "Lbl_Select_BLE";
            this.Lbl_Select_BLE.Size = new System.Drawing.Size(572, 30);
            this.Lbl_Select_BLE.TabIndex = 0;
            this.Lbl_Select_BLE.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TabCtrl
            // 
            this.TabCtrl.Controls.Add(this.Tab_Scan);
            this.TabCtrl.Controls.Add(this.Tab_Terminal);
            this.TabCtrl.Controls.Add(this.Tab_Service);
            this.TabCtrl.Controls.Add(this.Tab_Log);
            this.TabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabCtrl.Location = new System.Drawing.Point(0, 59);
            this.TabCtrl.Name = "TabCtrl";
            this.TabCtrl.SelectedIndex = 0;
            this.TabCtrl.Size = new System.Drawing.Size(578, 438);
            this.TabCtrl.TabIndex = 13;
            // 
            // Tab_Scan
            // 
            this.Tab_Scan.Controls.Add(this.Grp_BleDevice);
            this.Tab_Scan.Location = new System.Drawing.Point(4, 25);
            this.Tab_Scan.Name = "Tab_Scan";
            this.Tab_Scan.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_Scan.Size = new System.Drawing.Size(570, 409);
            this.Tab_Scan.TabIndex = 0;
            this.Tab_Scan.Text = "Scan";
            this.Tab_Scan.UseVisualStyleBackColor = true;
            // 
            // Tab_Terminal
            // 
            this.Tab_Terminal.Controls.Add(this.splitter1);
            this.Tab_Terminal.Controls.Add(this.Grp_Send);
            this.Tab_Terminal.Controls.Add(this.Grp_Reply);
            this.Tab_Terminal.Location = new System.Drawing.Point(4, 25);
            this.Tab_Terminal.Name = "Tab_Terminal";
            this.Tab_Terminal.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_Terminal.Size = new System.Drawing.Size(570, 409);
            this.Tab_Terminal.TabIndex = 1;
            this.Tab_Terminal.Text = "Terminal";
            this.Tab_Terminal.UseVisualStyleBackColor = true;
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(3, 164);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(564, 8);
            this.splitter1.TabIndex = 12;
            this.splitter1.TabStop = false;
            // 
            // Tab_Service
            // 
            this.Tab_Service.Controls.Add(this.Grp_Config);
            this.Tab_Service.Controls.Add(this.Grp_Execute);
            this.Tab_Service.Controls.Add(this.Grp_Install);
            this.Tab_Service.Location = new System.Drawing.Point(4, 25);
            this.Tab_Service.Name = "Tab_Service";
            this.Tab_Service.Size = new System.Drawing.Size(570, 409);
            this.Tab_Service.TabIndex = 2;
            this.Tab_Service.Text = "Service";
            this.Tab_Service.UseVisualStyleBackColor = true;
            // 
            // Grp_Config
            // 
            this.Grp_Config.Controls.Add(this.Num_Port);
            this.Grp_Config.Controls.Add(this.Lbl_ListenPort);
            this.Grp_Config.Location = new System.Drawing.Point(18, 178);
            this.Grp_Config.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Grp_Config.Name = "Grp_Config";
            this.Grp_Config.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Grp_Config.Size = new System.Drawing.Size(534, 81);
            this.Grp_Config.TabIndex = 3;
            this.Grp_Config.TabStop = false;
            this.Grp_Config.Text = "Configuration";
            // 
            // Num_Port
            // 
            this.Num_Port.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Num_Port.Location = new System.Drawing.Point(131, 35);
            this.Num_Port.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.Num_Port.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.Num_Port.Name = "Num_Port";
            this.Num_Port.Size = new System.Drawing.Size(369, 22);
            this.Num_Port.TabIndex = 1;
            this.Num_Port.Value = new decimal(new int[] {
            9100,
            0,
            0,
            0});
            // 
            // Lbl_ListenPort
            // 
            this.Lbl_ListenPort.AutoSize = true;
            this.Lbl_ListenPort.Location = new System.Drawing.Point(27, 38);
            this.Lbl_ListenPort.Name = "Lbl_ListenPort";
            this.Lbl_ListenPort.Size = new System.Drawing.Size(61, 16);
            this.Lbl_ListenPort.TabIndex = 0;
            this.Lbl_ListenPort.Text = "TCP Port";
            // 
            // Grp_Execute
            // 
            this.Grp_Execute.Controls.Add(this.Lbl_Status_Start_Info);
            this.Grp_Execute.Controls.Add(this.Btn_Stop);
            this.Grp_Execute.Controls.Add(this.Btn_Start);
            this.Grp_Execute.Controls.Add(this.Lbl_Status_Start);
            this.Grp_Execute.Location = new System.Drawing.Point(292, 14);
            this.Grp_Execute.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Grp_Execute.Name = "Grp_Execute";
            this.Grp_Execute.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Grp_Execute.Size = new System.Drawing.Size(260, 154);
            this.Grp_Execute.TabIndex = 2;
            this.Grp_Execute.TabStop = false;
            this.Grp_Execute.Text = " Execution Status ";
            // 
            // Lbl_Status_Start_Info
            // 
            this.Lbl_Status_Start_Info.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Lbl_Status_Start_Info.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Lbl_Status_Start_Info.Location = new System.Drawing.Point(89, 35);
            this.Lbl_Status_Start_Info.Name = "Lbl_Status_Start_Info";
            this.Lbl_Status_Start_Info.Size = new System.Drawing.Size(137, 26);
            this.Lbl_Status_Start_Info.TabIndex = 5;
            this.Lbl_Status_Start_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Btn_Stop
            // 
            this.Btn_Stop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_Stop.Location = new System.Drawing.Point(89, 104);
            this.Btn_Stop.Name = "Btn_Stop";
            this.Btn_Stop.Size = new System.Drawing.Size(137, 31);
            this.Btn_Stop.TabIndex = 3;
            this.Btn_Stop.Text = "Stop Service";
            this.Btn_Stop.UseVisualStyleBackColor = true;
            this.Btn_Stop.Click += new System.EventHandler(this.Btn_Stop_Click);
            // 
            // Btn_Start
            // 
            this.Btn_Start.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_Start.Location = new System.Drawing.Point(89, 67);
            this.Btn_Start.Name = "Btn_Start";
            this.Btn_Start.Size = new System.Drawing.Size(137, 31);
            this.Btn_Start.TabIndex = 2;
            this.Btn_Start.Text = "Start Service";
            this.Btn_Start.UseVisualStyleBackColor = true;
            this.Btn_Start.Click += new System.EventHandler(this.Btn_Start_Click);
            // 
            // Lbl_Status_Start
            // 
            this.Lbl_Status_Start.AutoSize = true;
            this.Lbl_Status_Start.Location = new System.Drawing.Point(27, 38);
            this.Lbl_Status_Start.Name = "Lbl_Status_Start";
            this.Lbl_Status_Start.Size = new System.Drawing.Size(44, 16);
            this.Lbl_Status_Start.TabIndex = 0;
            this.Lbl_Status_Start.Text = "Status";
            // 
            // Grp_Install
            // 
            this.Grp_Install.Controls.Add(this.Lbl_Status_Install_Info);
            this.Grp_Install.Controls.Add(this.Btn_Uninstall);
            this.Grp_Install.Controls.Add(this.Btn_Install);
            this.Grp_Install.Controls.Add(this.Lbl_Status_Install);
            this.Grp_Install.Location = new System.Drawing.Point(18, 14);
            this.Grp_Install.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Grp_Install.Name = "Grp_Install";
            this.Grp_Install.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Grp_Install.Size = new System.Drawing.Size(260, 154);
            this.Grp_Install.TabIndex = 1;
            this.Grp_Install.TabStop = false;
            this.Grp_Install.Text = " Installation Status ";
            // 
            // Lbl_Status_Install_Info
            // 
            this.Lbl_Status_Install_Info.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Lbl_Status_Install_Info.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Lbl_Status_Install_Info.Location = new System.Drawing.Point(89, 35);
            this.Lbl_Status_Install_Info.Name = "Lbl_Status_Install_Info";
            this.Lbl_Status_Install_Info.Size = new System.Drawing.Size(137, 26);
            this.Lbl_Status_Install_Info.TabIndex = 4;
            this.Lbl_Status_Install_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Btn_Uninstall
            // 
            this.Btn_Uninstall.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_Uninstall.Location = new System.Drawing.Point(89, 104);
            this.Btn_Uninstall.Name = "Btn_Uninstall";
            this.Btn_Uninstall.Size = new System.Drawing.Size(137, 31);
            this.Btn_Uninstall.TabIndex = 3;
            this.Btn_Uninstall.Text = "Uninstall Service";
            this.Btn_Uninstall.UseVisualStyleBackColor = true;
            this.Btn_Uninstall.Click += new System.EventHandler(this.Btn_Uninstall_Click);
            // 
            // Btn_Install
            // 
            this.Btn_Install.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_Install.Location = new System.Drawing.Point(89, 67);
            this.Btn_Install.Name = "Btn_Install";
            this.Btn_Install.Size = new System.Drawing.Size(137, 31);
            this.Btn_Install.TabIndex = 2;
            this.Btn_Install.Text = "Install Service";
            this.Btn_Install.UseVisualStyleBackColor = true;
            this.Btn_Install.Click += new System.EventHandler(this.Btn_Install_Click);
            // 
            // Lbl_Status_Install
            // 
            this.Lbl_Status_Install.AutoSize = true;
            this.Lbl_Status_Install.Location = new System.Drawing.Point(27, 38);
            this.Lbl_Status_Install.Name = "Lbl_Status_Install";
            this.Lbl_Status_Install.Size = new System.Drawing.Size(44, 16);
            this.Lbl_Status_Install.TabIndex = 0;
            this.Lbl_Status_Install.Text = "Status";
            // 
            // Tab_Log
            // 
            this.Tab_Log.Controls.Add(this.Grp_Log);
            this.Tab_Log.Location = new System.Drawing.Point(4, 25);
            this.Tab_Log.Name = "Tab_Log";
            this.Tab_Log.Size = new System.Drawing.Size(570, 409);
            this.Tab_Log.TabIndex = 3;
            this.Tab_Log.Text = "Log";
            this.Tab_Log.UseVisualStyleBackColor = true;
            // 
            // Grp_Log
            // 
            this.Grp_Log.Controls.Add(this.Btn_LogPath);
            this.Grp_Log.Controls.Add(this.Chk_LogEnalbe);
            this.Grp_Log.Location = new System.Drawing.Point(18, 14);
            this.Grp_Log.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Grp_Log.Name = "Grp_Log";
            this.Grp_Log.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Grp_Log.Size = new System.Drawing.Size(534, 126);
            this.Grp_Log.TabIndex = 4;
            this.Grp_Log.TabStop = false;
            this.Grp_Log.Text = "Log Setting";
            // 
            // Btn_LogPath
            // 
            this.Btn_LogPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_LogPath.Location = new System.Drawing.Point(24, 72);
            this.Btn_LogPath.Name = "Btn_LogPath";
            this.Btn_LogPath.Size = new System.Drawing.Size(486, 34);
            this.Btn_LogPath.TabIndex = 3;
            this.Btn_LogPath.Text = "Log Path";
            this.Btn_LogPath.UseVisualStyleBackColor = true;
            this.Btn_LogPath.Click += new System.EventHandler(this.Btn_LogPath_Click);
            // 
            // Chk_LogEnalbe
            // 
            this.Chk_LogEnalbe.AutoSize = true;
            this.Chk_LogEnalbe.Location = new System.Drawing.Point(28, 38);
            this.Chk_LogEnalbe.Name = "Chk_LogEnalbe";
            this.Chk_LogEnalbe.Size = new System.Drawing.Size(69, 20);
            this.Chk_LogEnalbe.TabIndex = 2;
            this.Chk_LogEnalbe.Text = "Enalbe";
            this.Chk_LogEnalbe.UseVisualStyleBackColor = true;
            this.Chk_LogEnalbe.CheckedChanged += new System.EventHandler(this.Chk_LogEnalbe_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_Lang,
            this.mi_Help});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(578, 24);
            this.menuStrip1.TabIndex = 14;
            this.menuStrip1.Text = "Menu";
            this.menuStrip1.Visible = false;
            // 
            // mi_Lang
            // 
            this.mi_Lang.Name = "mi_Lang";
            this.mi_Lang.Size = new System.Drawing.Size(76, 20);
            this.mi_Lang.Text = "Language";
            // 
            // mi_Help
            // 
            this.mi_Help.Name = "mi_Help";
            this.mi_Help.Size = new System.Drawing.Size(46, 20);
            this.mi_Help.Text = "Help";
            // 
            // Pic
            // 
            this.Pic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Pic.BackgroundImage = global::GoBLE.Properties.Resources.GallaRex_Logo;
            this.Pic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Pic.Location = new System.Drawing.Point(477, 61);
            this.Pic.Name = "Pic";
            this.Pic.Size = new System.Drawing.Size(95, 20);
            this.Pic.TabIndex = 15;
            this.Pic.TabStop = false;
            // 
            // Lbl_ScanTimeout
            // 
            this.Lbl_ScanTimeout.AutoSize = true;
            this.Lbl_ScanTimeout.Location = new System.Drawing.Point(217, 8);
            this.Lbl_ScanTimeout.Name = "Lbl_ScanTimeout";
            this.Lbl_ScanTimeout.Size = new System.Drawing.Size(123, 16);
            this.Lbl_ScanTimeout.TabIndex = 10;
            this.Lbl_ScanTimeout.Text = "Scan Timeout (sec)";
            // 
            // Num_ScanTimeout
            // 
            this.Num_ScanTimeout.Location = new System.Drawing.Point(356, 5);
            this.Num_ScanTimeout.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.Num_ScanTimeout.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.Num_ScanTimeout.Name = "Num_ScanTimeout";
            this.Num_ScanTimeout.Size = new System.Drawing.Size(120, 22);
            this.Num_ScanTimeout.TabIndex = 11;
            this.Num_ScanTimeout.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 519);
            this.Controls.Add(this.Pic);
            this.Controls.Add(this.TabCtrl);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.Pnl_Select_BLE);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GoBLE - TCP 9100 to BLE";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Grp_Send.ResumeLayout(false);
            this.Grp_Send.PerformLayout();
            this.Pnl_Send.ResumeLayout(false);
            this.Pnl_Send.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Num_Timeout)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.Grp_BleDevice.ResumeLayout(false);
            this.Grp_BleDevice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_BLE)).EndInit();
            this.Pnl_Scan.ResumeLayout(false);
            this.Pnl_Scan.PerformLayout();
            this.Grp_Reply.ResumeLayout(false);
            this.Grp_Reply.PerformLayout();
            this.Pnl_Select_BLE.ResumeLayout(false);
            this.Grp_SelectBLE.ResumeLayout(false);
            this.TabCtrl.ResumeLayout(false);
            this.Tab_Scan.ResumeLayout(false);
            this.Tab_Terminal.ResumeLayout(false);
            this.Tab_Service.ResumeLayout(false);
            this.Grp_Config.ResumeLayout(false);
            this.Grp_Config.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Num_Port)).EndInit();
            this.Grp_Execute.ResumeLayout(false);
            this.Grp_Execute.PerformLayout();
            this.Grp_Install.ResumeLayout(false);
            this.Grp_Install.PerformLayout();
            this.Tab_Log.ResumeLayout(false);
            this.Grp_Log.ResumeLayout(false);
            this.Grp_Log.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Pic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Num_ScanTimeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button Btn_Scan;
        private System.Windows.Forms.GroupBox Grp_Send;
        private System.Windows.Forms.TextBox Txt_Reply;
        private System.Windows.Forms.Button Btn_Send;
        private System.Windows.Forms.TextBox Txt_Send;
        private System.Windows.Forms.Button Btn_Clear;
        private System.Windows.Forms.ComboBox Cbo_Cmd;
        private System.Windows.Forms.Button Btn_SendFile;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel Lbl_Status;
        private System.Windows.Forms.GroupBox Grp_BleDevice;
        private System.Windows.Forms.TextBox Txt_DevInfo;
        private System.Windows.Forms.DataGridView Grid_BLE;
        private System.Windows.Forms.GroupBox Grp_Reply;
        private System.Windows.Forms.Panel Pnl_Send;
        private System.Windows.Forms.NumericUpDown Num_Timeout;
        private System.Windows.Forms.Label Lbl_Timeout;
        private System.Windows.Forms.Panel Pnl_Select_BLE;
        private System.Windows.Forms.Button Btn_Select;
        private System.Windows.Forms.GroupBox Grp_SelectBLE;
        private System.Windows.Forms.Label Lbl_Select_BLE;
        private System.Windows.Forms.Panel Pnl_Scan;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.TabControl TabCtrl;
        private System.Windows.Forms.TabPage Tab_Scan;
        private System.Windows.Forms.TabPage Tab_Terminal;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TabPage Tab_Service;
        private System.Windows.Forms.GroupBox Grp_Config;
        private System.Windows.Forms.NumericUpDown Num_Port;
        private System.Windows.Forms.Label Lbl_ListenPort;
        private System.Windows.Forms.GroupBox Grp_Execute;
        private System.Windows.Forms.Label Lbl_Status_Start_Info;
        private System.Windows.Forms.Button Btn_Stop;
        private System.Windows.Forms.Button Btn_Start;
        private System.Windows.Forms.Label Lbl_Status_Start;
        private System.Windows.Forms.GroupBox Grp_Install;
        private System.Windows.Forms.Label Lbl_Status_Install_Info;
        private System.Windows.Forms.Button Btn_Uninstall;
        private System.Windows.Forms.Button Btn_Install;
        private System.Windows.Forms.Label Lbl_Status_Install;
        private System.Windows.Forms.TabPage Tab_Log;
        private System.Windows.Forms.GroupBox Grp_Log;
        private System.Windows.Forms.CheckBox Chk_LogEnalbe;
        private System.Windows.Forms.Button Btn_LogPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_MAC;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_RSSI;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_BleAddr;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mi_Lang;
        private System.Windows.Forms.ToolStripMenuItem mi_Help;
        private System.Windows.Forms.PictureBox Pic;
        private System.Windows.Forms.NumericUpDown Num_ScanTimeout;
        private System.Windows.Forms.Label Lbl_ScanTimeout;
    }
}
