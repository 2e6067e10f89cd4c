/*
 * Holds one Bluetooth LE connection and moves bytes both ways over it. Connect first drops any
 * earlier connection and looks up the device by address within ScanTimeout_ms. It then takes the
 * first characteristic that accepts writes and the first that notifies, searching all services,
 * and subscribes to the notifying one. Only when every step succeeds are the three fields set,
 * together. Send and SendCommand split data into 20-byte writes on the stored write
 * characteristic, while notifications come in through Characteristic_ValueChanged and go on to
 * ReadCallBack.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;

namespace LibBLE
{
    /// <summary>
    /// One connection to a Bluetooth LE device: a characteristic to write to and one that
    /// notifies.
    /// </summary>
    public class BLECtrl
    {
        /// <summary>
        /// Connect waits this long at most for the device.
        /// </summary>
        public static int ScanTimeout_ms = 10000;

        /// <summary>
        /// Longest piece one BLE write takes without a larger MTU.
        /// </summary>
        private const int MaxWriteLength = 20;

        /// <summary>
        /// Called with each block of bytes the device notifies.
        /// </summary>
        public Action<byte[]> ReadCallBack = null;

        /// <summary>
        /// All three are set together at the end of a successful Connect and cleared together by
        /// Disconnect; a non-null m_Device means connected.
        /// </summary>
        private BluetoothLEDevice m_Device = null;
        private GattCharacteristic m_WriteCharacteristic = null;
        private GattCharacteristic m_NotifyCharacteristic = null;

        #region <<< Connect >>>
        /// <summary>
        /// The address as decimal text; empty or not a number gives false.
        /// </summary>
        public async Task<bool> Connect(string BluetoothAddress)
        {
            ulong Address;
            // Text that is not plain decimal, such as "00:1A:2B:3C:4D:5E", fails here and gives
            // false before Disconnect runs, so any current connection is kept.
            if (!ulong.TryParse(BluetoothAddress, out Address))
            {
                return false;
            }

            return await Connect(Address);
        }

        public async Task<bool> Connect(ulong BluetoothAddress)
        {
            // Any earlier connection is dropped first, so a Connect that then fails leaves the
            // object disconnected.
            await Disconnect();

            Task<BluetoothLEDevice> Find = BluetoothLEDevice.FromBluetoothAddressAsync(BluetoothAddress);
            // The lookup races a delay; thanks to the || order, Find.Result is read only when Find
            // finished first, so it never blocks. A null result means no device with that address.
            if (await Task.WhenAny(Find, Task.Delay(ScanTimeout_ms)) != Find || Find.Result == null)
            {
                return false;
            }

            BluetoothLEDevice Device = Find.Result;
            GattCharacteristic WriteCharacteristic = null;
            GattCharacteristic NotifyCharacteristic = null;

            GattDeviceServicesResult Services = await Device.GetGattServicesAsync();
            if (Services.Status == GattCommunicationStatus.Success)
            {
                foreach (GattDeviceService Service in Services.Services)
                {
                    GattCharacteristicsResult Characteristics = await Service.GetCharacteristicsAsync();
                    // A service whose characteristics can't be read is skipped rather than failing
                    // the whole connection.
                    if (Characteristics.Status != GattCommunicationStatus.Success)
                    {
                        continue;
                    }

                    foreach (GattCharacteristic Characteristic in Characteristics.Characteristics)
                    {
                        // The first match for each role wins, in service then characteristic
                        // order; a characteristic that has both Write and Notify fills both roles.
                        if (WriteCharacteristic == null && (Characteristic.CharacteristicProperties & GattCharacteristicProperties.Write) != 0)
                        {
                            WriteCharacteristic = Characteristic;
                        }
                        if (NotifyCharacteristic == null && (Characteristic.CharacteristicProperties & GattCharacteristicProperties.Notify) != 0)
                        {
                            NotifyCharacteristic = Characteristic;
                        }
                    }
                }
            }

            // Both roles are required; the device is disposed here because no field holds it yet
            // and nothing else would.
            if (WriteCharacteristic == null || NotifyCharacteristic == null)
            {
                Device.Dispose();
                return false;
            }

            // The handler is attached before subscribing so a notification sent right after the
            // descriptor write is not lost, and it is detached again if that write fails.
            NotifyCharacteristic.ValueChanged += Characteristic_ValueChanged;
            GattCommunicationStatus Status = await NotifyCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);
            if (Status != GattCommunicationStatus.Success)
            {
                NotifyCharacteristic.ValueChanged -= Characteristic_ValueChanged;
                Device.Dispose();
                return false;
            }

            m_Device = Device;
            m_WriteCharacteristic = WriteCharacteristic;
            m_NotifyCharacteristic = NotifyCharacteristic;
            return true;
        }

        /// <summary>
        /// Unsubscribes and lets the device go; harmless when not connected.
        /// </summary>
        public async Task Disconnect()
        {
            // The fields are copied and cleared before any await, so Send and a second Disconnect
            // see nothing connected while the unsubscribe below is still running.
            BluetoothLEDevice Device = m_Device;
            GattCharacteristic NotifyCharacteristic = m_NotifyCharacteristic;
            m_Device = null;
            m_WriteCharacteristic = null;
            m_NotifyCharacteristic = null;

            if (Device == null)
            {
                return;
            }

            // An unsubscribe that throws is ignored; finally disposes the device in every case.
            try
            {
                NotifyCharacteristic.ValueChanged -= Characteristic_ValueChanged;
                await NotifyCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.None);
            }
            catch (Exception)
            {
            }
            finally
            {
                Device.Dispose();
            }
        }
        #endregion

        #region <<< Send >>>
        /// <summary>
        /// Writes all the bytes in order, in pieces one BLE write takes; false when a write fails
        /// or nothing is connected.
        /// </summary>
        public async Task<bool> Send(byte[] data)
        {
            GattCharacteristic WriteCharacteristic = m_WriteCharacteristic;
            if (WriteCharacteristic == null)
            {
                return false;
            }

            // For 45 bytes this writes 20, 20 and 5 bytes at offsets 0, 20 and 40. An empty array
            // writes nothing and gives true.
            for (int Offset = 0; Offset < data.Length; Offset += MaxWriteLength)
            {
                byte[] Piece = new byte[Math.Min(MaxWriteLength, data.Length - Offset)];
                Array.Copy(data, Offset, Piece, 0, Piece.Length);

                DataWriter Writer = new DataWriter();
                Writer.WriteBytes(Piece);
                // A failed write stops the loop, and the pieces already written stay sent, so the
                // device may hold only part of data.
                if (await WriteCharacteristic.WriteValueAsync(Writer.DetachBuffer()) != GattCommunicationStatus.Success)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sends the text's bytes as they are.
        /// </summary>
        public async Task SendCommand(string Command)
        {
            // Send's true or false is discarded, so the caller gets no sign of whether the command
            // went out.
            await Send(Encoding.UTF8.GetBytes(Command));
        }
        #endregion

        private void Characteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            // The notification's whole value is copied into a new array. ReadCallBack then runs on
            // the thread that raised the event; nothing here moves it to the UI thread.
            DataReader Reader = DataReader.FromBuffer(args.CharacteristicValue);
            byte[] Data = new byte[Reader.UnconsumedBufferLength];
            Reader.ReadBytes(Data);

            // Taking a local copy keeps a callback that another thread clears between the check
            // and the call from being invoked as null.
            Action<byte[]> CallBack = ReadCallBack;
            if (CallBack != null)
            {
                CallBack(Data);
            }
        }
    }
}
