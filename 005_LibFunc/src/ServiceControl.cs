using System;
using System.Diagnostics;
using System.Threading;
using GoInfo;

namespace LibFunc
{
    /// <summary>
    /// Installs, starts, stops and removes the service named Info.ServiceName through the Service
    /// Control Manager's command line, sc. The return codes are the ones FrmMain turns into its
    /// messages.
    /// </summary>
    public static class ServiceControl
    {
        #region <<< State >>>
        public static bool IsServiceExisted()
        {
            return Query().Contains("STATE");
        }

        public static bool IsRunning()
        {
            return IsServiceRunning();
        }

        public static bool IsServiceRunning()
        {
            return Query().Contains("RUNNING");
        }

        /// <summary>
        /// GoBleService runs in console mode when a process of its name runs while the service
        /// does not.
        /// </summary>
        private static bool IsConsoleMode()
        {
            return Process.GetProcessesByName(Info.ProcessName).Length > 0 && !IsServiceRunning();
        }
        #endregion

        #region <<< Commands >>>
        /// <summary>
        /// 3 console mode, 2 installed and running, 1 installed and stopped, 0 installed now.
        /// </summary>
        public static int Install(string ExePath)
        {
            if (IsConsoleMode())
            {
                return 3;
            }

            if (IsServiceExisted())
            {
                return IsServiceRunning() ? 2 : 1;
            }

            Sc("create " + Info.ServiceName + " binPath= \"" + ExePath + "\" start= auto");
            return 0;
        }

        /// <summary>
        /// 1 not installed, 0 removed.
        /// </summary>
        public static int Uninstall(string ExePath)
        {
            if (!IsServiceExisted())
            {
                return 1;
            }

            Sc("delete " + Info.ServiceName);
            return 0;
        }

        /// <summary>
        /// 1 console mode, 2 already running, 3 not installed, 0 started.
        /// </summary>
        public static int Start()
        {
            if (IsConsoleMode())
            {
                return 1;
            }

            if (!IsServiceExisted())
            {
                return 3;
            }

            if (IsServiceRunning())
            {
                return 2;
            }

            Sc("start " + Info.ServiceName);
            WaitForState("RUNNING");
            return 0;
        }

        /// <summary>
        /// 2 not installed, 1 not running, 0 stopped.
        /// </summary>
        public static int Stop()
        {
            if (!IsServiceExisted())
            {
                return 2;
            }

            if (!IsServiceRunning())
            {
                return 1;
            }

            Sc("stop " + Info.ServiceName);
            WaitForState("STOPPED");
            return 0;
        }
        #endregion

        #region <<< sc >>>
        private static string Query()
        {
            return Sc("query " + Info.ServiceName);
        }

        /// <summary>
        /// sc answers a start or stop while the service is still pending; this waits up to 10
        /// seconds for the state asked for.
        /// </summary>
        private static void WaitForState(string State)
        {
            for (int i = 0; i < 100 && !Query().Contains(State); i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Runs sc and returns what it printed; empty when it can't be run.
        /// </summary>
        private static string Sc(string Arguments)
        {
            try
            {
                ProcessStartInfo StartInfo = new ProcessStartInfo("sc", Arguments);
                StartInfo.UseShellExecute = false;
                StartInfo.RedirectStandardOutput = true;
                StartInfo.CreateNoWindow = true;

                using (Process Sc = Process.Start(StartInfo))
                {
                    string Output = Sc.StandardOutput.ReadToEnd();
                    Sc.WaitForExit();
                    return Output;
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion
    }
}
