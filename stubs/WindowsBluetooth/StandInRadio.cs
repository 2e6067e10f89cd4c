// Stand-in: not Windows' Bluetooth stack. The devices "in range" are the lines of the text file
// that the environment variable BLE_DEVICES names: local name, MAC address, RSSI and, for a
// printer, its firmware version, separated by commas ('#' starts a comment line). Without the
// variable, or without its file, there is no adapter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Windows.Devices.Bluetooth
{
    /// <summary>
    /// One listed device.
    /// </summary>
    internal class StandInDevice
    {
        public string Name;
        public ulong Address;
        public short Rssi;
        public string Firmware;

        /// <summary>
        /// Every byte written to the device is appended to this file, beside the list.
        /// </summary>
        public string PrnPath;
    }

    internal static class StandInRadio
    {
        public static string ListPath
        {
            get
            {
                string FilePath = Environment.GetEnvironmentVariable("BLE_DEVICES");
                return string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath) ? null : Path.GetFullPath(FilePath);
            }
        }

        public static List<StandInDevice> Devices()
        {
            List<StandInDevice> Devices = new List<StandInDevice>();
            string FilePath = ListPath;
            if (FilePath == null)
            {
                return Devices;
            }

            foreach (string Line in File.ReadAllLines(FilePath))
            {
                string[] Fields = Line.Split(',');
                if (Line.TrimStart().StartsWith("#") || Fields.Length < 3)
                {
                    continue;
                }

                string Mac = Fields[1].Trim().Replace(":", "");
                Devices.Add(new StandInDevice
                {
                    Name = Fields[0].Trim(),
                    Address = ulong.Parse(Mac, NumberStyles.HexNumber),
                    Rssi = short.Parse(Fields[2].Trim()),
                    Firmware = Fields.Length > 3 ? Fields[3].Trim() : "",
                    PrnPath = Path.Combine(Path.GetDirectoryName(FilePath), Mac.ToUpper() + ".prn"),
                });
            }

            return Devices;
        }
    }
}
