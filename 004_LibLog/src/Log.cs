/*
 * Static logging front end that sends messages to six channel files (info, transaction, BLE, TCP,
 * debug, error) under one Log folder. Each channel has its own clsLog and its own lock. Init must
 * run first: it creates the folder, fills the per-channel paths, then builds the writers; before
 * that every file write is skipped because the writer is null, though the console echo still
 * happens. Most channels pass on to Debug after writing, and Error passes on to Txn, so one error
 * message lands in the Error, Txn and Debug files and on the console. Enable gates every path
 * except the SysInfo file write.
 */
using System;

using System.IO;


namespace LibLog
{
    public class Log
    {
        /// <summary>
        /// Computed once, when the class is first used; every channel shares this one root folder.
        /// </summary>
        private static string m_LogPath = System.IO.Path.Combine(GoInfo.Info.AppDataPath, "Log");
        public static bool Enable { get; set; }
        public static string LogPath { get { return m_LogPath; } }

        /// <summary>
        /// Null until Init runs; each public method checks for null, so a call made before Init
        /// skips the file write.
        /// </summary>
        private static clsLog m_Log_SysInfo { get; set; }
        private static clsLog m_Log_Txn { get; set; }
        private static clsLog m_Log_BLE { get; set; }
        private static clsLog m_Log_TCP { get; set; }
        private static clsLog m_Log_Debug { get; set; }
        private static clsLog m_Log_Error { get; set; }


        /// <summary>
        /// CreateLogFolder must set these before the clsLog instances are built, because a non-root
        /// clsLog passes its path to Path.Combine, which throws on null.
        /// </summary>
        private static string m_Path_Txn;
        private static string m_Path_BLE;
        private static string m_Path_TCP;
        private static string m_Path_Debug;
        private static string m_Path_Error;

        public static void Init()
        {
            // Runs before the constructors so that the path fields below are no longer null.
            CreateLogFolder();

            // RootLog makes the info channel write monthly files straight into the root folder,
            // not into the dated subfolders the other channels use; clsLog ignores the ByDay mode
            // passed here for a root log.
            m_Log_SysInfo = new clsLog(m_LogPath, "Info", eFileMode.ByDay, "log");
            m_Log_SysInfo.RootLog = true;
            m_Log_Txn = new clsLog(m_Path_Txn, "Txn", eFileMode.ByHour, "log");
            m_Log_BLE = new clsLog(m_Path_BLE, "BLE", eFileMode.ByHour, "log");
            m_Log_TCP = new clsLog(m_Path_TCP, "TCP", eFileMode.ByHour, "log");
            m_Log_Debug = new clsLog(m_Path_Debug, "Debug", eFileMode.ByHour, "log");
            m_Log_Error = new clsLog(m_Path_Error, "Error", eFileMode.ByDay, "log");
        }


        private static void CreateLogFolder()
        {
            if (!Directory.Exists(m_LogPath))
            {
                Directory.CreateDirectory(m_LogPath);
            }

            m_Path_Txn = m_LogPath;
            m_Path_BLE = m_LogPath;
            m_Path_TCP = m_LogPath;
            m_Path_Debug = m_LogPath;
            m_Path_Error = m_LogPath;
        }

        /// <summary>
        /// Closes the shared static writers even though it is an instance method; a later write
        /// reopens its file, because clsLog reopens whenever its writer is null.
        /// </summary>
        public void Dispose()
        {
            m_Log_SysInfo.Close();
            m_Log_Txn.Close();
            m_Log_BLE.Close();
            m_Log_TCP.Close();
            m_Log_Debug.Close();
            m_Log_Error.Close();
        }

        /// <summary>
        /// One lock per channel, so writes to different channels never block each other; each lock
        /// is released before the call to Debug or Txn, so no lock is held while another is taken.
        /// </summary>
        private static Object m_Lock_SysInfo = new Object();
        private static Object m_Lock_Txn = new Object();
        private static Object m_Lock_BLE = new Object();
        private static Object m_Lock_TCP = new Object();
        private static Object m_Lock_Debug = new Object();
        private static Object m_Lock_Error = new Object();


        /// <summary>
        /// Unlike the other channels, this file write ignores Enable and stamps the full date,
        /// since the monthly file name does not carry the day; the Debug echo is still gated.
        /// </summary>
        public static void SysInfo(string mData)
        {
            lock (m_Lock_SysInfo)
            {
                if (m_Log_SysInfo != null)
                {
                    m_Log_SysInfo.WriteDate(mData);
                }
            }

            Debug(mData);
        }

        public static void Txn(string mData)
        {
            if (!Enable)
            {
                return;
            }

            lock (m_Lock_Txn)
            {
                if (m_Log_Txn != null)
                {
                    m_Log_Txn.Write(mData);
                }
            }

            Debug(mData);
        }

        public static void BLE(string mData)
        {
            if (!Enable)
            {
                return;
            }

            lock (m_Lock_BLE)
            {
                if (m_Log_BLE != null)
                {
                    m_Log_BLE.Write(mData);
                }
            }

            Debug(mData);
        }
        /// <summary>
        /// Raw bytes go to the BLE file with no timestamp or line break, and the same bytes then go
        /// to the Debug file.
        /// </summary>
        public static void BLE(byte[] mData)
        {
            if (!Enable)
            {
                return;
            }

            lock (m_Lock_BLE)
            {
                if (m_Log_BLE != null)
                {
                    m_Log_BLE.WriteByte(mData);
                }
            }

            Debug(mData);
        }



        public static void TCP(string mData)
        {
            if (!Enable)
            {
                return;
            }

            lock (m_Lock_TCP)
            {
                if (m_Log_TCP != null)
                {
                    m_Log_TCP.Write(mData);
                }
            }

            Debug(mData);
        }

        public static void TCP(byte[] mData)
        {
            if (!Enable)
            {
                return;
            }

            lock (m_Lock_TCP)
            {
                if (m_Log_TCP != null)
                {
                    m_Log_TCP.WriteByte(mData);
                }
            }

            Debug(mData);
        }

        public static void Error(string mData)
        {
            if (!Enable)
            {
                return;
            }

            // The prefix is added before passing the message on, so the Txn and Debug copies carry
            // it as well.
            mData = "<< Error >>" + mData;

            lock (m_Lock_Error)
            {
                if (m_Log_Error != null)
                {
                    m_Log_Error.Write(mData);
                }
            }

            // Txn checks Enable again and then calls Debug, so one error produces three file
            // entries and one console line.
            Txn(mData);
        }

        public static void Debug(string mData)
        {
            if (!Enable)
            {
                return;
            }

            lock (m_Lock_Debug)
            {
                if (m_Log_Debug != null)
                {
                    m_Log_Debug.Write(mData);
                }
            }

            // Echoes to the console only in an interactive process; under a non-interactive one,
            // such as a service, this line is skipped.
            if (Environment.UserInteractive)
            {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + mData);
            }
        }


        public static void Debug(byte[] mData)
        {
            if (!Enable)
            {
                return;
            }

            lock (m_Lock_Debug)
            {
                if (m_Log_Debug != null)
                {
                    m_Log_Debug.WriteByte(mData);
                }
            }

            if (Environment.UserInteractive)
            {
                // The bytes are decoded as UTF-8 only for the console; the Debug file still
                // receives them raw.
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + System.Text.Encoding.UTF8.GetString(mData));
            }
        }




    }
}
