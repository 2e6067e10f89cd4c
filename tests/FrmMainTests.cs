/*
 * Tests GoBLE's main window by writing its GoBleService.ini, opening the window on a Windows Forms
 * synchronization context and acting on its controls found by name. The test thread is the
 * window's thread, so nothing queued to it runs unless the test pumps messages. Each action is
 * therefore followed by Pump until the status text, a button's Enabled state or the reply box
 * shows the outcome. Saved settings are checked by reading the same ini back with clsIniFile, and
 * the service test goes through ServiceControlTests' stubs and BridgeTests' client helpers.
 * Dispose closes the window and undoes the context and scan subscription that each test changed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GoBLE;
using LibBLE;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives GoBLE's window through its own controls, pumping messages while its handlers run.
    /// </summary>
    public class FrmMainTests : IDisposable
    {
        /// <summary>
        /// The window reads and writes this file in the program's base folder; the tests write it
        /// before opening and read it back to check what was saved.
        /// </summary>
        private static readonly string IniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GoBleService.ini");
        /// <summary>
        /// Captured when xUnit creates this instance, which it does for each test, and put back in
        /// Dispose.
        /// </summary>
        private SynchronizationContext m_Saved = SynchronizationContext.Current;
        private FrmMain m_Frm;

        private void Open(string Ini)
        {
            // Written before the window is created, since the assertions expect the controls to
            // show these settings straight after Show.
            File.WriteAllText(IniPath, Ini);
            // Awaits in the window's handlers resume through this context, on this thread, and
            // only when messages are pumped.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            m_Frm = new FrmMain();
            m_Frm.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            m_Frm.Close();
            m_Frm.Dispose();
            // The program has one window a process, which stays subscribed to the scans.
            BLEScan.BLE_Received = null;
            SynchronizationContext.SetSynchronizationContext(m_Saved);
        }

        private T Find<T>(string Name) where T : Control
        {
            // Searches all nested controls; [0] throws if no control has that name, which fails
            // the test at once.
            return (T)m_Frm.Controls.Find(Name, true)[0];
        }

        /// <summary>
        /// A button clicks only while its tab is shown, as for a user.
        /// </summary>
        private void ShowTab(string Name)
        {
            Find<TabControl>("TabCtrl").SelectedTab = Find<TabPage>(Name);
            // Lets the tab switch be processed before the caller clicks.
            Application.DoEvents();
        }

        private static Control[] Descendants(Control Parent)
        {
            // Depth first, with each control before its own children.
            return Parent.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x))).ToArray();
        }

        private string Status
        {
            // Lbl_Status is a ToolStripItem, not a Control, so Controls.Find cannot reach it and
            // it is read through the strip's Items.
            get { return Find<StatusStrip>("statusStrip1").Items["Lbl_Status"].Text; }
        }

        private static bool Pump(Func<bool> Until, int Timeout_ms = 20000)
        {
            // Messages are pumped before every check, so the condition can only turn true after
            // queued work has run; the default wait is 20 s.
            return StandIn.WaitFor(() => { Application.DoEvents(); return Until(); }, Timeout_ms);
        }

        private void Scan()
        {
            Find<Button>("Btn_Scan").PerformClick();
            Assert.True(Pump(() => Status == "BLE device search complete"));
        }

        private void SelectRow(int Row)
        {
            DataGridView Grid = Find<DataGridView>("Grid_BLE");
            // Cleared first so that only the wanted row is selected when Select is clicked.
            Grid.ClearSelection();
            Grid.Rows[Row].Selected = true;
            Find<Button>("Btn_Select").PerformClick();
            // Waits up to 1 s for the button to turn disabled; the result is ignored, since the
            // handler may finish before the first check.
            Pump(() => !Find<Button>("Btn_Select").Enabled, 1000);
            // Enabled again means the select handler has finished.
            Assert.True(Pump(() => Find<Button>("Btn_Select").Enabled));
        }

        private int RowOf(string Name)
        {
            DataGridView Grid = Find<DataGridView>("Grid_BLE");
            // Single throws when no row, or more than one row, has that name.
            return Enumerable.Range(0, Grid.RowCount).Single(i => (string)Grid.Rows[i].Cells["Col_Name"].Value == Name);
        }

        [Fact]
        public void WindowShowsVersionSettingsAndServiceState()
        {
            ServiceControlTests.UseStubs();
            Open("[SelectBLE]\nLocalName=LabelPrinter-01\nMacAddress=00:1A:2B:3C:4D:5E\nScanTimeout_ms=20000\n[Main]\nDriverPort=9300\n[Log]\nEnable=true\n");

            Assert.StartsWith("GoBLE - TCP 9100 to BLE V1.0.4 (20", m_Frm.Text);
            Assert.Equal("LabelPrinter-01 (00:1A:2B:3C:4D:5E)", Find<Label>("Lbl_Select_BLE").Text);
            // 20000 ms in the ini shows as 20, so the field is in seconds.
            Assert.Equal(20, Find<NumericUpDown>("Num_ScanTimeout").Value);
            Assert.Equal(9300, Find<NumericUpDown>("Num_Port").Value);
            Assert.True(Find<CheckBox>("Chk_LogEnalbe").Checked);
            Assert.Equal("Not Installed", Find<Label>("Lbl_Status_Install_Info").Text);
            // The port stays editable while the service is not running; the service test shows it
            // locked once started.
            Assert.True(Find<NumericUpDown>("Num_Port").Enabled);
        }

        [Fact]
        public void ScanTimeoutOutsideTheRangeIsClamped()
        {
            Open("[SelectBLE]\nScanTimeout_ms=90000\n");
            // 90000 ms is 90 s, above the field's maximum, so the field shows 60.
            Assert.Equal(60, Find<NumericUpDown>("Num_ScanTimeout").Value);
        }

        [Fact]
        public void ScanWithoutDongleSaysSo()
        {
            Environment.SetEnvironmentVariable("BLE_DEVICES", null);
            Open("");

            Find<Button>("Btn_Scan").PerformClick();
            Assert.True(Pump(() => Status == "BLE dongle not found"));
            Assert.Equal(0, Find<DataGridView>("Grid_BLE").RowCount);
        }

        [Fact]
        public void ScanListsDevicesAndARowShowsItsInfo()
        {
            new StandIn();
            Open("");

            Scan();
            DataGridView Grid = Find<DataGridView>("Grid_BLE");
            // Three devices are listed, but their order is not assumed, so rows are found by name.
            Assert.Equal(3, Grid.RowCount);
            int Row = RowOf("LabelPrinter-02");
            Assert.Equal("00:1A:2B:3C:4D:60", Grid.Rows[Row].Cells["Col_MAC"].Value);

            // OnCellClick is protected, so it is called by reflection to raise CellClick as a
            // click on column 0 of that row would.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grid, new object[] { new DataGridViewCellEventArgs(0, Row) });
            Assert.Contains("LabelPrinter-02", Find<TextBox>("Txt_DevInfo").Text);
        }

        [Fact]
        public void SelectKeepsPrintersAndClearsOtherDevices()
        {
            new StandIn();
            Open("");
            Scan();

            SelectRow(RowOf("LabelPrinter-01"));
            Assert.Equal("LabelPrinter-01 (00:1A:2B:3C:4D:5E)", Find<Label>("Lbl_Select_BLE").Text);
            LibFunc.clsIniFile Ini = new LibFunc.clsIniFile(IniPath);
            Assert.Equal(StandIn.Printer1Address, Ini.ReadString("SelectBLE", "BluetoothAddress", ""));
            Assert.Equal("00:1A:2B:3C:4D:5E", Ini.ReadString("SelectBLE", "MacAddress", ""));
            // 10000 is saved as the scan timeout even though the ini gave none.
            Assert.Equal(10000, Ini.ReadInt("SelectBLE", "ScanTimeout_ms", 0));

            // A device that is not a printer clears the selection instead of being saved.
            SelectRow(RowOf("HeartRate-Band"));
            Assert.Equal("", Find<Label>("Lbl_Select_BLE").Text);
            // The default "x" tells the cases apart: a missing key gives the default (see
            // IniFileTests), so "" means the key was written empty. The same Ini object sees the
            // new values because each read goes to the file.
            Assert.Equal("", Ini.ReadString("SelectBLE", "LocalName", "x"));
            Assert.Equal("", Ini.ReadString("SelectBLE", "BluetoothAddress", "x"));
        }

        [Fact]
        public void TerminalWritesAndShowsTheAnswer()
        {
            new StandIn();
            Open("[SelectBLE]\nBluetoothAddress=" + StandIn.Printer1Address + "\n");
            ShowTab("Tab_Terminal");

            // Item 1 of the command list fills the send box with its command.
            Find<ComboBox>("Cbo_Cmd").SelectedIndex = 1;
            Assert.Equal("~S,CHECK", Find<TextBox>("Txt_Send").Text);

            Find<TextBox>("Txt_Send").Text = "~B\r\n";
            Find<NumericUpDown>("Num_Timeout").Value = 1;
            Find<Button>("Btn_Send").PerformClick();
            Assert.True(Pump(() => Find<TextBox>("Txt_Reply").Text.Contains("F/W")));

            Find<Button>("Btn_Clear").PerformClick();
            Assert.Equal("", Find<TextBox>("Txt_Reply").Text);
        }

        [Fact]
        public void SendFileReachesThePrinter()
        {
            StandIn Devices = new StandIn();
            string Label = Path.Combine(Devices.Folder, "label.bin");
            // 5000 bytes counting 0 to 250 and wrapping, so a chunk lost, repeated or reordered on
            // the way shows up in the comparison.
            byte[] Data = Enumerable.Range(0, 5000).Select(x => (byte)(x % 251)).ToArray();
            File.WriteAllBytes(Label, Data);
            Open("[SelectBLE]\nBluetoothAddress=" + StandIn.Printer1Address + "\n");
            ShowTab("Tab_Terminal");

            // Answers the file dialog as a user would: enters the name and presses Open.
            System.Windows.Forms.Timer Answer = new System.Windows.Forms.Timer { Interval = 500 };
            // The click below does not return while the dialog is shown modally, so this tick runs
            // inside the dialog's own message loop on this thread.
            Answer.Tick += (s, e) =>
            {
                // Any open form other than the main window is taken to be the dialog.
                Form Dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x != m_Frm);
                if (Dialog != null)
                {
                    // Stopped first so the dialog is answered only once.
                    Answer.Stop();
                    Control[] All = Descendants(Dialog);
                    // The file name box is the plain ComboBox, not a subclass, with a style that
                    // can be typed into.
                    All.OfType<ComboBox>().First(x => x.GetType() == typeof(ComboBox) && x.DropDownStyle == ComboBoxStyle.DropDown).Text = Label;
                    All.OfType<Button>().First(x => x.Text.Replace("&", "") == "Open").PerformClick();
                }
            };
            Answer.Start();
            Find<Button>("Btn_SendFile").PerformClick();

            // KB/sec in the reply marks the end of the send.
            Assert.True(Pump(() => Find<TextBox>("Txt_Reply").Text.Contains("KB/sec")));
            Assert.Contains("File Size = 5000 byte", Find<TextBox>("Txt_Reply").Text);
            Assert.Contains("Total Time = ", Find<TextBox>("Txt_Reply").Text);
            // The printer must have received the file byte for byte.
            Assert.Equal(Data, Devices.Printed("001A2B3C4D5E"));
        }

        [Fact]
        public void TerminalWithoutSelectedPrinterFailsToConnect()
        {
            new StandIn();
            Open("");
            ShowTab("Tab_Terminal");

            Find<Button>("Btn_Send").PerformClick();
            // With no BluetoothAddress in the ini there is nothing to connect to.
            Assert.True(Pump(() => Status == "BLE Connect Fail !!"));
        }

        [Fact]
        public void ServiceButtonsInstallStartStopAndRemoveTheService()
        {
            StandIn Devices = new StandIn();
            string ScDir = ServiceControlTests.UseStubs();
            int Port = BridgeTests.FreePort();
            Open("[SelectBLE]\nBluetoothAddress=" + StandIn.Printer1Address + "\n");
            ShowTab("Tab_Service");
            Label Installed = Find<Label>("Lbl_Status_Install_Info");
            Label Started = Find<Label>("Lbl_Status_Start_Info");
            try
            {
                // A free port, so the started service can listen without a clash.
                Find<NumericUpDown>("Num_Port").Value = Port;
                Find<Button>("Btn_Install").PerformClick();
                Assert.Equal("Installed", Installed.Text);
                Assert.Equal("Stop", Started.Text);
                Assert.Equal(Port, new LibFunc.clsIniFile(IniPath).ReadInt("Main", "DriverPort", 0));
                // The window installs the exe beside the program; here the program is the test
                // host, so sc is pointed at the GoBleService.exe built beside the tests.
                string Registered = Path.Combine(ScDir, "GoBleService.path");
                Assert.Equal(Application.StartupPath + "/GoBleService.exe", File.ReadAllText(Registered).Trim());
                // Forward slashes match the form the window registered.
                File.WriteAllText(Registered, ServiceControlTests.ExePath.Replace('\\', '/'));

                Find<Button>("Btn_Start").PerformClick();
                Assert.Equal("Start", Started.Text);
                // While the service runs, the port and log settings are locked.
                Assert.False(Find<NumericUpDown>("Num_Port").Enabled);
                Assert.False(Find<CheckBox>("Chk_LogEnalbe").Enabled);
                // The rules file in the sc stub folder must now name the service.
                Assert.Contains("name=GoBleService", File.ReadAllText(Path.Combine(ScDir, "rules")));
                using (Stream Client = BridgeTests.Connect(Port, false))
                {
                    BridgeTests.AssertBridges(Client, Devices);
                }

                Find<Button>("Btn_Stop").PerformClick();
                Assert.Equal("Stop", Started.Text);
                Assert.True(Find<NumericUpDown>("Num_Port").Enabled);

                Find<Button>("Btn_Uninstall").PerformClick();
                Assert.Equal("Not Installed", Installed.Text);
            }
            finally
            {
                // Stops and removes the service even if an assertion failed part way through.
                LibFunc.ServiceControl.Stop();
                LibFunc.ServiceControl.Uninstall(ServiceControlTests.ExePath);
            }
        }

        [Fact]
        public void LogCheckBoxIsSavedAndLogPathNeedsTheFolder()
        {
            Open("[Log]\nEnable=false\n");
            ShowTab("Tab_Log");

            Find<CheckBox>("Chk_LogEnalbe").Checked = true;
            // Each change of the check box is written to the ini at once.
            Assert.True(new LibFunc.clsIniFile(IniPath).ReadBool("Log", "Enable", false));
            Find<CheckBox>("Chk_LogEnalbe").Checked = false;
            Assert.False(new LibFunc.clsIniFile(IniPath).ReadBool("Log", "Enable", true));

            // The log folder lies under the current folder; in a new one it does not exist yet.
            string Saved = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetTempPath();
            try
            {
                // No assertion follows: the test passes as long as the click does not throw while
                // the folder is missing.
                Find<Button>("Btn_LogPath").PerformClick();
            }
            finally
            {
                // Restored in any case, since the other tests rely on the working folder.
                Environment.CurrentDirectory = Saved;
            }
        }
    }
}
