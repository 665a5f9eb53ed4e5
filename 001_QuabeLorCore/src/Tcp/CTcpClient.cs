/*
 * Keeps one TCP connection to a fixed address on one background thread per Connect, so callers
 * never block on connecting or reading. Run loops: it creates a socket, connects, and reads until
 * the link ends, then Finish reports why and, with autoReconnect, waits before the next attempt.
 * Disconnect, DisconnectByHost and a failing Send reach that thread only through Close, which
 * records a reason and closes the shared socket so the blocked Connect or Receive in Run fails.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuabeLor.Core.Tcp
{
    /// <summary>
    /// Event-driven TCP client: Connect returns at once and a background thread connects, raises
    /// ConnectionStatusChanged and DataReceived (Latin-1 text), and, with autoReconnect, connects
    /// again after any drop until Disconnect(true).
    /// </summary>
    public class CTcpClient
    {
        /// <summary>
        /// Latin-1 maps each byte to one char, so every chunk decodes fully even when a message is
        /// split across reads.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        /// <summary>
        /// Finish waits this many milliseconds in 50 ms steps (20 naps), so a stop can end the wait
        /// early.
        /// </summary>
        private const int ReconnectInterval = 1000;

        private readonly bool _autoReconnect;
        /// <summary>
        /// Guards _socket, _closeReason, the writes to _stopped and the Status check in Send, which
        /// callers share with the Run thread.
        /// </summary>
        private readonly object _key = new object();
        private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        private Socket _socket;
        private Thread _thread;
        /// <summary>
        /// Starts true so the first Connect starts the thread; it is volatile because Run and
        /// Finish read it without the lock.
        /// </summary>
        private volatile bool _stopped = true;
        /// <summary>
        /// The first reason Close gave for the current socket; Finish reports it instead of the
        /// error Run saw.
        /// </summary>
        private ConnectionStatus? _closeReason;

        public IPAddress IP { get; private set; }
        public int Port { get; private set; }
        public ConnectionStatus Status { get; private set; }

        public event Action<CTcpClient, ConnectionStatus> ConnectionStatusChanged;
        public event Action<CTcpClient, string> DataReceived;

        public CTcpClient(IPAddress ip, int port, bool autoReconnect)
        {
            IP = ip;
            Port = port;
            _autoReconnect = autoReconnect;
        }

        public void Connect()
        {
            lock (_key)
            {
                // Already running, so a second Connect adds no thread.
                if (!_stopped)
                    return;
                _stopped = false;
                _thread = new Thread(Run) { IsBackground = true, Name = "CTcpClient " + IP + ":" + Port };
                _thread.Start();
            }
        }

        /// <summary>
        /// Closes the connection; byUser also ends the reconnecting.
        /// </summary>
        public void Disconnect(bool byUser)
        {
            // byUser always stops; a plain Disconnect with autoReconnect only drops the link, and
            // Run connects again.
            Close(byUser ? ConnectionStatus.ControlledDisconnection : ConnectionStatus.Disconnected, byUser || !_autoReconnect);
        }

        /// <summary>
        /// Drops a connection whose peer stopped answering; with autoReconnect it is opened again.
        /// </summary>
        public void DisconnectByHost()
        {
            Close(ConnectionStatus.DownAfterTimeout, !_autoReconnect);
        }

        public bool Send(string data)
        {
            Socket s;
            // Only the socket is taken under the lock, so a slow send does not hold up Close.
            lock (_key)
                s = Status == ConnectionStatus.Connected ? _socket : null;
            if (s == null)
                return false;
            try
            {
                var bytes = Latin1.GetBytes(data);
                s.Send(bytes);
                return true;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, IP + ":" + Port + " Send");
                // Closing also ends the Receive in Run, whose Finish reports ConnectionFailed
                // unless a reason was already recorded.
                Close(ConnectionStatus.ConnectionFailed, !_autoReconnect);
                return false;
            }
        }

        private void Close(ConnectionStatus reason, bool stop)
        {
            Socket s;
            lock (_key)
            {
                if (stop)
                    _stopped = true;
                s = _socket;
                // The first reason per socket wins; with no socket a stop takes effect at Run's
                // next loop check.
                if (s != null && _closeReason == null)
                    _closeReason = reason;
            }
            if (s == null)
                return;
            try { s.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            try { s.Close(); } catch (Exception) { }
        }

        private void SetStatus(ConnectionStatus status)
        {
            Status = status;
            try
            {
                // A handler's exception is logged so that it cannot end the Run thread.
                ConnectionStatusChanged?.Invoke(this, status);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "ConnectionStatusChanged");
            }
        }

        private void Run()
        {
            var buffer = new byte[4096];
            var me = Thread.CurrentThread;
            // A Connect after a Disconnect starts a new thread; this one then ends.
            while (!_stopped && _thread == me)
            {
                // Each attempt gets a fresh socket, because a closed socket cannot connect again.
                var s = new Socket(IP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                lock (_key)
                {
                    _socket = s;
                    _closeReason = null;
                }
                SetStatus(ConnectionStatus.Connecting);

                ConnectionStatus end;
                try
                {
                    s.Connect(IP, Port);
                }
                catch (Exception ex)
                {
                    var se = ex as SocketException;
                    // Refused is told apart from any other failure; continue passes through
                    // Finish's wait and the loop check.
                    end = se != null && se.SocketErrorCode == SocketError.ConnectionRefused ? ConnectionStatus.ConnectionRefused : ConnectionStatus.ConnectingFailed;
                    Finish(s, end);
                    continue;
                }

                if (_stopped)
                {
                    Finish(s, ConnectionStatus.ControlledDisconnection);
                    break;
                }
                SetStatus(ConnectionStatus.Connected);

                try
                {
                    while (true)
                    {
                        int n = s.Receive(buffer);
                        if (n <= 0)
                        {
                            end = ConnectionStatus.ClosedByHost;
                            break;
                        }
                        var text = Latin1.GetString(buffer, 0, n);
                        try
                        {
                            DataReceived?.Invoke(this, text);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex, "DataReceived");
                        }
                    }
                }
                catch (Exception)
                {
                    // Also reached when Close shuts the socket from another thread; Finish then
                    // substitutes the recorded reason.
                    end = ConnectionStatus.ConnectionLost;
                }
                Finish(s, end);
            }
        }

        /// <summary>
        /// Closes the socket, reports why (the reason given to Disconnect wins), and waits before the
        /// next attempt when reconnecting.
        /// </summary>
        private void Finish(Socket s, ConnectionStatus end)
        {
            lock (_key)
            {
                if (_closeReason != null)
                    end = _closeReason.Value;
                _closeReason = null;
                if (_socket == s)
                    _socket = null;
                // Without autoReconnect every round ends the client, so each Connect makes one
                // attempt.
                if (!_autoReconnect)
                    _stopped = true;
            }
            try { s.Close(); } catch (Exception) { }
            SetStatus(end);

            // Example: after ClosedByHost with autoReconnect, Finish sleeps up to 20 × 50 ms,
            // reports AutoReconnecting, then Run reports Connecting.
            for (int waited = 0; !_stopped && waited < ReconnectInterval; waited += 50)
                Thread.Sleep(50);
            if (!_stopped)
                SetStatus(ConnectionStatus.AutoReconnecting);
        }
    }
}
