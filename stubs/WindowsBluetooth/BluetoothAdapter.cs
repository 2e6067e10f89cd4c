// Stand-in: not Windows' Bluetooth stack (see StandInRadio.cs).
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Devices.Bluetooth
{
    public class BluetoothAdapter
    {
        /// <summary>
        /// The adapter, or null when there is no device list.
        /// </summary>
        public static Task<BluetoothAdapter> GetDefaultAsync()
        {
            return Task.FromResult(StandInRadio.ListPath == null ? null : new BluetoothAdapter());
        }
    }
}
