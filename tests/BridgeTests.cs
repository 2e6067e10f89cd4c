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
        /// Raises the record header's version byte of the first write (the ClientHello) to 3, as a
        /// TLS 1.2 client such as Java's sends it; the header is outside the handshake hash.
        /// </summary>
        private class Tls12RecordStream : Stream
        {
            private Stream m_Inner;
            private bool m_First = true;

            public Tls12RecordStream(Stream mInner)
            {
                m_Inner = mInner;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                if (m_First && count > 2 && buffer[offset] == 22)
                {
                    buffer[offset + 2] = 3;
                }
                m_First = false;
                m_Inner.Write(buffer, offset, count);
            }

            public override int Read(byte[] buffer, int offset, int count) { return m_Inner.Read(buffer, offset, count); }
            public override void Flush() { m_Inner.Flush(); }
            public override bool CanRead { get { return true; } }
            public override bool CanWrite { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }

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
            if (Server.EnableSSL)
            {
                Server.ServerCertificate = new GetCertificate.CertificateSocket().GetServerCertificate();
            }
            Server.StartListen(Port);
            return Server;
        }

        internal static Stream Connect(int Port, bool Tls, bool RaiseRecordVersion = true)
        {
            TcpClient Client = null;
            StandIn.WaitFor(() =>
            {
                try { Client = new TcpClient("127.0.0.1", Port); return true; }
                catch (SocketException) { return false; }
            });
            Client.ReceiveTimeout = 5000;
            Stream Stream = Client.GetStream();
            if (!Tls)
            {
                return Stream;
            }

            SslStream Ssl = new SslStream(RaiseRecordVersion ? new Tls12RecordStream(Stream) : Stream, false, (s, c, ch, e) => true);
            Ssl.AuthenticateAsClient("localhost", null, SslProtocols.Tls12, false);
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
                while (!(Answer.ToString().Contains("F/W") && Answer.ToString().EndsWith("\r\n")))
                {
                    int Count = Client.Read(Buffer, 0, Buffer.Length);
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
            return Answer.ToString();
        }

        /// <summary>
        /// Sends a label and then "~B": the label is printed whole and the answer comes back.
        /// Data a client sends just after an answer reaches it can be cut off, since the bridge
        /// then checks the socket while its own read may be taking that data.
        /// </summary>
        internal static void AssertBridges(Stream Client, StandIn Devices)
        {
            byte[] Label = Enumerable.Range(0, 6000).Select(x => (byte)('A' + x % 26)).Concat(Encoding.ASCII.GetBytes("\r\n")).ToArray();
            Client.Write(Label, 0, Label.Length);
            Client.Write(Encoding.ASCII.GetBytes("~B\r\n"), 0, 4);

            string Answer = ReadAnswer(Client);
            Assert.Contains("BOOT", Answer);
            Assert.Contains("F/W", Answer);
            Assert.Equal(Label.Concat(Encoding.ASCII.GetBytes("~B\r\n")), Devices.Printed("001A2B3C4D5E"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ClientReachesThePrinter(bool EnableSSL)
        {
            StandIn Devices = new StandIn();
            int Port = FreePort();
            TCP2BLE Server = StartBridge(Port, EnableSSL, StandIn.Printer1Address);
            try
            {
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
            new StandIn();
            int PlainPort = FreePort();
            TCP2BLE Plain = StartBridge(PlainPort, false, StandIn.Printer1Address);
            int TlsPort = FreePort();
            TCP2BLE Tls = StartBridge(TlsPort, true, StandIn.Printer1Address);
            try
            {
                Assert.ThrowsAny<Exception>(() => Connect(PlainPort, true));
                // A ClientHello whose record header says TLS 1.0.
                Assert.ThrowsAny<Exception>(() => Connect(TlsPort, true, false));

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

        [Fact]
        public void UnknownPrinterClosesTheConnection()
        {
            new StandIn();
            int Port = FreePort();
            TCP2BLE Server = StartBridge(Port, false, StandIn.BandAddress.Replace("1", "2"));
            try
            {
                using (Stream Client = Connect(Port, false))
                {
                    Client.Write(Encoding.ASCII.GetBytes("~B\r\n"), 0, 4);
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
