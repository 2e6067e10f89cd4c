/*
 * Tests for Log that write messages carrying a fresh mark, then read the log files back while the
 * logger still holds them open. Init guards Log.Init with a static flag, and ReadShared is also
 * used by ServiceControlTests. Dated rebuilds a file path from the current time, as the logger
 * lays files out.
 */
using System;
using System.IO;
using LibLog;
using Xunit;

namespace Tests
{
    public class LogTests
    {
        private static bool m_Init = false;

        /// <summary>
        /// Log.Init opens the files anew, so a process runs it once, as the programs do.
        /// </summary>
        internal static void Init()
        {
            if (!m_Init)
            {
                Log.Init();
                m_Init = true;
            }
        }

        /// <summary>
        /// Reads a log file that clsLog still holds open for writing.
        /// </summary>
        internal static string ReadShared(string FilePath)
        {
            if (!File.Exists(FilePath))
            {
                return "";
            }

            // FileShare.ReadWrite lets this handle open alongside the writer's open handle; a
            // narrower share mode would conflict with it.
            using (FileStream Stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader Reader = new StreamReader(Stream))
            {
                return Reader.ReadToEnd();
            }
        }

        private static string Dated(string Body, string Format)
        {
            // Files sit under LogPath, then a yyyy_MM folder, then a MMdd folder; the name is Body
            // plus the Format timestamp, such as Debug_yyyy_MMdd_HH.log.
            string Folder = Path.Combine(Log.LogPath, DateTime.Now.ToString("yyyy_MM"), DateTime.Now.ToString("MMdd"));
            return Path.Combine(Folder, Body + DateTime.Now.ToString(Format) + ".log");
        }

        [Fact]
        public void CategoriesLandInTheirDatedFiles()
        {
            // The mark is 32 hex digits without hyphens, so lines from earlier runs in the same
            // file can't match.
            string Mark = Guid.NewGuid().ToString("N");
            Init();
            Log.Enable = true;

            Log.Debug("debug " + Mark);
            Log.TCP("tcp " + Mark);
            Log.Error("error " + Mark);

            Assert.Contains("debug " + Mark, ReadShared(Dated("Debug", "_yyyy_MMdd_HH")));
            Assert.Contains("tcp " + Mark, ReadShared(Dated("TCP", "_yyyy_MMdd_HH")));
            // Error lines carry the "<< Error >>" prefix and go both to the daily Error file and
            // to the hourly Txn file.
            Assert.Contains("<< Error >>error " + Mark, ReadShared(Dated("Error", "_yyyy_MMdd")));
            Assert.Contains("<< Error >>error " + Mark, ReadShared(Dated("Txn", "_yyyy_MMdd_HH")));
        }

        [Fact]
        public void DisabledLogWritesOnlySysInfo()
        {
            string Mark = Guid.NewGuid().ToString("N");
            Init();
            Log.Enable = false;

            Log.SysInfo("info " + Mark);
            Log.Debug("debug " + Mark);

            // The Info file is monthly and sits directly in LogPath, not in the dated folders.
            Assert.Contains("info " + Mark, ReadShared(Path.Combine(Log.LogPath, "Info" + DateTime.Now.ToString("_yyyy_MM") + ".log")));
            Assert.DoesNotContain(Mark, ReadShared(Dated("Debug", "_yyyy_MMdd_HH")));
        }
    }
}
