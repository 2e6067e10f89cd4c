using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// A device list for the Bluetooth stand-in in a folder of its own, named by BLE_DEVICES.
    /// </summary>
    public class StandIn
    {
        public const string Printer1 = "LabelPrinter-01,00:1A:2B:3C:4D:5E,-52,V1.08";
        public const string Printer2 = "LabelPrinter-02,00:1A:2B:3C:4D:60,-67,V2.01";
        public const string Band = "HeartRate-Band,C4:7C:8D:6A:11:22,-80";

        /// <summary>
        /// The first printer's answer to "~B".
        /// </summary>
        public const string Printer1Answer = "BOOT VER: V1.08\r\nF/W VER: V1.08\r\n";

        /// <summary>
        /// Decimal addresses, as FrmMain and the INI keep them.
        /// </summary>
        public static readonly string Printer1Address = Convert.ToUInt64("001A2B3C4D5E", 16).ToString();
        public static readonly string BandAddress = Convert.ToUInt64("C47C8D6A1122", 16).ToString();

        public string Folder = Path.Combine(Path.GetTempPath(), "ble-" + Guid.NewGuid().ToString("N"));

        public StandIn(params string[] Devices)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(Path.Combine(Folder, "devices.txt"), Devices);
            Environment.SetEnvironmentVariable("BLE_DEVICES", Path.Combine(Folder, "devices.txt"));
        }

        public StandIn() : this(Printer1, Printer2, Band)
        {
        }

        /// <summary>
        /// Reads the printed bytes while the stand-in may still be writing them.
        /// </summary>
        public byte[] Printed(string Mac)
        {
            string FilePath = Path.Combine(Folder, Mac + ".prn");
            if (!File.Exists(FilePath))
            {
                return new byte[0];
            }

            using (FileStream Stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (MemoryStream Bytes = new MemoryStream())
            {
                Stream.CopyTo(Bytes);
                return Bytes.ToArray();
            }
        }

        /// <summary>
        /// Waits up to Timeout_ms for the condition, checking every 50 ms.
        /// </summary>
        public static bool WaitFor(Func<bool> Condition, int Timeout_ms = 5000)
        {
            DateTime End = DateTime.Now.AddMilliseconds(Timeout_ms);
            while (!Condition())
            {
                if (DateTime.Now > End)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(50);
            }
            return true;
        }
    }
}
