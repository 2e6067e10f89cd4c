// Stand-in: not Windows' Bluetooth stack (see StandInRadio.cs).
using System;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace Windows.Devices.Bluetooth
{
    /// <summary>
    /// A listed device, with one service holding a characteristic to write to and one that
    /// notifies.
    /// </summary>
    public class BluetoothLEDevice : IDisposable
    {
        private GattDeviceService m_Service;

        private BluetoothLEDevice(StandInDevice mDevice)
        {
            m_Service = new GattDeviceService(mDevice);
        }

        /// <summary>
        /// The device with that address, or null when it is not in the list.
        /// </summary>
        public static Task<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            StandInDevice Device = StandInRadio.Devices().Find(x => x.Address == bluetoothAddress);
            return Task.FromResult(Device == null ? null : new BluetoothLEDevice(Device));
        }

        public Task<GattDeviceServicesResult> GetGattServicesAsync()
        {
            return Task.FromResult(new GattDeviceServicesResult(m_Service));
        }

        public void Dispose()
        {
            m_Service.Closed = true;
        }
    }
}
