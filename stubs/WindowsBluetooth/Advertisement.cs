// Stand-in: not Windows' Bluetooth stack (see StandInRadio.cs).
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEAdvertisement
    {
        public string LocalName { get; internal set; }
    }

    public class BluetoothLEAdvertisementReceivedEventArgs
    {
        public ulong BluetoothAddress { get; internal set; }
        public short RawSignalStrengthInDBm { get; internal set; }
        public BluetoothLEAdvertisement Advertisement { get; internal set; }
    }

    /// <summary>
    /// While it runs, reports every listed device's advertisement every 100 ms.
    /// </summary>
    public class BluetoothLEAdvertisementWatcher
    {
        private volatile bool m_Running = false;

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

        public void Start()
        {
            m_Running = true;
            Task.Run(async () =>
            {
                while (m_Running)
                {
                    foreach (StandInDevice Device in StandInRadio.Devices())
                    {
                        var Handler = Received;
                        if (m_Running && Handler != null)
                        {
                            Handler(this, new BluetoothLEAdvertisementReceivedEventArgs
                            {
                                BluetoothAddress = Device.Address,
                                RawSignalStrengthInDBm = Device.Rssi,
                                Advertisement = new BluetoothLEAdvertisement { LocalName = Device.Name },
                            });
                        }
                    }
                    // This stub reports every listed device again every 100 ms, whereas Windows
                    // raises Received only for advertisements the radio actually hears.
                    await Task.Delay(100);
                }
            });
        }

        public void Stop()
        {
            m_Running = false;
        }
    }
}
