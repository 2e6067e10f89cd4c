/*
 * Exercises ServiceControl against sc and netsh scripts placed first on PATH, so installing,
 * starting, stopping and removing the service act on a temp folder of the test's own. UseStubs
 * finds the solution folder, prepends its stubs folder to PATH and points SC_DIR and NETSH_DIR at
 * a fresh temp path. WriteServiceIni gives the service a free port and the first printer's
 * address. The lifecycle test then checks return codes in a fixed order, bridges clients through
 * the running service, and cleans up in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using GoInfo;
using LibFunc;
using Xunit;

namespace Tests
{
    public class ServiceControlTests
    {
        /// <summary>
        /// Dropping a trailing '/' keeps the concatenation below from doubling the separator.
        /// </summary>
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');

        /// <summary>
        /// The exe as FrmMain names it: the folder, a backslash and the name.
        /// </summary>
        internal static readonly string ExePath = BaseDirectory + "\\" + Info.ExeName;

        /// <summary>
        /// Puts stubs/ (sc, netsh) first on PATH, with a services folder of the test's own.
        /// </summary>
        internal static string UseStubs()
        {
            string Folder = BaseDirectory;
            // Walks up parent folders until one holds GoBLE.sln; if none does, GetDirectoryName
            // returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(Folder, "GoBLE.sln")))
            {
                Folder = Path.GetDirectoryName(Folder);
            }

            string Stubs = Path.Combine(Folder, "stubs");
            string SearchPath = Environment.GetEnvironmentVariable("PATH");
            // The check keeps repeated calls from stacking the same folder on PATH; ':' is the
            // Unix separator.
            if (!SearchPath.StartsWith(Stubs + ":"))
            {
                Environment.SetEnvironmentVariable("PATH", Stubs + ":" + SearchPath);
            }

            // The folder is only named here, not created; ConsoleModeBlocksInstallAndStart creates
            // it itself.
            string Temp = Path.Combine(Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("SC_DIR", Temp);
            Environment.SetEnvironmentVariable("NETSH_DIR", Temp);
            return Temp;
        }

        /// <summary>
        /// GoBleService.ini beside the exe, pointing the service at the first printer.
        /// </summary>
        internal static int WriteServiceIni()
        {
            int Port = BridgeTests.FreePort();
            File.WriteAllText(Path.Combine(BaseDirectory, Info.ServiceName + ".ini"),
                "[Main]\nDriverPort=" + Port + "\n[SelectBLE]\nBluetoothAddress=" + StandIn.Printer1Address + "\n[Log]\nEnable=true\n");
            return Port;
        }

        [Fact]
        public void ServiceIsInstalledStartedStoppedAndRemoved()
        {
            StandIn Devices = new StandIn();
            UseStubs();
            int Port = WriteServiceIni();
            string InfoLog = Path.Combine(BaseDirectory, "GallaRex", "GoBleService", "Log", "Info" + DateTime.Now.ToString("_yyyy_MM") + ".log");
            // The current length marks where this run's text starts, so the later check reads only
            // what follows it.
            int InfoLength = LogTests.ReadShared(InfoLog).Length;
            // The service can't write its note at the drive root, as for a user without the right.
            string RootNote = Path.Combine(BaseDirectory, "C:\\GoBLE.log");
            if (File.Exists(RootNote))
            {
                File.Delete(RootNote);
            }
            Directory.CreateDirectory(RootNote);
            try
            {
                // Before installing, Start is expected to give 3, Stop 2 and Uninstall 1; Install
                // gives 0, then 1 when repeated.
                Assert.Equal(3, ServiceControl.Start());
                Assert.Equal(2, ServiceControl.Stop());
                Assert.Equal(1, ServiceControl.Uninstall(ExePath));
                Assert.Equal(0, ServiceControl.Install(ExePath));
                Assert.Equal(1, ServiceControl.Install(ExePath));
                Assert.Equal(1, ServiceControl.Stop());

                Assert.Equal(0, ServiceControl.Start());
                Assert.True(ServiceControl.IsRunning());
                using (Stream Client = BridgeTests.Connect(Port, false))
                {
                    BridgeTests.AssertBridges(Client, Devices);
                }
                // A client that leaves with a reset doesn't end the service.
                TcpClient Reset = new TcpClient("127.0.0.1", Port) { LingerState = new LingerOption(true, 0), ReceiveTimeout = 5000 };
                Reset.GetStream().Write(Encoding.ASCII.GetBytes("~B\r\n"), 0, 4);
                BridgeTests.ReadAnswer(Reset.GetStream());
                Reset.Client.Close();
                using (Stream Client = BridgeTests.Connect(Port, false))
                {
                    Client.Write(Encoding.ASCII.GetBytes("~B\r\n"), 0, 4);
                    Assert.Equal(StandIn.Printer1Answer, BridgeTests.ReadAnswer(Client));
                }
                // While the service runs, both Start and Install are expected to give 2.
                Assert.Equal(2, ServiceControl.Start());
                Assert.Equal(2, ServiceControl.Install(ExePath));

                Assert.Equal(0, ServiceControl.Stop());
                Assert.False(ServiceControl.IsServiceRunning());
                Assert.Contains("[Program Stop]", LogTests.ReadShared(InfoLog).Substring(InfoLength));
                Assert.Equal(0, ServiceControl.Uninstall(ExePath));
                Assert.False(ServiceControl.IsServiceExisted());
            }
            finally
            {
                // Cleanup runs even after a failed assertion; its return codes are ignored, since
                // the service may be in any state.
                ServiceControl.Stop();
                ServiceControl.Uninstall(ExePath);
                Directory.Delete(RootNote);
            }
        }

        [Fact]
        public void ConsoleModeBlocksInstallAndStart()
        {
            string Temp = UseStubs();
            Directory.CreateDirectory(Temp);
            string Console = Path.Combine(Temp, Info.ProcessName);
            // A copy of sleep under the service's process name runs for 30 seconds, so
            // ServiceControl sees a console process and Install gives 3, Start 1.
            File.Copy("/bin/sleep", Console);
            Process ConsoleMode = Process.Start(Console, "30");
            try
            {
                Assert.Equal(3, ServiceControl.Install(ExePath));
                Assert.Equal(1, ServiceControl.Start());
            }
            finally
            {
                ConsoleMode.Kill();
            }
        }
    }
}
