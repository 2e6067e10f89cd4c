using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using GoBleService;
using Xunit;

namespace Tests
{
    public class BridgeTests
    {
        /// <summary>
        /// Binds port 0 so the system picks a free loopback port, reads which one it chose, then
        /// releases it for the bridge to take.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            int Port = ((IPEndPoint)Listener.LocalEndpoint).Port;
            Listener.Stop();
            return Port;
        }

        /// <summary>
        /// A bridge set up as GoBleService's StartServiceThread does.
        /// </summary>
        private static TCP2BLE StartBridge(int Port, bool EnableSSL, string BluetoothAddress)
        {
            LogTests.Init();
            TCP2BLE Server = new TCP2BLE();
            Server.BluetoothAddress = BluetoothAddress;
            Server.ScanTimeout_ms = 10000;
            Server.EnableSSL = EnableSSL;
            // A certificate is loaded only when TLS is on.
            if (Server.EnableSSL)
            {
                Server.ServerCertificate = new GetCertificate.CertificateSocket().GetServerCertificate();
            }
            Server.StartListen(Port);
            return Server;
        }

        internal static Stream Connect(int Port, bool Tls, SslProtocols Protocol = SslProtocols.Tls12)
        {
            TcpClient Client = null;
            // The lambda returns false while the connection is refused, so the wait repeats until
            // the bridge accepts.
            StandIn.WaitFor(() =>
            {
                try { Client = new TcpClient("127.0.0.1", Port); return true; }
                catch (SocketException) { return false; }
            });
            // After 5 s without data a read throws IOException, which ReadAnswer catches, so a
            // bridge that never answers yields whatever arrived, often an empty string.
            Client.ReceiveTimeout = 5000;
            Stream Stream = Client.GetStream();
            if (!Tls)
            {
                return Stream;
            }

            // The callback accepts whatever certificate the bridge presents, so the handshake does
            // not depend on the machine's trusted roots.
            SslStream Ssl = new SslStream(Stream, false, (s, c, ch, e) => true);
            // No client certificates are offered, Protocol fixes the TLS version tried, and
            // revocation is not checked.
            Ssl.AuthenticateAsClient("localhost", null, Protocol, false);
            return Ssl;
        }

        /// <summary>
        /// What the bridge answers until it has sent the firmware block or closed the connection.
        /// </summary>
        internal static string ReadAnswer(Stream Client)
        {
            StringBuilder Answer = new StringBuilder();
            byte[] Buffer = new byte[1024];
            try
            {
                // Stops once the text holds "F/W" and ends in CRLF, so a firmware line that has
                // only partly arrived keeps the loop reading.
                while (!(Answer.ToString().Contains("F/W") && Answer.ToString().EndsWith("\r\n")))
                {
                    int Count = Client.Read(Buffer, 0, Buffer.Length);
                    // Zero bytes means the bridge closed the connection.
                    if (Count == 0)
                    {
                        break;
                    }
                    Answer.Append(Encoding.ASCII.GetString(Buffer, 0, Count));
                }
            }
            catch (IOException)
            {
            }
            // A read timeout or a reset also ends here and returns the partial text, so a client
            // the bridge drops before answering gets "".
            return Answer.ToString();
        }

        /// <summary>
        /// Sends a label and then "~B": the label is printed whole and the answer comes back once.
        /// Data a client sends just after an answer reaches it can be cut off, since the bridge
        /// then checks the socket while its own read may be taking that data.
        /// </summary>
        internal static void AssertBridges(Stream Client, StandIn Devices)
        {
            // 6002 bytes: the alphabet repeated ('A' + x % 26 gives 'A' at 0, 'Z' at 25 and 'A'
            // again at 26), then CRLF.
            byte[] Label = Enumerable.Range(0, 6000).Select(x => (byte)('A' + x % 26)).Concat(Encoding.ASCII.GetBytes("\r\n")).ToArray();
            Client.Write(Label, 0, Label.Length);
            // Both writes go out before any answer is read, so nothing is sent in the window the
            // summary warns of.
            Client.Write(Encoding.ASCII.GetBytes("~B\r\n"), 0, 4);

            Assert.Equal(StandIn.Printer1Answer, ReadAnswer(Client));
            // The key is the MAC without colons, the form StandInRadio uses for the device's .prn
            // file. The printed bytes must be exactly the 6002-byte label followed by the 4 bytes
            // of ~B.
            Assert.Equal(Label.Concat(Encoding.ASCII.GetBytes("~B\r\n")), Devices.Printed("001A2B3C4D5E"));
        }

