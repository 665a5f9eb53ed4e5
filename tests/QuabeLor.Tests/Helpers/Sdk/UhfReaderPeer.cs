using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuabeLor.Tests.Helpers.Sdk
{
    /// <summary>
    /// A UHF reader on 127.0.0.1 speaking the line protocol of the UHFReaderApi stand-in: answers every command
    /// "OK", keeps the commands (heartbeats aside) and sends tag lines on demand.
    /// </summary>
    public sealed class UhfReaderPeer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly BlockingCollection<string> commands = new BlockingCollection<string>();
        private readonly ManualResetEventSlim connected = new ManualResetEventSlim();
        private TcpClient client;
        private StreamWriter writer;

        public UhfReaderPeer()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Set once the host closed the link.</summary>
        public bool Closed { get; private set; }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        private void Serve()
        {
            try
            {
                client = listener.AcceptTcpClient();
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.UTF8);
                writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                connected.Set();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lock (writer) writer.WriteLine("OK");
                    if (line != "HEART") commands.Add(line);
                }
            }
            catch (Exception)
            {
            }
            Closed = true;
        }

        /// <summary>The next command the host sent, or null after the timeout.</summary>
        public string Next(int milliseconds = 5000)
        {
            string c;
            return commands.TryTake(out c, milliseconds) ? c : null;
        }

        public void Send(string line)
        {
            connected.Wait(5000);
            lock (writer) writer.WriteLine(line);
        }

        public void Dispose()
        {
            listener.Stop();
            if (client != null) client.Close();
        }
    }
}
