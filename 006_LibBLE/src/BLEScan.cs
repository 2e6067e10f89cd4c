using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;

namespace LibBLE
{
    /// <summary>
    /// Watches Bluetooth LE advertisements and keeps the devices of the last scan.
    /// </summary>
    public static class BLEScan
    {
        /// <summary>
        /// Called once for each device the scan sees first, from the watcher's thread.
        /// </summary>
        public static Action<BLEInfo> BLE_Received = null;

        /// <summary>
        /// The devices of the last scan, in the order they were reported.
        /// </summary>
        private static List<BLEInfo> m_List = new List<BLEInfo>();
        private static object m_Lock = new object();

        public static bool IsBleExist()
        {
            try
            {
                return BluetoothAdapter.GetDefaultAsync().GetAwaiter().GetResult() != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Forgets the last scan, then watches advertisements for ScanTimeout_ms.
        /// </summary>
        public static async Task Start(int ScanTimeout_ms)
        {
            lock (m_Lock)
            {
                m_List.Clear();
            }

            BluetoothLEAdvertisementWatcher Watcher = new BluetoothLEAdvertisementWatcher();
            Watcher.Received += Watcher_Received;
            Watcher.Start();
            try
            {
                await Task.Delay(ScanTimeout_ms);
            }
            finally
            {
                Watcher.Stop();
                Watcher.Received -= Watcher_Received;
            }
        }

        /// <summary>
        /// Devices without a local name are left out.
        /// </summary>
        private static void Watcher_Received(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            string LocalName = args.Advertisement.LocalName;
            if (string.IsNullOrEmpty(LocalName))
            {
                return;
            }

            BLEInfo Info = new BLEInfo { Name = LocalName, RSSI = args.RawSignalStrengthInDBm, BluetoothAddress = args.BluetoothAddress };
            lock (m_Lock)
            {
                if (m_List.Exists(x => x.BluetoothAddress == Info.BluetoothAddress))
                {
                    return;
                }
                m_List.Add(Info);
            }

            Action<BLEInfo> Received = BLE_Received;
            if (Received != null)
            {
                Received(Info);
            }
        }

        /// <summary>
        /// The fields of the index-th device of the last scan, one a line.
        /// </summary>
        public static string GetInfo(int index)
        {
            lock (m_Lock)
            {
                BLEInfo Info = m_List[index];

                string Result = "Local Name = " + Info.Name + "\r\n";
                Result += "MAC Address = " + Info.MacAddress + "\r\n";
                Result += "RSSI = " + Info.RSSI.ToString() + " dBm\r\n";
                Result += "BLE Address = " + Info.BluetoothAddress.ToString();
                return Result;
            }
        }
    }
}
