using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace QuabeLor.Tests.Helpers.Hardware
{
    /// <summary>
    /// Test helper: a device on the network, listening on 127.0.0.1 (a free port) for the driver to
    /// connect; the test then speaks the device's side of the protocol, in Latin-1.
    /// </summary>
    public sealed class TcpPeer : IDisposable
    {
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly StringBuilder pending = new StringBuilder();
        Socket client;

        public TcpPeer()
        {
            listener.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>Takes the driver's next connection, closing the one before.</summary>
        public void Accept(int timeoutMs = 5000)
        {
            client?.Close();
            if (!listener.Server.Poll(timeoutMs * 1000, SelectMode.SelectRead))
                throw new TimeoutException("the driver did not connect");
            client = listener.AcceptSocket();
        }

        public void Write(string data) => client.Send(Latin1.GetBytes(data));

        /// <summary>Reads what the driver sent until done holds (or the timeout); returns it all.</summary>
        public string ReadUntil(Func<string, bool> done, int timeoutMs = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            var buf = new byte[1024];
            while (!done(pending.ToString()) && DateTime.UtcNow < end)
            {
                if (client.Poll(50 * 1000, SelectMode.SelectRead))
                {
                    var n = client.Receive(buf);
                    if (n == 0)
                        break;
                    pending.Append(Latin1.GetString(buf, 0, n));
                }
            }
            var s = pending.ToString();
            pending.Clear();
            return s;
        }

        public void Dispose()
        {
            client?.Close();
            listener.Stop();
        }
    }
}
