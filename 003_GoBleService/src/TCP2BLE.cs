/*
 * Accepts TCP clients, optionally over TLS, and passes their bytes to one BLECtrl link, sending
 * the link's replies back to a client. StartListen starts a thread that loops on BeginAccept,
 * pausing on AcceptDone until AcceptCallback signals it. Each accept connects the BLE link and
 * checks the first bytes against the SSL setting. It then starts an async read whose ReadCallback
 * forwards the data over BLE and arms the next read. BLE data arrives through BLE_ReadCallBack and
 * goes to whichever client BLE_ReadObject last pointed at. DisconnectReset clears a client's
 * entries and drops the BLE link only for the client that connected it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using System.Threading;

using LibBLE;
using AsyncSocket;
using LibLog;

namespace GoBleService
{
    public class TCP2BLE
    {
        /// <summary>
        /// Logged before each traffic dump so that every TCP exchange starts on a new line in the
        /// log.
        /// </summary>
        private byte[] CrLf = { (byte)'\r', (byte)'\n' };

        #region <<< PROPERTY >>>
        public string LocalName { get; set; }
        public string MacAddress { get; set; }
        public string BluetoothAddress { get; set; }
        public int ScanTimeout_ms { get; set; }

        /// <summary>
        /// Keyed by the remote endpoint text (address and port), so a new accept from the same
        /// endpoint replaces and closes the older socket.
        /// </summary>
        private ConcurrentDictionary<string, Socket> SocketPool = new ConcurrentDictionary<string, Socket>();

        /// <summary>
        /// Reset to TLS 1.2 by the constructor and then set for each TLS client from the version
        /// byte of its ClientHello.
        /// </summary>
        private SslProtocols SslProtocol { get; set; }

        private Socket ListenSocket { get; set; }

        /// <summary>
        /// A single BLE link shared by every client of this listener; its ReadCallBack is wired up
        /// in StartListen.
        /// </summary>
        private BLECtrl BLE = new BLECtrl();
        /// <summary>
        /// Paired with the accept loop: it is reset before each BeginAccept and set at the start of
        /// AcceptCallback or by StopListen.
        /// </summary>
        public ManualResetEvent AcceptDone = new ManualResetEvent(false);
        public bool EnableSSL { get; set; }

        /// <summary>
        /// Stop asks the accept loop to end; Terminated becomes true only after the loop exits and
        /// closes the socket. Both start as true, meaning not listening.
        /// </summary>
        public bool Stop { get; set; }
        public bool Terminated { get; set; }

        private int m_Port = 5055;
        public int Port
        {
            get
            {
                return m_Port;
            }
            set
            {
                // Setting a different port restarts the listener at once; setting the same value
                // does nothing.
                if (m_Port != value)
                {
                    m_Port = value;
                    StopListen();
                    StartListen(m_Port);
                }
            }
        }

        /// <summary>
        /// Used as the backlog for Listen, so it caps pending connections that are not yet accepted
        /// rather than live clients.
        /// </summary>
        public int MaxConnect { get; set; }

        public X509Certificate2 ServerCertificate { get; set; }
        #endregion

        #region <<< SocketInfo() >>>
        /// <summary>
        /// Builds the prefix used in TLS error logs; a null socket or one without a remote endpoint
        /// is shown as "Unknown".
        /// </summary>
        private string SocketInfo(ref Socket UseSocket)
        {
            string Result;

            if (UseSocket == null || UseSocket.RemoteEndPoint == null)
            {
                Result = "[ListenPort] " + m_Port.ToString();
                Result += " [Client] " + "Unknown";
                Result += " [EnableSSL] " + EnableSSL.ToString();
            }
            else
            {
                Result = "[ListenPort] " + m_Port.ToString();
                Result += " [Client] " + UseSocket.RemoteEndPoint.ToString();
                Result += " [EnableSSL] " + EnableSSL.ToString();
            }

            return Result;
        }
        #endregion

        #region <<< IsConnected() >>>
        public bool IsConnected(Socket UseSocket)
        {
            bool Result = false;

            try
            {
                // Poll with SelectRead returns true both when data is waiting and when the peer
                // has closed. The socket counts as connected when nothing is readable or when
                // readable bytes are waiting; readable with zero bytes means the peer closed. Any
                // exception, including a null or disposed socket, yields false.
                Result = !UseSocket.Poll(1, SelectMode.SelectRead) || UseSocket.Available != 0;
            }
            catch (Exception)
            {
                Result = false;
            }

            return Result;
        }
        #endregion

        #region <<< TCP2BLE() >>>
        /// <summary>
        /// Starts in the stopped state, in plain TCP mode, with a backlog of 100 and TLS 1.2 as the
        /// default protocol.
        /// </summary>
        public TCP2BLE()
        {
            Stop = true;
            Terminated = true;
            EnableSSL = false;
            MaxConnect = 100;
            SslProtocol = SslProtocols.Tls12;
        }

        /// <summary>
        /// The finalizer runs the same shutdown as StopListen, so a listener that is dropped
        /// without being stopped still releases its port.
        /// </summary>
        ~TCP2BLE()
        {
            StopListen();
        }
        #endregion

        #region <<< StartListen() >>>
        public void StartListen(int nPort)
        {
            // Any earlier listening thread is stopped first, so a restart never leaves two accept
            // loops bound to the port.
            StopListen();

            m_Port = nPort;

            // Replies from the BLE link are routed through BLE_ReadCallBack, which sends them to
            // the client in BLE_ReadObject.
            BLE.ReadCallBack = new Action<byte[]>(BLE_ReadCallBack);

            Thread ListenThread = new Thread(new ThreadStart(StartListen_Thread));
            ListenThread.Start();
        }

        public void StartListen_Thread()
        {
            try
            {
                Stop = false;
                Terminated = false;

                // The static ConnectionCount is shared by all instances, so starting any listener
                // resets the count of callbacks in progress.
                ConnectionCount = 0;

                IPEndPoint LocalEndPoint = new IPEndPoint(IPAddress.Any, Port);

                ListenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                ListenSocket.Bind(LocalEndPoint);
                ListenSocket.Listen(MaxConnect);

                // Only one accept is pending at a time. AcceptCallback sets AcceptDone as its
                // first step, so the next BeginAccept is issued while the earlier client is still
                // being set up.
                do
                {
                    AcceptDone.Reset();

                    ListenSocket.BeginAccept(new AsyncCallback(AcceptCallback), ListenSocket);
                    
                    AcceptDone.WaitOne();
                }
                while (Stop == false);

                // Reached only after Stop becomes true; Terminated is then set so that StopListen
                // can stop waiting.
                ListenSocket.Close();

                Terminated = true;
            }
            catch (Exception ex)
            {
                Log.SysInfo("[Error] ListenPort = " + Port.ToString() + " Callback Fail !!");
                Log.SysInfo("[Error] Unable to open network port " + Port.ToString() + ", maybe it has been used by other software.");
                Log.SysInfo("[Error] ErrMsg = " + ex.Message);
                Log.SysInfo("");
            }
        }

        public void StopListen()
        {
            try
            {
                // Stop is set before the socket is closed, so the woken accept loop sees it and
                // exits instead of issuing another accept.
                Stop = true;

                if (ListenSocket != null)
                {
                    Log.Debug("[Network] Close Port : " + Port.ToString());
                    ListenSocket.Close();
                }

                // Sets AcceptDone repeatedly to wake the accept loop and waits up to about one
                // second (100 tries of 10 ms) for Terminated; after that it returns anyway.
                for (int i = 0; i < 100; i++)
                {
                    AcceptDone.Set();
                    Thread.Sleep(10);

                    if (Terminated)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("[Network] StopListen() Exception : " + ex.ToString());
            }
        }
        #endregion

        #region <<< AcceptCallback() >>>
        public void AcceptCallback(IAsyncResult ar)
        {
            // Releasing the accept loop first lets the next client be accepted while this one goes
            // through the BLE connect and the handshake, both of which block.
            AcceptDone.Set();

            // ConnectionCount counts callbacks now running; the matching decrement is in the
            // finally block, so every path, returns included, undoes it.
            Interlocked.Add(ref ConnectionCount, 1);

            Socket AcceptSocket = null;

            try
            {
                // Also connects the BLE link; null means the accept failed or the link could not
                // be opened, and the client has already been dealt with.
                AcceptSocket = DoAcceptEnd(ref ar);
                if (AcceptSocket == null)
                    return;

                if (!IsConnected(AcceptSocket))
                {
                    DisconnectReset(AcceptSocket);
                    AcceptSocket.Close();
                    return;
                }

                string ClientIP = AcceptSocket.RemoteEndPoint.ToString();

                // A new connection from the same endpoint replaces the older one; the old socket
                // is shut down and closed, ignoring errors from an already dead socket.
                if (SocketPool.ContainsKey(ClientIP))
                {
                    try {
                        SocketPool[ClientIP].Shutdown(SocketShutdown.Both);
                    }
                    catch (Exception){}

                    try {
                        SocketPool[ClientIP].Close();
                    }
                    catch (Exception){}
                }

                // Written after the possible removal above so that the pool holds only the newest
                // socket for this endpoint.
                SocketPool[ClientIP] = AcceptSocket;

                clsStateObject ReadObject = new clsStateObject(AcceptSocket);
                // The newest client becomes the target for BLE replies until another client sends
                // data or connects.
                BLE_ReadObject = ReadObject;

                if (IsConnected(AcceptSocket))
                {
                    byte[] HeadByte = new byte[11];
                    // Peeking leaves the 11 bytes in the socket buffer, so the TLS handshake or
                    // the first plain read still receives them.
                    AcceptSocket.Receive(HeadByte, 0, 11, SocketFlags.Peek);

                    if (EnableSSL == true)
                    {
                        // 啟用SSL功能
                        if (Char.IsLetter((char)HeadByte[0]) == false || Char.IsLetter((char)HeadByte[1]) == false)
                        {
                            // The checks run only when one of the first two bytes is not a letter.
                            // A first byte of 22 is a TLS handshake record, and byte 10 is then
                            // the minor part of the version in the ClientHello.
                            if (HeadByte[0].ToString() == "22")
                            {
                                // TLS Message
                                switch (HeadByte[10].ToString())
                                {
                                    // Minor version 1 is TLS 1.0, which is refused and the
                                    // connection closed.
                                    case "1":
                                        Log.Error(SocketInfo(ref AcceptSocket) + " [ErrMsg] The client program sends the transaction using the TLS 1.0 protocol");
                                        Log.Error("This program only supports TLS 1.2 protocols");

                                        AcceptSocket.Shutdown(SocketShutdown.Both);
                                        AcceptSocket.Close();
                                        return;

                                    // Minor version 2 is TLS 1.1, accepted here as
                                    // SslProtocols.Tls11; minor version 3 is TLS 1.2.
                                    case "2":
                                        SslProtocol = SslProtocols.Tls11;
                                        break;

                                    case "3":
                                        SslProtocol = SslProtocols.Tls12;
                                        break;

                                    // Any other minor version, such as 0 for SSL 3.0, is refused
                                    // and the connection closed.
                                    default:
                                        Log.Error(" [ErrMsg] The client program sends the transaction using the SSL protocol");
                                        Log.Error("This program only supports TLS 1.2 protocols");

                                        AcceptSocket.Shutdown(SocketShutdown.Both);
                                        AcceptSocket.Close();
                                        return;
                                }
                            }
                            else
                            {
                                Log.Error(SocketInfo(ref AcceptSocket) + " [ErrMsg] Error !! This program is currently in SSL/TLS mode. Please send the transaction via SSL/TLS.");

                                AcceptSocket.Shutdown(SocketShutdown.Both);
                                AcceptSocket.Close();
                                return;
                            }
                        }
                        
                        // The NetworkStream owns the socket, so disposing the SslStream also
                        // closes the client socket.
                        SslStream SslWork = new SslStream(new NetworkStream(AcceptSocket, true));
                        
                        // Blocks until the handshake ends; no client certificate is requested, and
                        // revocation checking of certificates is turned on.
                        SslWork.AuthenticateAsServer(ServerCertificate, false, SslProtocol, true);

                        ReadObject.WorkSslStream = SslWork;

                        // The first read goes through the SSL stream; ReadCallback then keeps one
                        // read pending at a time for this client.
                        SslWork.BeginRead(ReadObject.Buffer, 0, 4096, new AsyncCallback(ReadCallback), ReadObject);
                    }
                    else
                    {
                        // 不啟用SSL功能
                        if (Char.IsLetter((char)HeadByte[0]) == false && HeadByte[0].ToString() == "22")
                        {
                            // In plain mode, a first byte of 22 is taken as a TLS handshake and
                            // the client is turned away.
                            Log.Error(SocketInfo(ref AcceptSocket) + " [ErrMsg] Error !! This program is currently in normal mode. Please do Not send the transaction via SSL/TLS.");

                            AcceptSocket.Shutdown(SocketShutdown.Both);
                            AcceptSocket.Close();
                            return;
                        }

                        // The buffer and socket travel in ReadObject, so ReadCallback can recover
                        // both from the async state.
                        AcceptSocket.BeginReceive(ReadObject.Buffer,
                                                      0,
                                                      4096,
                                                      SocketFlags.None,
                                                      new AsyncCallback(ReadCallback),
                                                      ReadObject);
                    }
                }
                else
                {
                    DisconnectReset(AcceptSocket);
                    AcceptSocket.Close();
                }
            }
            catch (Exception ex)
            {
                if (ex is SocketException )
                {
                    // Error code 10054 is a connection reset by the peer; it is logged at debug
                    // level, while any other socket error is logged in full.
                    if(((SocketException)ex).ErrorCode == 10054)                 
                        Log.Debug(ex.Message);
                    else
                        Log.Error(ex.ToString());
                }
                else
                    Log.Error(ex.ToString());
            }
            finally
            {
                Interlocked.Add(ref ConnectionCount, -1);
            }
        }

        /// <summary>
        /// The client the BLE link was last connected for; only it lets the link go.
        /// </summary>
        private Socket BLE_AcceptSocket = null;

        private Socket DoAcceptEnd(ref IAsyncResult ar)
        {
            Socket AcceptSocket = null;

            try
            {
                // The accepted socket is recorded as the BLE owner before connecting, so
                // DisconnectReset on this socket releases the link.
                AcceptSocket = ((Socket)ar.AsyncState).EndAccept(ar);
                BLE_AcceptSocket = AcceptSocket;

                // 設定掃描timeout時間
                BLECtrl.ScanTimeout_ms = ScanTimeout_ms;

                // Connects by BluetoothAddress only and blocks this callback thread until the
                // attempt ends; the timeout set just above is static, so it applies to every
                // BLECtrl.
                Task<bool> Conn_Result = BLE.Connect(BluetoothAddress);
                Conn_Result.Wait();
                // When the link cannot be opened the client is closed and null is returned, so
                // AcceptCallback stops without starting a read.
                if( !Conn_Result.Result )
                {
                    AcceptSocket.Close();
                    AcceptSocket = null;
                }
            }
            catch (Exception)
            {
                // With a null socket, when EndAccept itself failed, DisconnectReset still drops
                // the BLE link because it treats null as the owner.
                DisconnectReset(AcceptSocket);
                AcceptSocket = null;
            }

            return AcceptSocket;
        }
        #endregion

        #region <<< BLE_ReadCallBack() >>>
        private void BLE_ReadCallBack(byte[] byteData)
        {
            // Read once so the whole reply goes to one client, even if another client changes
            // BLE_ReadObject meanwhile; a null target only raises an exception that is swallowed.
            clsStateObject ReadObject = BLE_ReadObject;

            try
            {
                // 通知Client程式
                Log.Debug(CrLf);
                Log.Debug("TCP <<<");
                Log.Debug(byteData);
                Log.Debug("");

                // In SSL mode the reply is written through the client's SslStream; otherwise it is
                // written straight to the socket, blocking until it is sent.
                if (EnableSSL)
                {
                    ReadObject.Send_SSL(byteData, byteData.Length);
                }
                else
                {
                    ReadObject.WorkSocket.Send(byteData, byteData.Length, SocketFlags.None);
                }
            }
            catch (Exception) { }


            // After each reply, a client found to be gone is cleaned up and its socket closed; in
            // DisconnectReset that can also drop the BLE link.
            if (ReadObject != null && !IsConnected(ReadObject.WorkSocket))
            {
                DisconnectReset(ReadObject.WorkSocket);

                try {
                    ReadObject.WorkSocket.Close();
                }
                catch (Exception) {}

                return;
            }
        }
        #endregion

        #region <<< ReadCallback() >>>
        /// <summary>
        /// The client that the printer's answers go to: the last one accepted or heard from.
        /// </summary>
        clsStateObject BLE_ReadObject = null;
        public void ReadCallback(IAsyncResult ar)
        {
            // ConnectionCount is raised on entry and lowered in the finally block, as in
            // AcceptCallback.
            Interlocked.Add(ref ConnectionCount, 1);

            Socket ReadCallback_AcceptSocket = null;
            clsStateObject ReadCallback_ReadObject = null;
            SslStream SslWork = null;

            try
            {
                ReadCallback_ReadObject = (clsStateObject)ar.AsyncState;
                ReadCallback_AcceptSocket = ReadCallback_ReadObject.WorkSocket;

                // After StopListen, a completing read closes its client instead of forwarding data
                // or arming another read.
                if (Stop == true)
                {
                    ReadCallback_AcceptSocket.Shutdown(SocketShutdown.Both);
                    ReadCallback_AcceptSocket.Close();
                    return;
                }

                SslWork = ReadCallback_ReadObject.WorkSslStream;

                int BytesRead = 0;

                if (EnableSSL)
                {
                    BytesRead = SslWork.EndRead(ar);
                }
                else
                {
                    BytesRead = ReadCallback_AcceptSocket.EndReceive(ar);
                }

                // Zero bytes means the peer closed or the stream ended. The method returns without
                // arming a new read, so this client is no longer read, and it is cleaned up only
                // if the check confirms the disconnect.
                if (BytesRead == 0)
                {
                    if (!IsConnected(ReadCallback_AcceptSocket))
                    {
                        DisconnectReset(ReadCallback_AcceptSocket);

                        try {
                            ReadCallback_AcceptSocket.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    return;
                }

                string ClientIP = ReadCallback_ReadObject.WorkSocket.RemoteEndPoint.ToString();

                // Copies only the bytes actually read, so BLE.Send receives exactly this chunk and
                // the shared buffer can be reused by the next read.
                byte[] ByteData = new byte[BytesRead];
                Buffer.BlockCopy(ReadCallback_ReadObject.Buffer, 0, ByteData, 0, BytesRead);

                Log.Debug(CrLf);
                Log.Debug("TCP >>>");
                Log.TCP(ByteData);
                Log.Debug("");

                // 透過BLE傳送
                BLE_ReadObject = ReadCallback_ReadObject;
                // The sender becomes the reply target, and the send is awaited synchronously, so
                // the next read for this client starts only after the BLE write ends.
                Task<bool> Send_Result = BLE.Send(ByteData);
                Send_Result.Wait();

                // Only one read is kept pending per client; a new read is armed only while the
                // socket still looks connected.
                if (IsConnected(ReadCallback_AcceptSocket))
                {
                    if (EnableSSL)
                        SslWork.BeginRead(ReadCallback_ReadObject.Buffer,
                                          0,
                                          4096,
                                          new AsyncCallback(ReadCallback),
                                          ReadCallback_ReadObject);
                    else
                        ReadCallback_AcceptSocket.BeginReceive(ReadCallback_ReadObject.Buffer,
                                                      0,
                                                      4096,
                                                      SocketFlags.None,
                                                      new AsyncCallback(ReadCallback),
                                                      ReadCallback_ReadObject);
                }
                else
                {
                    DisconnectReset(ReadCallback_AcceptSocket);
                    try
                    {
                        ReadCallback_AcceptSocket.Close();
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }
            }
            catch (Exception)
            {
                // On any failure, for example a reset during EndReceive or a failed BLE send, the
                // client is shut down and closed. DisconnectReset is not called on this path.
                if (ReadCallback_AcceptSocket != null)
                {
                    try {
                        ReadCallback_AcceptSocket.Shutdown(SocketShutdown.Both);
                    }
                    catch (Exception) {}

                    ReadCallback_AcceptSocket.Close();
                }
            }
            finally
            {
                Interlocked.Add(ref ConnectionCount, -1);
            }
        }
        #endregion

        /// <summary>
        /// In SSL mode it writes synchronously through Send_SSL and then arms the next read itself.
        /// In plain mode it starts BeginSend, and SendCallback arms the read after the send
        /// completes.
        /// </summary>
        private void Send(clsStateObject ReadObject, byte[] SendByteData)
        {
            Interlocked.Add(ref ConnectionCount, 1);

            Socket AcceptSocket = null;
            SslStream SslWork = null;

            try
            {
                AcceptSocket = ReadObject.WorkSocket;

                if (IsConnected(AcceptSocket))
                {
                    if (EnableSSL)
                    {
                        SslWork = ReadObject.WorkSslStream;

                        // Send_SSL writes the whole buffer before returning, so the socket state
                        // checked next reflects that write.
                        ReadObject.Send_SSL(SendByteData, SendByteData.Length);

                        if (IsConnected(AcceptSocket))
                        {
                            try
                            {
                                if (EnableSSL)
                                    SslWork.BeginRead(ReadObject.Buffer,
                                                      0,
                                                      4096,
                                                      new AsyncCallback(ReadCallback),
                                                      ReadObject);
                                else
                                    AcceptSocket.BeginReceive(ReadObject.Buffer,
                                                      0,
                                                      4096,
                                                      SocketFlags.None,
                                                      new AsyncCallback(ReadCallback),
                                                      ReadObject);
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            if (!IsConnected(AcceptSocket))
                            {
                                DisconnectReset(AcceptSocket);
                            }
                        }

                        return;
                    }

                    // Sends without SSL only; SendCallback finishes the send and arms the next
                    // read.
                    AcceptSocket.BeginSend(SendByteData, 0, SendByteData.Length, SocketFlags.None, new AsyncCallback(SendCallback), ReadObject);
                    return;
                }

                DisconnectReset(AcceptSocket);
            }
            catch (Exception)
            {
            }
            finally
            {
                Interlocked.Add(ref ConnectionCount, -1);
            }
        }

        /// <summary>
        /// Ends a send started by Send, then arms the next read if the client is still connected;
        /// errors are swallowed and only the counter is restored.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            Interlocked.Add(ref ConnectionCount, 1);

            clsStateObject ReadObject = null;
            Socket AcceptSocket = null;
            SslStream SslWork = null;

            try
            {
                ReadObject = (clsStateObject)ar.AsyncState;
                AcceptSocket = ReadObject.WorkSocket;

                if (EnableSSL)
                {
                    SslWork = ReadObject.WorkSslStream;
                    // EndWrite is used when EnableSSL is set; the result must be ended on the same
                    // object that began the operation.
                    SslWork.EndWrite(ar);
                }
                else
                {
                    AcceptSocket.EndSend(ar);
                }

                // When the socket is still connected, a new read is armed so that further client
                // data keeps flowing through ReadCallback.
                if (IsConnected(AcceptSocket))
                {
                    try
                    {
                        if (EnableSSL)
                            SslWork.BeginRead(ReadObject.Buffer,
                                              0,
                                              4096,
                                              new AsyncCallback(ReadCallback),
                                              ReadObject);
                        else
                            AcceptSocket.BeginReceive(ReadObject.Buffer,
                                              0,
                                              4096,
                                              SocketFlags.None,
                                              new AsyncCallback(ReadCallback),
                                              ReadObject);
                    }
                    catch (Exception) {}
                }
                else
                {
                    if (!IsConnected(AcceptSocket))
                    {
                        DisconnectReset(AcceptSocket);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Interlocked.Add(ref ConnectionCount, -1);
            }
        }

        /// <summary>
        /// Static, so it is shared by every TCP2BLE instance; entries are keyed by client endpoint
        /// text and removed under WaitSendLock.
        /// </summary>
        static Hashtable WaitSendHash = new Hashtable();
        static object WaitSendLock = new object();
        /// <summary>
        /// Optional hook called with the client endpoint text when that client is reset.
        /// </summary>
        public Action<string> ResetWaitMergeData = null;

        /// <summary>
        /// Releases what a departing client holds. The BLE link is dropped only for its owner, or
        /// for null, and then the pool entry, the ResetWaitMergeData hook and the WaitSendHash
        /// entry are cleared for that endpoint.
        /// </summary>
        private void DisconnectReset(Socket UseSocket)
        {
            try {
                // A null socket counts as the owner, so a failed accept, where there is no socket,
                // still drops the BLE link.
                if (UseSocket == null || UseSocket == BLE_AcceptSocket)
                    BLE.Disconnect();
            }
            catch (Exception) {}

            // The cleanup below is keyed by endpoint text, so it is skipped when no remote
            // endpoint is known.
            if (UseSocket == null || UseSocket.RemoteEndPoint == null || String.IsNullOrEmpty(UseSocket.RemoteEndPoint.ToString()))
                return;

            string ClientIP = UseSocket.RemoteEndPoint.ToString();
            // Removal by key does not close the socket; callers close it themselves after this
            // returns.
            SocketPool.TryRemove(ClientIP, out _);

            try
            {
                if (ResetWaitMergeData != null)
                    ResetWaitMergeData(ClientIP);
            }
            catch (Exception) {}

            try
            {
                // The lookup runs outside the lock and only the removal is locked.
                if (WaitSendHash.ContainsKey(ClientIP))
                {
                    lock (WaitSendLock)
                    {
                        WaitSendHash.Remove(ClientIP);
                    }
                }
            }
            catch (Exception) {}
        }

        public Func<ReadCallBack_Req, ReadCallBack_Resp> ServerReadCallBack = null;

        /// <summary>
        /// Static and shared across instances; it is raised when AcceptCallback, ReadCallback, Send
        /// or SendCallback starts and lowered when each finishes, so it counts callbacks in
        /// progress rather than open clients.
        /// </summary>
        public static int ConnectionCount = 0;
    }
}