        /// <summary>
        /// A client, then one on a new port.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ClientReachesThePrinter(bool EnableSSL)
        {
            int Port = FreePort();
            TCP2BLE Server = StartBridge(Port, EnableSSL, StandIn.Printer1Address);
            try
            {
                StandIn Devices = new StandIn();
                using (Stream Client = Connect(Port, EnableSSL))
                {
                    AssertBridges(Client, Devices);
                }

                // AssertBridges expects exactly one label in the printed bytes, so a new StandIn
                // is made before the second client.
                Devices = new StandIn();
                Port = FreePort();
                // Assigning Port on the running bridge is expected to move its listener, so the
                // next client connects on the new port.
                Server.Port = Port;
                using (Stream Client = Connect(Port, EnableSSL))
                {
                    AssertBridges(Client, Devices);
                }
            }
            finally
            {
                Server.StopListen();
            }
        }

        [Fact]
        public void ClientOfTheWrongModeIsRefused()
        {
            // Constructed only for its effect; the object itself is not used.
            new StandIn();
            int PlainPort = FreePort();
            TCP2BLE Plain = StartBridge(PlainPort, false, StandIn.Printer1Address);
            int TlsPort = FreePort();
            TCP2BLE Tls = StartBridge(TlsPort, true, StandIn.Printer1Address);
            try
            {
                // A TLS handshake against the plain bridge must fail.
                Assert.ThrowsAny<Exception>(() => Connect(PlainPort, true));
                // The TLS bridge must refuse a client that offers only TLS 1.0.
                Assert.ThrowsAny<Exception>(() => Connect(TlsPort, true, SslProtocols.Tls));

                // A plain client on the TLS port sends bytes that are not a handshake, so no
                // answer comes. ReadAnswer returns "" when the bridge closes or the 5 s timeout
                // passes.
                using (Stream Client = Connect(TlsPort, false))
                {
                    Client.Write(Encoding.ASCII.GetBytes("~B\r\n"), 0, 4);
                    Assert.Equal("", ReadAnswer(Client));
                }
            }
            finally
            {
                Plain.StopListen();
                Tls.StopListen();
            }
        }

        /// <summary>
        /// One client streams a label while another writes: each keeps its own connection and
        /// gets its own answer.
        /// </summary>
        [Fact]
        public void TwoClientsAtOnceKeepTheirOwnConnections()
        {
            StandIn Devices = new StandIn();
            int Port = FreePort();
            TCP2BLE Server = StartBridge(Port, false, StandIn.Printer1Address);
            try
            {
                using (Stream First = Connect(Port, false))
                using (Stream Second = Connect(Port, false))
                {
                    byte[] Line = Encoding.ASCII.GetBytes("B\r\n");
                    // 60003 bytes: 60000 'A' followed by the 3-byte line.
                    byte[] Label = Enumerable.Repeat((byte)'A', 60000).Concat(Line).ToArray();
                    // Once the second client's line is printed, both have taken the printer.
                    Second.Write(Line, 0, Line.Length);
                    // 3 printed bytes means the second client's line got through.
                    Assert.True(StandIn.WaitFor(() => Devices.Printed("001A2B3C4D5E").Length == Line.Length));
                    First.Write(Label, 0, Label.Length);
                    // More than 3 bytes means the first client's label has started to arrive.
                    Assert.True(StandIn.WaitFor(() => Devices.Printed("001A2B3C4D5E").Length > Line.Length));
                    Second.Write(Line, 0, Line.Length);
                    // 60003 + 2 × 3 = 60009: the whole label plus both of the second client's
                    // lines.
                    Assert.True(StandIn.WaitFor(() => Devices.Printed("001A2B3C4D5E").Length == Label.Length + 2 * Line.Length));

                    // The second client asks first, then the first; each must get the full answer
                    // on its own stream.
                    foreach (Stream Client in new[] { Second, First })
                    {
                        Client.Write(Encoding.ASCII.GetBytes("~B\r\n"), 0, 4);
                        Assert.Equal(StandIn.Printer1Answer, ReadAnswer(Client));
                    }
                }
            }
            finally
            {
                Server.StopListen();
            }
        }

        [Fact]
        public void UnknownPrinterClosesTheConnection()
        {
            new StandIn();
            int Port = FreePort();
            // An address formed from the band's, which the test takes to match no listed device.
            TCP2BLE Server = StartBridge(Port, false, StandIn.BandAddress.Replace("1", "2"));
            try
            {
                using (Stream Client = Connect(Port, false))
                {
                    Client.Write(Encoding.ASCII.GetBytes("~B\r\n"), 0, 4);
                    // The bridge closes the connection to the unknown printer without a reply, so
                    // the answer is empty.
                    Assert.Equal("", ReadAnswer(Client));
                }
            }
            finally
            {
                Server.StopListen();
            }
        }
    }
}
