// Stand-in for the networked UHF RFID reader's library (the SAAT_* calls QuabeLor's UHFReader makes). Not the
// vendor's code or protocol: the reader is reached over TCP speaking text lines. Commands the host sends, each
// answered "OK" (or "ERR"):
//   READ EPC|TID <antenna> <readType> <count>, READ UID <antenna> <readType>   start reporting tags
//   IO <port> <state>                                                       set an output (relay)
//   HEART                                                                   heartbeat
// and tags the reader reports on its own, one a line: EPC|TID|UID <antenna> <hex code>.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuabeLor.Core.Hardware.Ethernet
{
    /// <summary>
    /// Emulates the reader library over a TCP text-line link. SAAT_TCPInit only registers a
    /// numbered handle for an address, and SAAT_Open connects and starts a background thread that
    /// sorts each line into a tag queue (EPC, TID or UID lines) or a reply queue. Commands are sent
    /// one at a time under SendLock; stale replies are discarded first, and a command succeeds only
    /// on an OK within two seconds. The Rev calls take one queued tag line, waiting up to 100 ms. A
    /// line of another kind is consumed and gives 0. Otherwise its hex is decoded into the buffer,
    /// capped at the buffer size and 254 bytes.
    /// </summary>
    public static class UHFReaderApi
    {
        private const int ReplyTimeoutMs = 2000;
        private const int TagWaitMs = 100;

        private class Link
        {
            public string Address;
            public int Port;
            public TcpClient Client;
            public StreamWriter Writer;
            public readonly object SendLock = new object();
            public readonly BlockingCollection<string> Replies = new BlockingCollection<string>();
            public readonly BlockingCollection<string> Tags = new BlockingCollection<string>();
            public volatile bool Closed;
        }

        private static readonly Dictionary<long, Link> links = new Dictionary<long, Link>();
        private static long lastHandle;

        private static Link Get(IntPtr handle)
        {
            lock (links)
            {
                Link l;
                return links.TryGetValue(handle.ToInt64(), out l) ? l : null;
            }
        }

        /// <summary>Prepares a handle for the reader at address:port (no connection yet).</summary>
        public static bool SAAT_TCPInit(out IntPtr pHandle, string pHostName, int nsocketPort)
        {
            pHandle = IntPtr.Zero;
            if (string.IsNullOrEmpty(pHostName) || nsocketPort <= 0 || nsocketPort > 65535) return false;
            lock (links)
            {
                long h = ++lastHandle;
                links[h] = new Link { Address = pHostName, Port = nsocketPort };
                pHandle = new IntPtr(h);
            }
            return true;
        }

        /// <summary>Connects to the reader and starts receiving its lines.</summary>
        public static bool SAAT_Open(IntPtr pHandle)
        {
            Link l = Get(pHandle);
            if (l == null) return false;
            try
            {
                var client = new TcpClient();
                client.Connect(l.Address, l.Port);
                var stream = client.GetStream();
                l.Client = client;
                l.Writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                var reader = new StreamReader(stream, Encoding.UTF8);
                var t = new Thread(() => Receive(l, reader)) { IsBackground = true, Name = "UHFReaderApi" };
                t.Start();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void Receive(Link l, StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.StartsWith("EPC ") || line.StartsWith("TID ") || line.StartsWith("UID "))
                        l.Tags.Add(line);
                    else if (line.Length > 0)
                        l.Replies.Add(line);
                }
            }
            catch (Exception)
            {
            }
            l.Closed = true;
        }

        private static bool Command(IntPtr pHandle, string command)
        {
            Link l = Get(pHandle);
            if (l == null || l.Writer == null || l.Closed) return false;
            lock (l.SendLock)
            {
                try
                {
                    string stale;
                    while (l.Replies.TryTake(out stale)) { }
                    l.Writer.WriteLine(command);
                    string reply;
                    return l.Replies.TryTake(out reply, ReplyTimeoutMs) && reply == "OK";
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public static bool SAAT_Close(IntPtr pHandle)
        {
            Link l;
            lock (links)
            {
                if (!links.TryGetValue(pHandle.ToInt64(), out l)) return false;
                links.Remove(pHandle.ToInt64());
            }
            l.Closed = true;
            if (l.Client != null) l.Client.Close();
            return true;
        }

        public static bool SAAT_HeartSend(IntPtr pHandle)
        {
            return Command(pHandle, "HEART");
        }

        public static bool SAAT_IOOperate(IntPtr pHandle, byte nPort, byte nState)
        {
            return Command(pHandle, "IO " + nPort + " " + nState);
        }

        public static bool SAAT_6CReadEPCCode(IntPtr pHandle, byte nAntenna, byte nType, byte nTagCount)
        {
            return Command(pHandle, "READ EPC " + nAntenna + " " + nType + " " + nTagCount);
        }

        public static bool SAAT_6CReadTIDCode(IntPtr pHandle, byte nAntenna, byte nType, byte nTagCount)
        {
            return Command(pHandle, "READ TID " + nAntenna + " " + nType + " " + nTagCount);
        }

        public static bool SAAT_6BReadUIDCode(IntPtr pHandle, byte nAntenna, byte nType)
        {
            return Command(pHandle, "READ UID " + nAntenna + " " + nType);
        }

        public static int SAAT_6CRevEPCMsg(IntPtr pHandle, out byte nAntenna, byte[] pEPCData, out byte nEPCLen)
        {
            return Receive(pHandle, "EPC", out nAntenna, pEPCData, out nEPCLen);
        }

        public static int SAAT_6CRevTIDMsg(IntPtr pHandle, out byte nAntenna, byte[] pTIDData, out byte nTIDLen)
        {
            return Receive(pHandle, "TID", out nAntenna, pTIDData, out nTIDLen);
        }

        public static int SAAT_6BRevUIDMsg(IntPtr pHandle, out byte nAntenna, byte[] pUIDData, out byte nUIDLen)
        {
            return Receive(pHandle, "UID", out nAntenna, pUIDData, out nUIDLen);
        }

        /// <summary>1 and the tag's bytes when the reader reported a tag of this kind (waiting briefly), else 0.</summary>
        private static int Receive(IntPtr pHandle, string kind, out byte nAntenna, byte[] data, out byte len)
        {
            nAntenna = 0;
            // Without a decoded tag, the length stays 0xFF and the antenna stays 0.
            len = 0xFF;
            Link l = Get(pHandle);
            string line;
            if (l == null || !l.Tags.TryTake(out line, TagWaitMs)) return 0;
            string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 3 || parts[0] != kind || parts[2].Length % 2 != 0) return 0;
            try
            {
                int n = Math.Min(parts[2].Length / 2, Math.Min(data.Length, 254));
                for (int i = 0; i < n; i++)
                    data[i] = Convert.ToByte(parts[2].Substring(i * 2, 2), 16);
                nAntenna = byte.Parse(parts[1]);
                len = (byte)n;
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
