using System;
using System.Net.Security;
using System.Net.Sockets;

namespace AsyncSocket
{
    /// <summary>
    /// State of one client connection, handed from one asynchronous read to the next.
    /// </summary>
    public class clsStateObject
    {
        public Socket WorkSocket { get; set; }

        /// <summary>
        /// Set only when the connection runs over TLS.
        /// </summary>
        public SslStream WorkSslStream { get; set; }

        /// <summary>
        /// Receive buffer; every read asks for at most its 4096 bytes.
        /// </summary>
        public byte[] Buffer = new byte[4096];

        public clsStateObject(Socket mWorkSocket)
        {
            WorkSocket = mWorkSocket;
        }

        /// <summary>
        /// Writes the first length bytes of data to the client through the TLS stream.
        /// </summary>
        public void Send_SSL(byte[] data, int length)
        {
            WorkSslStream.Write(data, 0, length);
            WorkSslStream.Flush();
        }
    }
}
