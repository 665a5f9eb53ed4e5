/*
 * Serves HTTP/1.1 on a loopback listener whose accept loop runs on a background thread and starts
 * one thread per connection. Each connection carries exactly one request. The thread parses the
 * request line and headers, sends 100 Continue when asked, and reads a chunked or Content-Length
 * body as UTF-8. It records the request under a lock, then writes the handler's response with
 * Connection: close. With https the stream is wrapped in an SslStream, using a certificate that
 * the constructor builds once by running openssl. Dispose stops the listener, which ends the
 * accept loop.
 */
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

namespace QuabeLor.Tests.Helpers.Services
{
    /// <summary>
    /// Test stand-in for a remote HTTP(S) server (SOAP gateways, updates server, a device's web service): listens on
    /// 127.0.0.1 on a free port, records each request (Content-Length or chunked body) and answers with what the
    /// test's handler returns. With https it presents a self-signed certificate made with openssl.
    /// </summary>
    public sealed class HttpPeer : IDisposable
    {
        public class Request
        {
            /// <summary>
            /// Method and Path are the first two space-separated tokens of the request line, so
            /// Path keeps any query string.
            /// </summary>
            public string Method, Path, Body;
            /// <summary>
            /// Header names match case-insensitively, and a repeated header keeps its last value.
            /// </summary>
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public class Response
        {
            public int Status = 200;
            public string ContentType = "application/json; charset=utf-8";
            public string Body = "";
            /// <summary>
            /// When set, Bytes is sent instead of Body.
            /// </summary>
            public byte[] Bytes;
        }

        readonly TcpListener listener;
        readonly Func<Request, Response> handler;
        readonly X509Certificate2 certificate;
        /// <summary>
        /// Connection threads append here under lock(Requests), in the order their bodies finish
        /// reading.
        /// </summary>
        public readonly List<Request> Requests = new List<Request>();

        /// <summary>
        /// A port of 0 lets the system pick a free port. With https the certificate is built before
        /// listening starts, so the constructor throws if openssl fails.
        /// </summary>
        public HttpPeer(Func<Request, Response> handler, int port = 0, bool https = false)
        {
            this.handler = handler;
            if (https)
                certificate = SelfSigned();
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public string Url => "http://127.0.0.1:" + Port + "/";

        void Loop()
        {
            try
            {
                while (true)
                {
                    // This throws once the listener is stopped, which exits the loop through the
                    // catch below.
                    var client = listener.AcceptTcpClient();
                    // A client that gives up (e.g. refusing the certificate) ends only its request.
                    new Thread(() => { try { Serve(client); } catch (Exception) { } }) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { /* listener stopped */ }
        }

        /// <summary>
        /// Reading byte by byte buffers nothing past the line, so the body reads that follow start
        /// at the right byte. CR is dropped and each byte becomes one char. The result is null only
        /// when the stream ends before any byte; an empty string marks the end of the headers.
        /// </summary>
        static string ReadLine(Stream s)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n')
                if (b != '\r') sb.Append((char)b);
            return b < 0 && sb.Length == 0 ? null : sb.ToString();
        }

        /// <summary>
        /// The loop is needed because Read may return fewer bytes than asked for. The method throws
        /// EndOfStreamException if the peer closes early, and n of 0 gives an empty array.
        /// </summary>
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
            using (var s = Open(client))
            {
                var line = ReadLine(s);
                // A connection closed before any request line is dropped without recording
                // anything.
                if (line == null) return;
                var parts = line.Split(' ');
                var req = new Request { Method = parts[0], Path = parts[1] };
                while (!string.IsNullOrEmpty(line = ReadLine(s)))
                {
                    int i = line.IndexOf(':');
                    req.Headers[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
                // A client sending Expect: 100-continue holds its body until it sees this interim
                // reply.
                if (req.Headers.TryGetValue("Expect", out var expect) && expect.StartsWith("100", StringComparison.Ordinal))
                {
                    var cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    s.Write(cont, 0, cont.Length);
                }
                var body = new MemoryStream();
                if (req.Headers.TryGetValue("Transfer-Encoding", out var te) && te.Contains("chunked"))
                {
                    int size;
                    // Each chunk size is hex, and any extension after ';' is dropped; for example,
                    // "1a;x=y" reads 26 bytes. The CRLF after each chunk is consumed on the next
                    // line, and a size of 0 ends the loop.
                    while ((size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16)) > 0)
                    {
                        body.Write(ReadExactly(s, size), 0, size);
                        ReadLine(s);
                    }
                    // This skips any trailer headers up to the blank line.
                    while (!string.IsNullOrEmpty(ReadLine(s))) { }
                }
                else if (req.Headers.TryGetValue("Content-Length", out var cl))
                {
                    // When neither chunked encoding nor Content-Length is present, Body stays an
                    // empty string.
                    var bytes = ReadExactly(s, int.Parse(cl));
                    body.Write(bytes, 0, bytes.Length);
                }
                req.Body = Encoding.UTF8.GetString(body.ToArray());
                lock (Requests) Requests.Add(req);

                var resp = handler(req);
                // Bytes takes precedence, and a null Body is sent as zero bytes.
                var payload = resp.Bytes ?? Encoding.UTF8.GetBytes(resp.Body ?? "");
                // The reason phrase is always "X". Content-Length counts the payload bytes, and
                // Connection: close matches the one-request-per-connection rule.
                var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {resp.Status} X\r\nContent-Type: {resp.ContentType}\r\nContent-Length: {payload.Length}\r\nConnection: close\r\n\r\n");
                s.Write(head, 0, head.Length);
                s.Write(payload, 0, payload.Length);
            }
        }

        Stream Open(TcpClient client)
        {
            if (certificate == null)
                return client.GetStream();
            var ssl = new SslStream(client.GetStream());
            // A failed handshake throws, and only this connection's thread ends.
            ssl.AuthenticateAsServer(certificate);
            return ssl;
        }

        /// <summary>
        /// Creates a key and certificate in a fresh temp directory, then packs them into a PKCS#12
        /// file. The certificate is loaded into memory before the finally block deletes the
        /// directory.
        /// </summary>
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

        /// <summary>
        /// Standard error is read to the end before waiting, so a full pipe cannot stall openssl. A
        /// non-zero exit code throws, naming the arguments.
        /// </summary>
        static void Run(string args, string dir)
        {
            var p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
            p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new InvalidOperationException("openssl " + args);
        }

        /// <summary>
        /// Stopping the listener ends the accept loop. Connections already being served keep
        /// running on their own threads.
        /// </summary>
        public void Dispose() => listener.Stop();
    }
}
