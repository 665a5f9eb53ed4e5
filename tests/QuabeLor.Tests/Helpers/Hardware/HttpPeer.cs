using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace QuabeLor.Tests.Helpers.Hardware
{
    /// <summary>
    /// Test helper: a small HTTP(S) server on 127.0.0.1 (a free port) standing in for a device's or
    /// a server's web service. Each request's target and headers are recorded and answered by the
    /// test's handler. With https it presents a self-signed certificate made with openssl.
    /// </summary>
    public sealed class HttpPeer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Func<string, byte[]> handler;
        readonly X509Certificate2 certificate;
        readonly Thread thread;
        volatile bool running = true;

        public List<string> Requests { get; } = new List<string>();
        public List<string> Headers { get; } = new List<string>();

        public HttpPeer(Func<string, byte[]> handler, bool https = false)
        {
            this.handler = handler;
            if (https)
                certificate = SelfSigned();
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        void Serve()
        {
            while (running)
            {
                try
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        Stream stream = client.GetStream();
                        if (certificate != null)
                        {
                            var ssl = new SslStream(stream);
                            ssl.AuthenticateAsServer(certificate);
                            stream = ssl;
                        }
                        var head = ReadHead(stream);
                        var target = head.Split(' ')[1];
                        lock (Requests)
                        {
                            Requests.Add(target);
                            Headers.Add(head);
                        }
                        var body = handler(target);
                        var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(reply, 0, reply.Length);
                        stream.Write(body, 0, body.Length);
                        stream.Flush();
                        stream.Dispose();
                    }
                }
                catch (Exception)
                {
                    // A client that gives up (e.g. refusing the certificate) ends only its request.
                }
            }
        }

        static string ReadHead(Stream s)
        {
            var sb = new StringBuilder();
            while (!sb.ToString().EndsWith("\r\n\r\n"))
            {
                var b = s.ReadByte();
                if (b < 0)
                    break;
                sb.Append((char)b);
            }
            return sb.ToString();
        }

        static X509Certificate2 SelfSigned()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ql-cert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Run("req -x509 -newkey rsa:2048 -nodes -subj /CN=quabelor-test -days 2 -keyout key.pem -out cert.pem", dir);
                Run("pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -in cert.pem -inkey key.pem -out cert.pfx -passout pass:test", dir);
                return new X509Certificate2(Path.Combine(dir, "cert.pfx"), "test", X509KeyStorageFlags.Exportable);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        static void Run(string args, string dir)
        {
            var p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
            p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new InvalidOperationException("openssl " + args);
        }

        public void Dispose()
        {
            running = false;
            listener.Stop();
        }
    }
}
