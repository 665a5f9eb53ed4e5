/*
 * Runs SMTP sessions from a background accept loop, one thread per connection. Commands are
 * matched on an uppercase copy of each line, while addresses come from the line as sent. MAIL FROM
 * starts a new Message and RCPT TO adds recipients to it. DATA collects lines up to a lone "." and
 * then appends the message to Messages under a lock. Unknown commands get 250 OK.
 */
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
    /// Test stand-in for an SMTP server on 127.0.0.1 (free port): accepts any sender, recipients and AUTH,
    /// and records each message as it arrived.
    /// </summary>
    public sealed class SmtpPeer : IDisposable
    {
        public class Message
        {
            public string From, Data;
            /// <summary>
            /// Recipients have their angle brackets trimmed. From keeps them, for example
            /// "&lt;a@b&gt;".
            /// </summary>
            public List<string> Recipients = new List<string>();
        }

        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Session threads append here under lock(Messages) as each DATA ends.
        /// </summary>
        public readonly List<Message> Messages = new List<Message>();

        public SmtpPeer()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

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

        void Serve(TcpClient client)
        {
            using (client)
            using (var s = client.GetStream())
            using (var r = new StreamReader(s, Encoding.UTF8))
            using (var w = new StreamWriter(s, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
            {
                w.WriteLine("220 localhost SMTP stand-in");
                var msg = new Message();
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    var cmd = line.ToUpperInvariant();
                    // The reply uses the multiline form: "250-" lines continue it and the "250 "
                    // line ends it. It advertises AUTH so clients may log in.
                    if (cmd.StartsWith("EHLO")) { w.WriteLine("250-localhost"); w.WriteLine("250-AUTH LOGIN PLAIN"); w.WriteLine("250 8BITMIME"); }
                    else if (cmd.StartsWith("HELO")) w.WriteLine("250 localhost");
                    else if (cmd.StartsWith("AUTH LOGIN"))
                    {
                        // "AUTH LOGIN user" already carries the username, so the username prompt
                        // is skipped. Either way the password line is read, discarded and
                        // accepted.
                        if (line.Split(' ').Length < 3) { w.WriteLine("334 VXNlcm5hbWU6"); r.ReadLine(); }
                        w.WriteLine("334 UGFzc3dvcmQ6"); r.ReadLine();
                        w.WriteLine("235 OK");
                    }
                    else if (cmd.StartsWith("AUTH")) { if (cmd == "AUTH PLAIN") { w.WriteLine("334 "); r.ReadLine(); } w.WriteLine("235 OK"); }
                    else if (cmd.StartsWith("MAIL FROM:")) { msg = new Message { From = line.Substring(10).Trim() }; w.WriteLine("250 OK"); }
                    else if (cmd.StartsWith("RCPT TO:")) { msg.Recipients.Add(line.Substring(8).Trim().Trim('<', '>')); w.WriteLine("250 OK"); }
                    else if (cmd == "DATA")
                    {
                        w.WriteLine("354 go on");
                        var data = new StringBuilder();
                        // Undoes dot-stuffing: "..x" becomes ".x". Each line is re-terminated with
                        // CRLF. If the stream ends early, the lines read so far are still stored.
                        while ((line = r.ReadLine()) != null && line != ".")
                            data.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        msg.Data = data.ToString();
                        lock (Messages) Messages.Add(msg);
                        w.WriteLine("250 queued");
                    }
                    else if (cmd == "QUIT") { w.WriteLine("221 bye"); return; }
                    else w.WriteLine("250 OK");
                }
            }
        }

        public void Dispose() => listener.Stop();
    }
}
