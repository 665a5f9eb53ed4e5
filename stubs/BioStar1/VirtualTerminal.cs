// Stand-in for a Suprema BioStar 1 terminal: the in-memory device the stand-in SDK (BSSDK.cs) talks to instead
// of the network. Not the vendor's code. A test adds a terminal (IP, port, device id, model), puts fingers on its
// sensor, appends records to its log and reads the users written to it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace QuabeLor.Core.Hardware.Suprema.SDKv1
{
    public class VirtualTerminal
    {
        private static readonly List<VirtualTerminal> terminals = new List<VirtualTerminal>();
        private static readonly Dictionary<int, Sess> sessions = new Dictionary<int, Sess>();
        private static int lastHandle;

        private class Sess
        {
            public VirtualTerminal Terminal;
            public bool DeviceSet;
            public int Cursor;
        }

        /// <summary>Adds (or replaces) the terminal answering on ip:port.</summary>
        public static VirtualTerminal Add(string ip, int port, uint deviceID, BSSDK.BS_DEVICE_ID type)
        {
            var t = new VirtualTerminal { IP = ip, Port = port, DeviceID = deviceID, DeviceType = type };
            lock (terminals)
            {
                terminals.RemoveAll(o => o.IP == ip && o.Port == port);
                terminals.Add(t);
            }
            return t;
        }

        public string IP { get; private set; }
        public int Port { get; private set; }
        public uint DeviceID { get; private set; }
        public BSSDK.BS_DEVICE_ID DeviceType { get; private set; }
        /// <summary>False makes every call fail as if the terminal were unreachable.</summary>
        public bool Online = true;
        /// <summary>How long a scan waits for a finger (or a card read for a card).</summary>
        public int ScanTimeoutMs = 3000;

        private readonly object sync = new object();
        private long clockOffset;
        private readonly List<BSSDK.BSLogRecordEx> log = new List<BSSDK.BSLogRecordEx>();
        private readonly SortedDictionary<uint, Tuple<BSSDK.BEUserHdr, byte[]>> users = new SortedDictionary<uint, Tuple<BSSDK.BEUserHdr, byte[]>>();
        private readonly BlockingCollection<byte[]> fingers = new BlockingCollection<byte[]>();
        private readonly BlockingCollection<uint> cards = new BlockingCollection<uint>();

        private static int UnixNow
        {
            get { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds; }
        }

        /// <summary>The terminal clock, in seconds since 1970.</summary>
        public int Now
        {
            get { lock (sync) return (int)(UnixNow + clockOffset); }
        }

        internal void SetClock(int time)
        {
            lock (sync) clockOffset = (long)time - UnixNow;
        }

        public int LogCount
        {
            get { lock (sync) return log.Count; }
        }

        /// <summary>Appends a log record (at time, in the terminal clock, or now).</summary>
        public void AddLog(EVENT eventType, uint userID, TnaEvento tna, int? time = null)
        {
            lock (sync)
                log.Add(new BSSDK.BSLogRecordEx { eventType = (byte)eventType, userID = userID, tnaEvent = (ushort)tna, eventTime = time ?? Now, deviceID = DeviceID });
        }

        /// <summary>A finger put on the sensor: the 384-byte template the next scan reads.</summary>
        public void PutFinger(byte[] template)
        {
            fingers.Add(template);
        }

        public void PutCard(uint cardID)
        {
            cards.Add(cardID);
        }

        internal byte[] TakeFinger()
        {
            byte[] t;
            return fingers.TryTake(out t, ScanTimeoutMs) ? t : null;
        }

        internal uint? TakeCard()
        {
            uint c;
            return cards.TryTake(out c, ScanTimeoutMs) ? c : (uint?)null;
        }

        internal void PutUser(BSSDK.BEUserHdr hdr, byte[] templates)
        {
            lock (sync) users[hdr.userID] = Tuple.Create(hdr, templates);
        }

        public bool GetUser(uint userID, out BSSDK.BEUserHdr hdr, out byte[] templates)
        {
            lock (sync)
            {
                Tuple<BSSDK.BEUserHdr, byte[]> u;
                bool found = users.TryGetValue(userID, out u);
                hdr = found ? u.Item1 : default(BSSDK.BEUserHdr);
                templates = found ? (byte[])u.Item2.Clone() : null;
                return found;
            }
        }

        internal List<BSSDK.BEUserHdr> Headers()
        {
            lock (sync) return users.Values.Select(u => u.Item1).ToList();
        }

        internal void CountUsers(out int numOfUser, out int numOfTemplate)
        {
            lock (sync)
            {
                numOfUser = users.Count;
                numOfTemplate = users.Values.Sum(u => u.Item1.numOfFinger * 2);
            }
        }

        #region Sessions

        internal static int Open(string ip, short port, ref int handle)
        {
            lock (terminals)
            {
                var t = terminals.FirstOrDefault(o => o.IP == ip && o.Port == port);
                if (t == null || !t.Online) return (int)BS_RET_CODE.BS_ERR_CANNOT_OPEN_SOCKET;
                handle = ++lastHandle;
                sessions[handle] = new Sess { Terminal = t };
                return (int)BS_RET_CODE.BS_SUCCESS;
            }
        }

        internal static int Close(int handle)
        {
            lock (terminals)
                return sessions.Remove(handle) ? (int)BS_RET_CODE.BS_SUCCESS : (int)BS_RET_CODE.BS_ERR_INVALID_HANDLE;
        }

        /// <summary>Addresses the handle to a device; it must be the terminal the socket is open to.</summary>
        internal static int SetDeviceID(int handle, uint deviceID, int deviceType)
        {
            lock (terminals)
            {
                Sess s;
                if (!sessions.TryGetValue(handle, out s)) return (int)BS_RET_CODE.BS_ERR_INVALID_HANDLE;
                if (s.Terminal.DeviceID != deviceID || (int)s.Terminal.DeviceType != deviceType) return (int)BS_RET_CODE.BS_ERR_WRONG_DEVICE;
                s.DeviceSet = true;
                return (int)BS_RET_CODE.BS_SUCCESS;
            }
        }

        internal static int Session(int handle, out VirtualTerminal terminal, bool deviceSet = true)
        {
            Sess s;
            return Session(handle, out terminal, out s, deviceSet);
        }

        private static int Session(int handle, out VirtualTerminal terminal, out Sess session, bool deviceSet)
        {
            terminal = null;
            lock (terminals)
            {
                if (!sessions.TryGetValue(handle, out session)) return (int)BS_RET_CODE.BS_ERR_INVALID_HANDLE;
                if (!session.Terminal.Online) return (int)BS_RET_CODE.BS_ERR_TIMEOUT;
                if (deviceSet && !session.DeviceSet) return (int)BS_RET_CODE.BS_ERR_WRONG_DEVICE;
                terminal = session.Terminal;
                return (int)BS_RET_CODE.BS_SUCCESS;
            }
        }

        /// <summary>
        /// Writes the records with startTime &lt;= time &lt;= endTime, at most one read's worth (32768 records on
        /// XP2_FINGER, 8192 on the others, 21845 extended records); a first read starts over, a next read goes on.
        /// </summary>
        internal static int ReadLog(int handle, int startTime, int endTime, ref int numOfLog, IntPtr logRecord, bool extended, bool first)
        {
            VirtualTerminal t;
            Sess s;
            int ret = Session(handle, out t, out s, true);
            if (ret != 0) return ret;
            if (logRecord == IntPtr.Zero) return (int)BS_RET_CODE.BS_ERR_INVALID_PARAM;
            int max = extended ? 65536 * 2 / 3 : t.DeviceType == BSSDK.BS_DEVICE_ID.XP2_FINGER ? 32768 : 8192;
            List<BSSDK.BSLogRecordEx> records;
            lock (t.sync) records = t.log.Where(r => r.eventTime >= startTime && r.eventTime <= endTime).ToList();
            int cursor;
            lock (terminals)
            {
                if (first) s.Cursor = 0;
                cursor = s.Cursor;
                numOfLog = Math.Max(0, Math.Min(max, records.Count - cursor));
                s.Cursor = cursor + numOfLog;
            }
            int size = extended ? Marshal.SizeOf(typeof(BSSDK.BSLogRecordEx)) : Marshal.SizeOf(typeof(BSSDK.BSLogRecord));
            for (int i = 0; i < numOfLog; i++)
            {
                var r = records[cursor + i];
                IntPtr p = new IntPtr(logRecord.ToInt64() + (long)i * size);
                if (extended)
                    Marshal.StructureToPtr(r, p, false);
                else
                    Marshal.StructureToPtr(new BSSDK.BSLogRecord { eventType = r.eventType, tnaEvent = r.tnaEvent, eventTime = r.eventTime, userID = r.userID }, p, false);
            }
            return (int)BS_RET_CODE.BS_SUCCESS;
        }

        #endregion
    }
}
