/*
 * Entry point that turns logging on or off from the [Log] Enable key in the ini file and then
 * chooses how to run. In a user session it refuses to start a second copy, whether as a console
 * program or while the service is running. Otherwise it runs GoBleService in the console until
 * Enter is pressed. When not in a user session it hands GoBleService to the service controller.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using LibFunc;
using LibLog;
using GoInfo;

namespace GoBleService
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the named mutex stays referenced for the whole console run.
        /// </summary>
        private static Mutex m_Mutex = null;

        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // 啟動 LOG 功能
            string IniFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Info.ServiceName + ".ini");
            clsIniFile IniFile = new clsIniFile(IniFileName);

            Log.Enable = IniFile.ReadBool("Log", "Enable", false);

            // 執行程式模式
            if (Environment.UserInteractive)
            {
                bool IsNew;

                // IsNew is false when a mutex with this name already exists, which here means
                // another console instance is running.
                m_Mutex = new Mutex(false, Info.ServiceName, out IsNew);

                if (IsNew == false)
                {
                    MessageBox.Show(Info.ServiceName + " (Console Mode) is running and is not allowed to be executed again.", Info.ServiceName);
                }
                else if (ServiceControl.IsServiceRunning())
                {
                    MessageBox.Show(Info.ServiceName + " (Service Mode) is running and is not allowed to be executed again.", Info.ServiceName);
                }
                else
                {
                    Log.Init();

                    string[] CmdArgs = Environment.GetCommandLineArgs();

                    GoBleService Service = new GoBleService();

                    Console.Title = Info.ServiceName + " V" + Service.GetVersion();

                    Service.StartService(CmdArgs);

                    // Blocks the main thread; the bridge keeps running on its own threads until
                    // Enter is pressed.
                    Console.ReadLine();

                    Service.StopService();
                }
            }
            else
            {
                Log.Init();

                Log.SysInfo("Service Start");

                // Blocks until the service controller stops the service; OnStart and OnStop are
                // then called by the controller.
                ServiceBase.Run(new ServiceBase[]
                {
                    new GoBleService()
                });
            }
        }
    }
}
