/*
 * Wraps a blocking IPv4 TCP socket that sends ASCII text to one fixed address and port, and can
 * also read a reply. Connect must succeed before either Send overload is used, because Send
 * returns false when the socket is not connected. The reply-reading Send first discards stale
 * data, then calls the plain Send, then waits up to two seconds for a reply. Connect, both Send
 * overloads and Close catch exceptions and report failure through their result.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace QuabeLor.Core.Tcp
{
    public class CTcpClientSync : IDisposable
    {
        private Socket _client;
        private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        private IPAddress _IP = IPAddress.None;
        private int _Port = 0;

        public CTcpClientSync(IPAddress ip, int port)
        {
            _IP = ip;
            _Port = port;

            // InterNetwork limits the socket to IPv4, so an IPv6 address makes BeginConnect throw,
            // and Connect returns false.
            _client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        public bool Connect()
        {
            try
            {                
                IAsyncResult connResult = _client.BeginConnect(_IP, _Port, null, null);
                // Blocks for at most 2000 ms. A connect still pending after that leaves Connected
                // false, so the branch below closes the socket and returns false.
                bool success = connResult.AsyncWaitHandle.WaitOne(2000, true);

                if (_client.Connected)
                {
                    // EndConnect completes the asynchronous connect begun above.
                    _client.EndConnect(connResult);
                    return true;
                }
                else
                {
                    _client.Close();
                    return false;
                }
            }
            catch (Exception)
            {                
                return false;
            }
        }

        public bool Send(string data)
        {
            try
            {
                if (!_client.Connected)
                {
                    return false;
                }
                
                // ASCII encoding turns each non-ASCII character into '?'.
                byte[] bytesToSend = Encoding.ASCII.GetBytes(data);

                int bytesSent = _client.Send(bytesToSend);

                return true;
            }
            catch (Exception)
            {                
                return false;
            }
        }

        public bool Send(string data, out string response)
        {
            try
            {
                response = "";

                byte[] bytesReceived = new byte[1024];                                                 

                // Discard any leftover of an earlier reply so it is not taken as this reply.
                while (_client.Available > 0) _client.Receive(bytesReceived);

                if (!Send(data)) return false;
                
                // Poll takes microseconds, so 2*1000*1000 waits up to two seconds. If nothing
                // arrives, true is still returned with an empty response.
                if (_client.Poll(2*1000*1000, SelectMode.SelectRead))                
                {
                    // Reads everything already received; a segment arriving later is not awaited.
                    int bytes = _client.Receive(bytesReceived);
                    
                    response = Encoding.ASCII.GetString(bytesReceived, 0, bytes);

                    // Reads 1024-byte chunks while data is buffered. For example, a 2500-byte
                    // reply already received is read as 1024, 1024 and 452 bytes, appended in
                    // order.
                    while (bytes > 0 && _client.Available > 0)
                    {
                        bytes = _client.Receive(bytesReceived);
                        response += Encoding.ASCII.GetString(bytesReceived, 0, bytes);
                    }
                }

                return true;
            }
            catch (Exception)
            {
                response = "";                
                
                return false;
            }
        }

        public void Close()
        {
            try
            {
                // Any exception from Shutdown or Close is swallowed, so Close never throws.
                _client.Shutdown(SocketShutdown.Both);
                _client.Close();
            }
            catch (Exception)
            {                
            }            
        }

        #region memory stuff
        public void Dispose()
        {
            // Dispose closes the socket without calling Shutdown first, unlike Close.
            if (_client == null) return;

            _client.Close();
            _client.Dispose();
        }
        #endregion
    }
}
