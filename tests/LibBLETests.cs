using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LibBLE;
using Xunit;

namespace Tests
{
    public class LibBLETests
    {
        [Fact]
        public void ScanReportsEachListedDeviceOnce()
        {
            new StandIn();
            List<BLEInfo> Seen = new List<BLEInfo>();
            // Locked so that reports arriving together cannot corrupt the list.
            Action<BLEInfo> Collect = x => { lock (Seen) Seen.Add(x); };
            BLEScan.BLE_Received += Collect;
            try
            {
                Assert.True(BLEScan.IsBleExist());
                BLEScan.Start(500).Wait();
            }
            finally
            {
                // Unsubscribed in finally, since BLE_Received is static and outlives the test.
                BLEScan.BLE_Received -= Collect;
            }

            // Sorted before comparing, as the order of reports is not fixed; each name appearing
            // once shows that no device was reported twice.
            Assert.Equal(new[] { "HeartRate-Band", "LabelPrinter-01", "LabelPrinter-02" }, Seen.Select(x => x.Name).OrderBy(x => x));
            BLEInfo Printer = Seen.Single(x => x.Name == "LabelPrinter-01");
            Assert.Equal("00:1A:2B:3C:4D:5E", Printer.MacAddress);
            Assert.Equal(-52, Printer.RSSI);
            // BluetoothAddress prints as the same string that Connect takes.
            Assert.Equal(StandIn.Printer1Address, Printer.BluetoothAddress.ToString());
            // GetInfo's index follows the order in which devices were reported.
            Assert.Contains(Seen[2].MacAddress, BLEScan.GetInfo(2));

            Environment.SetEnvironmentVariable("BLE_DEVICES", null);
            Assert.False(BLEScan.IsBleExist());
        }

        [Fact]
        public void PrinterAnswersTheFirmwareCommand()
        {
            new StandIn();
            BLECtrl BLE = new BLECtrl();
            StringBuilder Answer = new StringBuilder();
            BLE.ReadCallBack += x => { lock (Answer) Answer.Append(Encoding.ASCII.GetString(x)); };

            Assert.True(BLE.Connect(StandIn.Printer1Address).Result);
            BLE.SendCommand("~B\r\n").Wait();

            Assert.True(StandIn.WaitFor(() => { lock (Answer) return Answer.ToString().Contains("BOOT") && Answer.ToString().Contains("F/W V"); }));
            BLE.Disconnect().Wait();
        }

        [Fact]
        public void SentBytesArriveWholeAndInOrder()
        {
            StandIn Devices = new StandIn();
            // x * 7 truncated to a byte, so neighbouring bytes differ and their order matters.
            byte[] Data = Enumerable.Range(0, 1000).Select(x => (byte)(x * 7)).ToArray();
            BLECtrl BLE = new BLECtrl();

            // Send before Connect returns false rather than throwing.
            Assert.False(BLE.Send(Data).Result);
            Assert.True(BLE.Connect(StandIn.Printer1Address).Result);
            Assert.True(BLE.Send(Data).Result);
            BLE.Disconnect().Wait();

            Assert.Equal(Data, Devices.Printed("001A2B3C4D5E"));
            Assert.False(BLE.Send(Data).Result);
        }

        [Fact]
        public void ConnectFailsWithoutAListedAddress()
        {
            // Only the second printer is passed here, and connecting to the first must fail.
            new StandIn(StandIn.Printer2);
            BLECtrl BLE = new BLECtrl();

            // An empty string and text that is not a number are both refused.
            Assert.False(BLE.Connect("").Result);
            Assert.False(BLE.Connect("not a number").Result);
            Assert.False(BLE.Connect(StandIn.Printer1Address).Result);
        }
    }
}
