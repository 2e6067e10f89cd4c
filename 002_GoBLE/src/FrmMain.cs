/*
 * Provides the desktop window for choosing a Bluetooth LE printer, testing it, and managing the
 * background service that forwards TCP print data to it. Scanning fills the grid through the
 * BLEScan event, and Select checks the chosen row with a firmware query before saving it to the
 * shared INI file. Terminal sends and file sends reuse the single BLECtrl instance, connecting and
 * disconnecting around each transfer. Incoming BLE data always arrives through BLE_ReadCallBack on
 * the UI thread, and the bRead flag decides whether it feeds the firmware check or the reply log.
 * Service buttons wrap ServiceControl calls and then redraw the status labels that other handlers
 * compare against.
 */
using System;
using System.Windows.Forms;
using System.IO;
using LibBLE;
using System.Threading.Tasks;
using LibFunc;
using System.Reflection;

namespace GoBLE
{
    public partial class FrmMain : Form
    {
        bool bClose = false;
        /// <summary>
        /// While true, incoming BLE text is collected into ReadData for Btn_Select_Click's firmware
        /// check instead of being written to the reply box.
        /// </summary>
        bool bRead = false;
        /// <summary>
        /// The one connection object shared by Select, Write and Send File. Its ReadCallBack is
        /// subscribed once, in the constructor, so replies are never handled twice.
        /// </summary>
        BLECtrl BLE = new BLECtrl();
        /// <summary>
        /// Guards ReadData, which BLE_ReadCallBack appends to and the firmware polling loop drains.
        /// </summary>
        private object ReadLock = new object();
        private string ReadData = "";

        #region FrmMain

        public FrmMain()
        {
            InitializeComponent();

            // Appends the build version and date from GetVersion to the designer title.
            this.Text = this.Text + this.GetVersion();

            // 透過委派的方式, 當 BLE data 一回來就自動 call "BLE_ReadCallBack"
            BLE.ReadCallBack += new Action<byte[]>(BLE_ReadCallBack);
        }

        /// <summary>
        /// Returns " V&lt;version&gt; (yyyy-MM-dd)". The number comes from GoInfo.Info.Version,
        /// while the date comes from the assembly version: Build counts days from 2000-01-01 and
        /// Revision counts two-second steps. For example, Build 366 with Revision 43200 adds 366
        /// days plus 86400 seconds, which is 367 days.
        /// </summary>
        public string GetVersion()
        {
            //取得此執行檔的Assembly 再依Name 類別(屬性) 取得Version 屬性 主版號.次版號.組建編號.修訂編號 
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            //組建 自2000/1/1累加天數
            DateTime buildDay = new DateTime(2000, 1, 1).Add(new TimeSpan(TimeSpan.TicksPerDay * version.Build + TimeSpan.TicksPerSecond * 2 * version.Revision));
            return " V" + GoInfo.Info.Version + " (" + buildDay.ToString("yyyy-MM-dd") + ")";
        }

        /// <summary>
        /// Remembers the selected device. It is loaded from the INI section SelectBLE on start and
        /// written back by Btn_Select_Click, with all three values emptied when the firmware check
        /// fails.
        /// </summary>
        private string LocalName { set; get; }
        private string MacAddress { set; get; }
        /// <summary>
        /// Holds the scanned ulong address as decimal text, as produced by ToString in
        /// PrinterGrid_AddRow, and parsed back with ulong.Parse before each connect.
        /// </summary>
        private string BluetoothAddress { set; get; }

        /// <summary>
        /// Write-only switch for all four service buttons. Each service handler turns it off before
        /// calling ServiceControl and back on in its finally block.
        /// </summary>
        private bool EnableUI_Service
        {
            set
            {
                Btn_Install.Enabled = value;
                Btn_Uninstall.Enabled = value;
                Btn_Start.Enabled = value;
                Btn_Stop.Enabled = value;
            }
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            Pic.Visible = false;

            // Form的Icon 圖示
            this.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.Mockup_64x_Yellow.GetHicon());

