using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuabeLor.Tests.Helpers.Services
{
    /// <summary>
    /// Test stand-in for a remote HTTP server (SOAP gateways, updates server): listens on 127.0.0.1 on a free
    /// port, records each request (Content-Length or chunked body) and answers with what the test's handler returns.
    /// </summary>
    public sealed class HttpPeer : IDisposable
    {
        public class Request
        {
            public string Method, Path, Body;
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public class Response
        {
            public int Status = 200;
            public string ContentType = "application/json; charset=utf-8";
            public string Body = "";
        }

        readonly TcpListener listener;
        readonly Func<Request, Response> handler;
        public readonly List<Request> Requests = new List<Request>();

        public HttpPeer(Func<Request, Response> handler, int port = 0)
        {
            this.handler = handler;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string Url => "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";

        void Loop()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { /* listener stopped */ }
        }

        static string ReadLine(Stream s)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n')
                if (b != '\r') sb.Append((char)b);
            return b < 0 && sb.Length == 0 ? null : sb.ToString();
        }

        static byte[] ReadExactly(Stream s, int n)
        {
            var buf = new byte[n];
            for (int got = 0, r; got < n; got += r)
                if ((r = s.Read(buf, got, n - got)) <= 0) throw new EndOfStreamException();
            return buf;
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var s = client.GetStream())
            {
                var line = ReadLine(s);
                if (line == null) return;
                var parts = line.Split(' ');
                var req = new Request { Method = parts[0], Path = parts[1] };
                while (!string.IsNullOrEmpty(line = ReadLine(s)))
                {
                    int i = line.IndexOf(':');
                    req.Headers[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
                if (req.Headers.TryGetValue("Expect", out var expect) && expect.StartsWith("100", StringComparison.Ordinal))
                {
                    var cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    s.Write(cont, 0, cont.Length);
                }
                var body = new MemoryStream();
                if (req.Headers.TryGetValue("Transfer-Encoding", out var te) && te.Contains("chunked"))
                {
                    int size;
                    while ((size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16)) > 0)
                    {
                        body.Write(ReadExactly(s, size), 0, size);
                        ReadLine(s);
                    }
                    while (!string.IsNullOrEmpty(ReadLine(s))) { }
                }
                else if (req.Headers.TryGetValue("Content-Length", out var cl))
                {
                    var bytes = ReadExactly(s, int.Parse(cl));
                    body.Write(bytes, 0, bytes.Length);
                }
                req.Body = Encoding.UTF8.GetString(body.ToArray());
                lock (Requests) Requests.Add(req);

                var resp = handler(req);
                var payload = Encoding.UTF8.GetBytes(resp.Body ?? "");
                var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {resp.Status} X\r\nContent-Type: {resp.ContentType}\r\nContent-Length: {payload.Length}\r\nConnection: close\r\n\r\n");
                s.Write(head, 0, head.Length);
                s.Write(payload, 0, payload.Length);
            }
        }

        public void Dispose() => listener.Stop();
    }
}
