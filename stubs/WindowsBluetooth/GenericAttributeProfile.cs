// Stand-in: not Windows' Bluetooth stack (see StandInRadio.cs). A written device appends the bytes
// to its .prn file; a printer (a device listed with a firmware version) answers a line "~B" with
// its firmware block through the notifying characteristic.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus
    {
        Success,
        Unreachable,
    }

    [Flags]
    public enum GattCharacteristicProperties
    {
        None = 0,
        Write = 8,
        Notify = 16,
    }

    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        None = 0,
        Notify = 1,
    }

    public class GattDeviceServicesResult
    {
        internal GattDeviceServicesResult(GattDeviceService mService)
        {
            Services = new List<GattDeviceService> { mService };
        }

        /// <summary>
        /// Status is fixed at Success in this stub, whereas Windows can report Unreachable for a
        /// failed service query; Connect's check of it never fails here.
        /// </summary>
        public GattCommunicationStatus Status { get { return GattCommunicationStatus.Success; } }
        public IReadOnlyList<GattDeviceService> Services { get; private set; }
    }

    public class GattCharacteristicsResult
    {
        public GattCommunicationStatus Status { get { return GattCommunicationStatus.Success; } }
        public IReadOnlyList<GattCharacteristic> Characteristics { get; internal set; }
    }

    public class GattDeviceService
    {
        private GattCharacteristic m_Write;
        private GattCharacteristic m_Notify;

        /// <summary>
        /// Set when the device is let go; writes then fail.
        /// </summary>
        internal bool Closed;

        internal GattDeviceService(StandInDevice mDevice)
        {
            m_Notify = new GattCharacteristic(this, mDevice, GattCharacteristicProperties.Notify);
            m_Write = new GattCharacteristic(this, mDevice, GattCharacteristicProperties.Write);
        }

        public Task<GattCharacteristicsResult> GetCharacteristicsAsync()
        {
            return Task.FromResult(new GattCharacteristicsResult { Characteristics = new List<GattCharacteristic> { m_Notify, m_Write } });
        }

        /// <summary>
        /// Takes the bytes written: appends them to the .prn file and answers each "~B" line.
        /// </summary>
        internal void Received(StandInDevice mDevice, byte[] mData, StringBuilder mLine)
        {
            using (FileStream Prn = new FileStream(mDevice.PrnPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                Prn.Write(mData, 0, mData.Length);
            }

            foreach (byte Byte in mData)
            {
                if (Byte != '\n')
                {
                    mLine.Append((char)Byte);
                    continue;
                }

                string Line = mLine.ToString().TrimEnd('\r');
                mLine.Clear();
                if (Line == "~B" && mDevice.Firmware.Length > 0)
                {
                    byte[] Answer = Encoding.ASCII.GetBytes("BOOT VER: " + mDevice.Firmware + "\r\nF/W VER: " + mDevice.Firmware + "\r\n");
                    Task.Run(() => m_Notify.Notify(Answer));
                }
            }
        }
    }

    public class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; internal set; }
    }

    public class GattCharacteristic
    {
        private GattDeviceService m_Service;
        private StandInDevice m_Device;
        private StringBuilder m_Line = new StringBuilder();
        private bool m_Subscribed = false;

        internal GattCharacteristic(GattDeviceService mService, StandInDevice mDevice, GattCharacteristicProperties mProperties)
        {
            m_Service = mService;
            m_Device = mDevice;
            CharacteristicProperties = mProperties;
        }

        public GattCharacteristicProperties CharacteristicProperties { get; private set; }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public Task<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            m_Subscribed = clientCharacteristicConfigurationDescriptorValue == GattClientCharacteristicConfigurationDescriptorValue.Notify;
            // In this stub the descriptor write always succeeds, even on a closed device, whereas
            // Windows can report a failed write. Connect's failure path after subscribing
            // therefore never runs here.
            return Task.FromResult(GattCommunicationStatus.Success);
        }

        /// <summary>
        /// One write takes at most 20 bytes, as a BLE write without a larger MTU does.
        /// </summary>
        public Task<GattCommunicationStatus> WriteValueAsync(IBuffer value)
        {
            byte[] Data = ((StandInBuffer)value).Data;
            if (m_Service.Closed || Data.Length > 20 || (CharacteristicProperties & GattCharacteristicProperties.Write) == 0)
            {
                return Task.FromResult(GattCommunicationStatus.Unreachable);
            }

            // The device takes one write at a time.
            lock (m_Line)
            {
                m_Service.Received(m_Device, Data, m_Line);
            }
            return Task.FromResult(GattCommunicationStatus.Success);
        }

        /// <summary>
        /// Sends the answer to the subscriber in notifications of at most 20 bytes.
        /// </summary>
        internal void Notify(byte[] mData)
        {
            for (int Offset = 0; Offset < mData.Length; Offset += 20)
            {
                var Handler = ValueChanged;
                if (!m_Subscribed || m_Service.Closed || Handler == null)
                {
                    return;
                }

                byte[] Piece = new byte[Math.Min(20, mData.Length - Offset)];
                Array.Copy(mData, Offset, Piece, 0, Piece.Length);
                Handler(this, new GattValueChangedEventArgs { CharacteristicValue = new StandInBuffer(Piece) });
            }
        }
    }
}
