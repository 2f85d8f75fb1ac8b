using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace VFXConnections
{
    /// <summary>
    /// A socket client for the dealing server: Connect opens the socket to Endpoint and starts a
    /// receive thread that hands the whole frames received to OnReceived; OnConnected, OnDisconnected
    /// and OnError tell a derived class what happened.
    /// </summary>
    public class TcpClient
    {
        Socket socket;

        public Guid Id { get; } = Guid.NewGuid();

        public bool IsConnected => socket?.Connected == true;

        /// <summary>
        /// Where Connect goes; a derived class gives its server address and port.
        /// </summary>
        protected virtual EndPoint Endpoint => null;

        public bool Connect()
        {
            Disconnect();
            var s = new Socket(SocketType.Stream, ProtocolType.Tcp);
            try
            {
                s.Connect(Endpoint);
            }
            catch (SocketException e)
            {
                s.Dispose();
                OnError(e.SocketErrorCode);
                return false;
            }
            socket = s;
            new Thread(() => Receive(s)) { IsBackground = true, Name = "VFX-Receive " + Id }.Start();
            OnConnected();
            return true;
        }

        public bool Disconnect()
        {
            var s = Interlocked.Exchange(ref socket, null);
            if (s == null)
                return false;
            try { s.Shutdown(SocketShutdown.Both); } catch (SocketException) { }
            s.Close();
            OnDisconnected();
            return true;
        }

        /// <summary>
        /// Sends the bytes on a worker thread; the task's result is true when they could not be sent.
        /// </summary>
        public Task<bool> SendRequestAsync(byte[] data)
        {
            var s = socket;
            return Task.Run(() =>
            {
                if (s == null)
                    return true;
                try
                {
                    s.Send(data);
                    return false;
                }
                catch (SocketException e)
                {
                    OnError(e.SocketErrorCode);
                    return true;
                }
                catch (ObjectDisposedException)
                {
                    return true;
                }
            });
        }

        void Receive(Socket s)
        {
            var buffer = new byte[1 << 16];
            // Bytes after the last frame end ('@') wait for the rest of their frame.
            var kept = 0;
            while (true)
            {
                int size;
                try
                {
                    size = s.Receive(buffer, kept, buffer.Length - kept, SocketFlags.None);
                }
                catch (SocketException e)
                {
                    if (socket == s)
                        OnError(e.SocketErrorCode);
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                if (size == 0)
                    break;
                size += kept;
                var end = Array.LastIndexOf(buffer, (byte)'@', size - 1) + 1;
                // A frame longer than the buffer: the buffer grows until it holds the whole frame.
                if (end == 0 && size == buffer.Length)
                    Array.Resize(ref buffer, buffer.Length * 2);
                kept = size - end;
                try
                {
                    if (end > 0)
                        OnReceived(buffer, 0, end);
                }
                catch (Exception e)
                {
                    Trace.WriteLine($"[VFX-Client{Id}] {e.Message}");
                }
                Buffer.BlockCopy(buffer, end, buffer, 0, kept);
            }
            // The server closed the connection: the client is disconnected as by Disconnect.
            if (Interlocked.CompareExchange(ref socket, null, s) == s)
            {
                s.Close();
                OnDisconnected();
            }
        }

        protected virtual void OnConnected() { }

        protected virtual void OnDisconnected() { }

        protected virtual void OnReceived(byte[] buffer, long offset, long size) { }

        protected virtual void OnError(SocketError error) { }
    }
}