            // The same INI file, named after the service in the program folder, is also written by
            // Btn_Select_Click, SaveConfig and Chk_LogEnalbe_CheckedChanged.
            clsIniFile File = new clsIniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GoInfo.Info.ServiceName + ".ini"));

            // 選擇的 BLE.
            LocalName = File.ReadString("SelectBLE", "LocalName", "");
            MacAddress = File.ReadString("SelectBLE", "MacAddress", "");
            BluetoothAddress = File.ReadString("SelectBLE", "BluetoothAddress", "");
            // The timeout is stored in milliseconds, while the control shows whole seconds.
            int ScanTimeout_ms = File.ReadInt("SelectBLE", "ScanTimeout_ms", 10000);

            // Integer division drops partial seconds, then the result is clamped to the control's
            // 10–60 range. For example, 15500 becomes 15, 90000 becomes 60 and 5000 becomes 10.
            var val = ScanTimeout_ms / 1000;
            if (val > Num_ScanTimeout.Maximum)
                Num_ScanTimeout.Value = Num_ScanTimeout.Maximum;
            else if (val < Num_ScanTimeout.Minimum)
                Num_ScanTimeout.Value = Num_ScanTimeout.Minimum;
            else
                Num_ScanTimeout.Value = val;

            Num_Port.Value = File.ReadInt("Main", "DriverPort", 9100);
            // Setting Checked raises CheckedChanged when the box changes, which writes the same
            // value straight back to the INI.
            Chk_LogEnalbe.Checked = File.ReadBool("Log", "Enable", false);

            // Shows "Name (MAC)", or the name alone when no MAC is stored.
            string str = LocalName;
            if (!string.IsNullOrEmpty(MacAddress))
            {
                str = str + " (" + MacAddress + ")";
            }
            Lbl_Select_BLE.Text = str;

            // 刷新服務狀態
            RefreshStatus_Service();
        }

        /// <summary>
        /// BLE_Disconnect is not awaited, so closing continues while the disconnect is still in
        /// progress.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            BLE_Disconnect();
        }

        #endregion

        #region Scan

        private async void Btn_Scan_Click(object sender, EventArgs e)
        {
            // Seconds to milliseconds, e.g. 15 becomes 15000.
            int ScanTimeout_ms = (int)Num_ScanTimeout.Value * 1000;
            await BLE_Scan(ScanTimeout_ms);
        }

        /// <summary>
        /// Disables the scan controls, checks that an adapter is present, empties the grid and runs
        /// BLEScan for the given time. Found devices arrive through BLE_Scan_Received. The early
        /// return still passes through finally, so the controls are always re-enabled.
        /// </summary>
        private async Task BLE_Scan(int ScanTimeout_ms)
        {
            try
            {
                // 按鈕 不能被按
                Btn_Scan.Enabled = false;
                Btn_Select.Enabled = false;
                Num_ScanTimeout.Enabled = false;

                // BLE dongle 有沒有插著.
                if (!BLEScan.IsBleExist())
                {
                    ShowMessage("BLE dongle not found");
                    return;
                }

                // 顯示文字
                ShowMessage("BLE device search...");

                // 把 BLE grid 清除
                Grid_ClearRow(Grid_BLE);

                // 尚未註冊事件時才註冊
                if (BLEScan.BLE_Received == null)
                {
                    // receive 收到 Local Name 就會進此事件.
                    BLEScan.BLE_Received += new Action<BLEInfo>(BLE_Scan_Received);
                }

                // BLE Scan Local Name 就會進此事件.
                // 時間到後 function 會結束
                await BLEScan.Start(ScanTimeout_ms);
                ShowMessage("BLE device search complete");
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
            finally
            {
                // 按鈕 可以被按
                Btn_Scan.Enabled = true;
                Btn_Select.Enabled = true;
                Num_ScanTimeout.Enabled = true;
            }
        }

        /// <summary>
        /// Scan results may arrive off the UI thread. BeginInvoke queues the row add without
        /// blocking the scanner.
        /// </summary>
        private void BLE_Scan_Received(BLEInfo mBLEInfo)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                PrinterGrid_AddRow(Grid_BLE, mBLEInfo);
            }));
        }

        /// <summary>
        /// Connects to the highlighted row, sends "~B" and accepts the device only if the reply
        /// contains both "BOOT" and "F/W" within about 10 seconds. The result is saved to the INI
        /// either way: a device that fails the check is saved as empty strings, which also forgets
        /// the previous selection.
        /// </summary>
        private async void Btn_Select_Click(object sender, EventArgs e)
        {
            if ((Grid_BLE.SelectedRows == null) || (Grid_BLE.SelectedRows.Count == 0))
            {
                return;
            }

            // 記錄找到
            int iRow = Grid_BLE.SelectedRows[0].Index;

            // 記起
            LocalName = Grid_BLE.Rows[iRow].Cells["Col_Name"].Value.ToString();
            MacAddress = Grid_BLE.Rows[iRow].Cells["Col_MAC"].Value.ToString();
            BluetoothAddress = Grid_BLE.Rows[iRow].Cells["Col_BleAddr"].Value.ToString();

            bool bOK = false;
            try
            {
                // 按鈕不能被按
                Btn_Select.Enabled = false;

                // 連接
                ulong uBluetoothAddress = ulong.Parse(BluetoothAddress);
                // A failed connect is turned into an exception so it falls through to finally with
                // bOK still false.
                bool IsConnected = await BLE.Connect(uBluetoothAddress);
                if (!IsConnected)
                {
                    throw new Exception("Connect Fail");
                }
                // From here until finally resets it, replies go into ReadData rather than the
                // reply box.
                bRead = true;

                // get Firmware 需要 ~B (意謂 直印機的韌體 //介面版的ble韌體 //記憶卡資訊)
                await BLE.SendCommand("~B\r\n");

                // 確認Firmware
                string str = "";
                // Polls 10 × 10 times at 100 ms each, about 10 seconds in total. This handler
                // resumes on the UI thread, and BLE_ReadCallBack is also queued there with
                // BeginInvoke, so DoEvents is what lets those callbacks run and fill ReadData
                // during the wait.
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(100);

                        lock (ReadLock)
                        {
                            // Drains ReadData into str so text builds up across notifications. A
                            // marker split over two chunks is still found.
                            str += ReadData;
                            ReadData = "";
                        }
                        // 裡面再包含有 Firmware 就是台印表機
                        if (str.Contains("BOOT") && str.Contains("F/W"))
                        {
                            bOK = true;
                            break;
                        }
                    }
                    // The inner break only leaves the inner loop; this check ends the outer one.
                    if (bOK == true)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The connection is closed whether the check passed or not; the Service page uses
                // the device separately.
                await BLE.Disconnect();
                bRead = false;
                Btn_Select.Enabled = true;
            }

            // 沒有 firmware, 清除
            if (bOK == false)
            {
                LocalName = "";
                MacAddress = "";
                BluetoothAddress = "";
            }

            clsIniFile File = new clsIniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GoInfo.Info.ServiceName + ".ini"));
            File.WriteString("SelectBLE", "LocalName", LocalName);
            File.WriteString("SelectBLE", "MacAddress", MacAddress);
            File.WriteString("SelectBLE", "BluetoothAddress", BluetoothAddress);
            // Saves the current scan timeout in milliseconds, e.g. 15 becomes 15000, which
            // FrmMain_Load divides back to seconds.
            File.WriteInt("SelectBLE", "ScanTimeout_ms", (int)Num_ScanTimeout.Value * 1000);

            // text
            string str1 = LocalName;
            if (!string.IsNullOrEmpty(MacAddress))
            {
                str1 = str1 + " (" + MacAddress + ")";
            }
            Lbl_Select_BLE.Text = str1;

            // 請重啟服務
            if (Lbl_Status_Start_Info.Text == "Start")
            {
                // "Start" is the text RefreshStatus_Service sets when the service is running, so
                // the warning appears only then.
                string str2 = "";
                str2 += "Please restart the service on the \"Service\" page so that the driver can transfer data to the selected printer.\r\n";
                str2 += "(1) Press the \"Stop Service\" button\r\n";
                str2 += "(2) Press the \"Start Service\" button";
                MessageBox.Show(str2, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Returns false without trying when no device is selected; otherwise connects using the
        /// stored decimal address.
        /// </summary>
        private async Task<bool> BLE_Connect()
        {
            if (string.IsNullOrEmpty(BluetoothAddress))
            {
                return false;
            }

            ulong uBluetoothAddress = ulong.Parse(BluetoothAddress);
            return await BLE.Connect(uBluetoothAddress);
        }

        /// <summary>
        /// Being async void, callers cannot await it. It returns to them at the first await, before
        /// the disconnect finishes.
        /// </summary>
        private async void BLE_Disconnect()
        {
            await BLE.Disconnect();
        }

        /// <summary>
        /// Decodes each chunk as UTF-8 on the UI thread. Chunks go either to ReadData (during
        /// Select) or to the reply box.
        /// </summary>
        private void BLE_ReadCallBack(byte[] byteData)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                // 把 byte 轉成 string
                string Rst = System.Text.Encoding.UTF8.GetString(byteData);
                if (bRead == true)
                {
                    lock (ReadLock)
                    {
                        ReadData += Rst;
                    }
                }
                else
                {
                    // Raw chunks are appended without a timestamp or added line break, so a reply
                    // split across notifications reads as one continuous text.
                    LogAppend(Rst, false, false);
                }
            }));
        }

        private void Btn_Clear_Click(object sender, EventArgs e)
        {
            LogClear();
        }

        private void Cbo_Cmd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a preset replaces whatever is typed in the send box.
            Txt_Send.Text = Cbo_Cmd.SelectedItem.ToString();
        }

        /// <summary>
        /// Reads the whole file into memory, then connects, sends it, disconnects and logs the
        /// elapsed time and speed.
        /// </summary>
        private async void btn_SendFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dig = new OpenFileDialog();

            if (dig.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Read File
            LogAppend("Read File (" + Path.GetFileName(dig.FileName) + ")", true, true);
            // File here is System.IO.File; only FrmMain_Load and Btn_Select_Click declare a local
            // named File.
            byte[] byteData = File.ReadAllBytes(dig.FileName);
            LogAppend("File Size = " + byteData.Length.ToString() + " byte", true, true);

            // BLE Connect
            LogAppend("BLE Connect", true, true);
            // Timing starts before the connect, so connection time is included in the total and in
            // the speed.
            DateTime StartTime = DateTime.Now;
            if (await BLE_Connect() == false)
            {
                LogAppend("Connect Fail !!", true, true);
                ShowMessage("BLE Connect Fail !!");
                return;
            }

            // BLE Send
            LogAppend("BLE Send", true, true);
            await BLE.Send(byteData);

            // BLE Disconnect
            LogAppend("BLE Disconnect", true, true);
            BLE_Disconnect();

            // Cal
            DateTime EndTime = DateTime.Now;
            // Seconds are truncated, e.g. 8.7 s is logged as 8 sec.
            LogAppend("Total Time = " + ((int)(EndTime - StartTime).TotalSeconds).ToString() + " sec", true, true);
            // Bytes per second divided by 1000. For example, 200000 bytes in 8 s gives 25 KB/sec.
            double Speed = (byteData.Length / (EndTime - StartTime).TotalSeconds) / 1000.0;
            LogAppend("Speed = " + Math.Round(Speed, 1, MidpointRounding.AwayFromZero).ToString() + " KB/sec" + "\r\n-----", true, true);
        }

        /// <summary>
        /// Connects, sends the box text exactly as typed, waits for replies and disconnects. bRead
        /// is false here, so replies land in the reply box through BLE_ReadCallBack.
        /// </summary>
        private async void Btn_Send_Click(object sender, EventArgs e)
        {
            // BLE Connect
            if (await BLE_Connect() == false)
            {
                ShowMessage("BLE Connect Fail !!");
                return;
            }

            string str = Txt_Send.Text;
            await BLE.SendCommand(str);

            // Waits Timeout × 10 × 100 ms, e.g. 3 gives about 3 s. DoEvents lets queued replies be
            // shown during the wait.
            int Timeout = (int)Num_Timeout.Value;
            for (int i = 0; i < Timeout; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
            }

            // BLE Disconnect
            BLE_Disconnect();
        }

        #endregion

        #region Install Service

        /// <summary>
        /// Sets the status label directly without the InvokeRequired step the other helpers use;
        /// every shown caller runs on the UI thread.
        /// </summary>
        private void ShowMessage(string mData)
        {
            Lbl_Status.Text = mData;
        }

        /// <summary>
        /// Pumps messages for about 100 ms (10 × 10 ms), then reads install and run state and
        /// updates both status labels. The texts "Start" and "Stop" are compared later, here and in
        /// Btn_Select_Click. Each bClose check stops the update partway.
        /// </summary>
        public void RefreshStatus_Service()
        {
            try
            {
                for (int i = 0; i < 10; i++)
                {
                    if (bClose == true) return;
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                if (ServiceControl.IsServiceExisted())
                {
                    if (bClose == true) return;
                    Lbl_Status_Install_Info.BackColor = System.Drawing.Color.LightGreen;
                    Lbl_Status_Install_Info.Text = "Installed";

                    if (ServiceControl.IsRunning())
                    {
                        if (bClose == true) return;
                        Lbl_Status_Start_Info.BackColor = System.Drawing.Color.LightGreen;
                        Lbl_Status_Start_Info.Text = "Start";
                    }
                    else
                    {
                        if (bClose == true) return;
                        Lbl_Status_Start_Info.BackColor = System.Drawing.Color.Pink;
                        Lbl_Status_Start_Info.Text = "Stop";
                    }
                }
                else
                {
                    if (bClose == true) return;
                    Lbl_Status_Install_Info.BackColor = System.Drawing.SystemColors.Info;
                    // A service that is not installed is also shown as "Stop", so the settings
                    // below stay editable.
                    Lbl_Status_Install_Info.Text = "Not Installed";

                    Lbl_Status_Start_Info.BackColor = System.Drawing.SystemColors.Info;
                    Lbl_Status_Start_Info.Text = "Stop";
                }

                // The port and log options can only be edited while the service is stopped.
                bool bOK = Lbl_Status_Start_Info.Text == "Stop";
                Num_Port.Enabled = bOK;
                Chk_LogEnalbe.Enabled = bOK;
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.ToString());
            }
        }

        /// <summary>
        /// Saves the port first, then installs the service executable from the program folder.
        /// Return codes 1–3 are turned into warning messages; any other value shows nothing. The
        /// status is always refreshed afterwards.
        /// </summary>
        private void Btn_Install_Click(object sender, EventArgs e)
        {
            SaveConfig();

            try
            {
                EnableUI_Service = false;
                int iRtn = ServiceControl.Install(Application.StartupPath + "\\" + GoInfo.Info.ExeName);
                if (iRtn == 1)
                {
                    throw new Exception("The service has been installed but has not yet started");
                }
                else if (iRtn == 2)
                {
                    throw new Exception("The service has been installed and started");
                }
                else if (iRtn == 3)
                {
                    throw new Exception("This service is currently running in console mode, it is not allowed to start again");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GoInfo.Info.ProcessName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                RefreshStatus_Service();
                EnableUI_Service = true;
            }
        }

        /// <summary>
        /// Tries to stop the service first and ignores any failure, such as it already being
        /// stopped, then uninstalls. Code 1 means it was not installed.
        /// </summary>
        private void Btn_Uninstall_Click(object sender, EventArgs e)
        {
            // Stop Service
            try
            {
                EnableUI_Service = false;
                ServiceControl.Stop();
            }
            catch (Exception) { }
            EnableUI_Service = true;

            // Uninstall
            try
            {
                EnableUI_Service = false;
                int iRtn = ServiceControl.Uninstall(Application.StartupPath + "\\" + GoInfo.Info.ExeName);
                if (iRtn == 1)
                {
                    throw new Exception("The service is not installed and can not be uninstalled");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GoInfo.Info.ProcessName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                RefreshStatus_Service();
                EnableUI_Service = true;
            }
        }

        /// <summary>
        /// Saves the port, starts the service with codes 1–3 reported as warnings, then adds a
        /// firewall rule for the executable. The rule is added whatever the start result was.
        /// </summary>
        private void Btn_Start_Click(object sender, EventArgs e)
        {
            SaveConfig();

            // Driver Start
            try
            {
                EnableUI_Service = false;
                int iRtn = ServiceControl.Start();
                if (iRtn == 1)
                {
                    throw new Exception("This service is currently running in console mode, it is not allowed to start again");
                }
                else if (iRtn == 2)
                {
                    throw new Exception("The service has been started, can not start the service again");
                }
                else if (iRtn == 3)
                {
                    throw new Exception("The service is not installed and can not start the service");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GoInfo.Info.ProcessName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                RefreshStatus_Service();
                EnableUI_Service = true;
            }

            // Add Firewall
            try
            {
                // The rule name is the executable name minus its last four characters, e.g.
                // "Name.exe" becomes "Name".
                string FileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + GoInfo.Info.ExeName;
                System.Diagnostics.ProcessStartInfo procStartInfo
                    = new System.Diagnostics.ProcessStartInfo()
                    {
                        FileName = "netsh",
                        Arguments = string.Format("firewall add allowedprogram program=\"{0}\" name=\"{1}\" profile=\"ALL\"", FileName, GoInfo.Info.ExeName.Substring(0, GoInfo.Info.ExeName.Length - 4)),
                        WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
                    };
                using (System.Diagnostics.Process Netsh = System.Diagnostics.Process.Start(procStartInfo))
                {
                    // Blocks the UI until netsh exits. Any failure in this step is ignored.
                    Netsh.WaitForExit();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Stops the service; codes 1 (already stopped) and 2 (not installed) become warnings.
        /// </summary>
        private void Btn_Stop_Click(object sender, EventArgs e)
        {
            try
            {
                EnableUI_Service = false;
                int iRtn = ServiceControl.Stop();
                if (iRtn == 1)
                {
                    throw new Exception("The service has been stopped, can not stop the service again");
                }
                else if (iRtn == 2)
                {
                    throw new Exception("The service  is not installed and can not be stopped");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GoInfo.Info.ProcessName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                RefreshStatus_Service();
                EnableUI_Service = true;
            }
        }

        /// <summary>
        /// Writes only the port. Log enable is saved by its checkbox, and the device by
        /// Btn_Select_Click.
        /// </summary>
        private void SaveConfig()
        {
            clsIniFile Ini = new clsIniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GoInfo.Info.ServiceName + ".ini"));
            Ini.WriteInt("Main", "DriverPort", (int)Num_Port.Value);
        }

        #endregion

        #region Other

        /// <summary>
        /// Adds one row and fills it by column name. The address is stored as text so
        /// Btn_Select_Click can parse it back. Off the UI thread, it re-enters itself through
        /// Invoke and waits for the row to be added.
        /// </summary>
        private void PrinterGrid_AddRow(DataGridView mGrid, BLEInfo mBLEInfo)
        {
            try
            {
                // 有執行緒會觸發, 改成呼叫主執行緒
                if (this.InvokeRequired)
                {
                    UpdateGrid_CallBack UpdateGrid = new UpdateGrid_CallBack(PrinterGrid_AddRow);
                    this.Invoke(UpdateGrid, new object[] { mGrid, mBLEInfo });
                }
                else
                {
                    // Growing RowCount by one makes the new row the last one, at index RowCount -
                    // 1.
                    mGrid.RowCount++;

                    mGrid.Rows[mGrid.RowCount - 1].Cells["Col_Name"].Value = mBLEInfo.Name;
                    mGrid.Rows[mGrid.RowCount - 1].Cells["Col_MAC"].Value = mBLEInfo.MacAddress;
                    mGrid.Rows[mGrid.RowCount - 1].Cells["Col_RSSI"].Value = mBLEInfo.RSSI;
                    mGrid.Rows[mGrid.RowCount - 1].Cells["Col_BleAddr"].Value = mBLEInfo.BluetoothAddress.ToString();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Empties the grid before a new scan, marshalling to the UI thread the same way as
        /// PrinterGrid_AddRow.
        /// </summary>
        private void Grid_ClearRow(DataGridView mGrid)
        {
            try
            {
                // 有執行緒會觸發, 改成呼叫主執行緒
                if (this.InvokeRequired)
                {
                    ClearGrid_CallBack ClearGrid = new ClearGrid_CallBack(Grid_ClearRow);
                    this.Invoke(ClearGrid, new object[] { mGrid });
                }
                else
                {
                    mGrid.Rows.Clear();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// By default, adds a line break and no timestamp. With bShowTime, the line is prefixed
        /// with "HH:mm:ss fff " (hours, minutes, seconds, milliseconds).
        /// </summary>
        private void LogAppend(string mData , bool bShowTime = false, bool AddCrLf = true)
        {
            if (AddCrLf == true)
            {
                mData += "\r\n";
            }

            if (bShowTime == true)
            {
                Text_Append(Txt_Reply, DateTime.Now.ToString("HH:mm:ss fff ") + mData);
            }
            else
            {
                Text_Append(Txt_Reply, mData);
            }
        }

        private void LogClear()
        {
            Text_Update(Txt_Reply, "");
        }

        /// <summary>
        /// Replaces the control's text, calling itself through Invoke when on another thread.
        /// Errors are swallowed.
        /// </summary>
        private void Text_Update(System.Windows.Forms.Control Obj, string mData)
        {
            try
            {
                // 有執行緒會觸發, 改成呼叫主執行緒
                if (this.InvokeRequired)
                {
                    UpdateText_CallBack UpdateText = new UpdateText_CallBack(Text_Update);
                    this.Invoke(UpdateText, new object[] { Obj, mData });
                }
                else
                {
                    Obj.Text = mData;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Appends to the control's text, with the same thread marshalling as Text_Update.
        /// </summary>
        private void Text_Append(System.Windows.Forms.Control Obj, string mData)
        {
            try
            {
                // 有執行緒會觸發, 改成呼叫主執行緒
                if (this.InvokeRequired)
                {
                    UpdateText_CallBack UpdateText = new UpdateText_CallBack(Text_Append);
                    this.Invoke(UpdateText, new object[] { Obj, mData });
                }
                else
                {
                    Obj.Text += mData;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shows details for the clicked row. The info box is cleared first, so header clicks
        /// (RowIndex -1) leave it blank.
        /// </summary>
        private void Grid_BLE_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                Txt_DevInfo.Text = "";

                if (e.RowIndex < 0)
                {
                    return;
                }

                if (e.RowIndex >= ((DataGridView)sender).RowCount)
                {
                    return;
                }

                // The grid row index is passed straight to BLEScan.GetInfo. Rows are appended in
                // arrival order and the columns are not sortable, so the row order picks the
                // entry.
                Txt_DevInfo.Text = BLEScan.GetInfo(e.RowIndex);
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// Saves the setting as soon as it changes, including the change made in FrmMain_Load.
        /// </summary>
        private void Chk_LogEnalbe_CheckedChanged(object sender, EventArgs e)
        {
            clsIniFile Ini = new clsIniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GoInfo.Info.ServiceName + ".ini"));
            Ini.WriteBool("Log", "Enable", Chk_LogEnalbe.Checked);
        }

        /// <summary>
        /// Does nothing when the log folder does not exist. Otherwise it starts a process with the
        /// folder path as its file name; the using block only disposes the Process object.
        /// </summary>
        private void Btn_LogPath_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(LibLog.Log.LogPath) == false)
            {
                return;
            }

            using (System.Diagnostics.Process Obj = new System.Diagnostics.Process())
            {
                Obj.StartInfo.FileName = LibLog.Log.LogPath;
                Obj.Start();
            }
        }

        #endregion
    }
}
