/*
 * Hosts a bridge that relays bytes between TCP clients and a Bluetooth LE device, either as a
 * Windows service or as a console program. Starting it logs the version, then runs
 * StartServiceThread on its own thread and starts a BLE scan. StartServiceThread reads the ini
 * file beside the executable, builds one TCP2BLE listener from it and adds it to ServerList.
 * OnStop and the finalizer walk that list to stop listening.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using LibFunc;
using LibLog;
using LibBLE;

using GoInfo;

namespace GoBleService
{
    class GoBleService : ServiceBase
    {
        /// <summary>
        /// Holds every listener created by StartServiceThread so that OnStop and the finalizer can
        /// stop them; a listener is added only after its StartListen call returns.
        /// </summary>
        private List<TCP2BLE> ServerList = new List<TCP2BLE>();

        /// <summary>
        /// Used only when EnableSSL is set, to get the certificate the listener presents during the
        /// TLS handshake.
        /// </summary>
        private GetCertificate.CertificateSocket Certificate = new GetCertificate.CertificateSocket();

        public GoBleService()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ServiceName = "GoBleService";
        }

        /// <summary>
        /// The finalizer repeats the OnStop shutdown loop without logging and swallows any
        /// exception, because a finalizer must not throw.
        /// </summary>
        ~GoBleService()
        {
            try
            {
                for (int i = 0; i < ServerList.Count; i++)
                {
                    ServerList[i].StopListen();
                }
            }
            catch (Exception)
            {
            }
        }

        public string GetVersion()
        {
            Version Ver = Assembly.GetExecutingAssembly().GetName().Version;
            // Follows the automatic build numbering scheme: Build counts days since the base date
            // and Revision counts two-second steps since midnight. For example, Build 3 and
            // Revision 1800 give three days after the base date at 01:00:00, since 1800 × 2
            // seconds is 3600 seconds.
            DateTime Time = (new DateTime(2000, 1, 1)).Add(new TimeSpan(TimeSpan.TicksPerDay * Ver.Build + 2 * TimeSpan.TicksPerSecond * Ver.Revision));

            return Info.Version + " (" + Time.ToString("yyyy-MM-dd HH:mm:ss") + ')';
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                Log.Debug("==================================");
                Log.Debug(" " + Info.ServiceName + " - Start");
                Log.Debug("==================================");

                string Version = GetVersion();

                // In console mode the caller waits for Enter, so the prompt is logged and the
                // version line is marked so the two modes can be told apart in the log.
                if (Environment.UserInteractive)
                {
                    Log.Debug("");
                    Log.Debug("Press Enter to Stop Service...");
                    Log.Debug("");

                    Version += " ( Console Mode )";
                }

                Log.SysInfo("[Program Start] Version = " + Version);
            }
            catch (Exception)
            {
            }

            try
            {
                // Listener setup runs on its own thread so that OnStart returns quickly, as the
                // service controller expects.
                Thread ServiceThread = new Thread(new ThreadStart(StartServiceThread));
                ServiceThread.Start();

                //啟動藍牙掃描功能
                BLEScan.Start(10000);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
            }
        }

        public void StartService(string[] args)
        {
            try
            {
                // OnStart is protected, so this public wrapper lets Program drive the same start
                // path in console mode.
                OnStart(args);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
            }
        }
        protected override void OnStop()
        {
            try
            {
                // Each listener is stopped inside its own try block, so one failure is logged and
                // does not keep the rest from stopping.
                for (int i = 0; i < ServerList.Count; i++)
                {
                    try
                    {
                        ServerList[i].StopListen();
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
            }
            finally
            {
                Log.SysInfo("[Program Stop]");
                Log.Debug(Info.ServiceName + " - Stop");
                Log.Debug("");
            }
        }

        public void StopService()
        {
            try
            {
                // Counts down three seconds on the console, printing "3 sec...", "2 sec..." and "1
                // sec...", before running the normal stop path.
                int WaitTimeCounter = 3;

                for (int i = 0; i < WaitTimeCounter; i++)
                {
                    Console.WriteLine((WaitTimeCounter - i).ToString() + " sec...");

                    Thread.Sleep(1000);
                }

                OnStop();
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
            }
        }

        private void StartServiceThread()
        {
            string IniFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Info.ServiceName + ".ini");
            clsIniFile IniFile = new clsIniFile(IniFileName);

            string Session = "Main";

            Log.Debug("[" + Session + "]");

            try
            {
                // Overwrites this fixed file with the application data path on every start; a
                // failure is only logged and startup continues.
                File.WriteAllText("C:\\GoBLE.log", Info.AppDataPath);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
            }

            // Reads the [Main] section, falling back to Info.ListenPort for the port and to plain
            // TCP when EnableSSL is absent.
            int ListenPort = IniFile.ReadInt(Session, "DriverPort", Info.ListenPort);
            Log.Debug("ListenPort = " + ListenPort.ToString());

            bool EnableSSL = IniFile.ReadBool(Session, "EnableSSL", false);
            Log.Debug("EnableSSL = " + EnableSSL.ToString());

            TCP2BLE Server = new TCP2BLE();

            Log.Debug("Try to initialize the service instance...");

            // 與藍牙裝置的對應(擇一即可)
            Server.LocalName        = IniFile.ReadString("SelectBLE", "LocalName", "");
            Server.MacAddress       = IniFile.ReadString("SelectBLE", "MacAddress", "");
            Server.BluetoothAddress = IniFile.ReadString("SelectBLE", "BluetoothAddress", "");
            // These [SelectBLE] values are copied onto the listener before StartListen, because it
            // reads them when each client connects.
            Server.ScanTimeout_ms   = IniFile.ReadInt("SelectBLE", "ScanTimeout_ms", 10000);

            // 顯示資訊
            Log.Debug("BLE LocalName = "        + Server.LocalName);
            Log.Debug("BLE MacAddress = "       + Server.MacAddress);
            Log.Debug("BLE BluetoothAddress = " + Server.BluetoothAddress);
            Log.Debug("BLE ScanTimeout(ms) = "  + Server.ScanTimeout_ms.ToString());

            Server.EnableSSL = EnableSSL;
            // The certificate is loaded only in SSL mode; in plain mode ServerCertificate is left
            // unset.
            if (Server.EnableSSL)
            {
                Server.ServerCertificate = Certificate.GetServerCertificate();
            }

            // Returns once the listening thread has been started, so the "Ready" log line does not
            // mean the port is already bound.
            Server.StartListen(ListenPort);

            Log.Debug("Start Listen...(Ready)");
            Log.Debug("");

            ServerList.Add(Server);
        }
    }
}
