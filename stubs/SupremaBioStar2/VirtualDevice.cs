// Stand-in for a Suprema BioStar 2 terminal: the in-memory device the stand-in API (API.cs) talks to instead of
// the network. Not the vendor's code. A test adds a device (IP, port, device id), reads what the driver wrote
// to it and appends events to its log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Suprema
{
    /// <summary>
    /// Keeps a static registry of fake terminals, found by device id or by ip:port, where Add drops
    /// any entry matching either before adding. Each instance holds its users, doors, access data,
    /// event log and server-matching requests under Sync. AddEvent numbers events from 1 and stamps
    /// them with the device clock unless a time is given. After releasing the lock, it passes a
    /// marshalled copy of the event to the monitor callback; that memory is freed as soon as the
    /// callback returns.
    /// </summary>
    public class VirtualDevice
    {
        private static readonly List<VirtualDevice> devices = new List<VirtualDevice>();

        /// <summary>Adds (or replaces) the device answering on ip:port with this device id.</summary>
        public static VirtualDevice Add(string ip, ushort port, uint deviceID)
        {
            var device = new VirtualDevice { IP = ip, Port = port, DeviceID = deviceID };
            lock (devices)
            {
                devices.RemoveAll(d => d.DeviceID == deviceID || (d.IP == ip && d.Port == port));
                devices.Add(device);
            }
            return device;
        }

        public static VirtualDevice Find(uint deviceID)
        {
            lock (devices) return devices.FirstOrDefault(d => d.DeviceID == deviceID);
        }

        internal static VirtualDevice Find(string ip, ushort port)
        {
            lock (devices) return devices.FirstOrDefault(d => d.IP == ip && d.Port == port);
        }

        public class StoredUser
        {
            public BS2UserBlob Blob;
            public List<BS2CSNCard> Cards = new List<BS2CSNCard>();
            public List<BS2Fingerprint> Fingers = new List<BS2Fingerprint>();
            public List<BS2Face> Faces = new List<BS2Face>();

            public string UserID { get { return Text(Blob.user.userID); } }
            public string Name { get { return Text(Blob.name); } }
            public List<uint> AccessGroups { get { return Blob.accessGroupId.Where(g => g != 0).ToList(); } }
        }

        public class ServerMatchingAnswer
        {
            public int HandleResult;
            public string UserID;
        }

        public uint DeviceID { get; private set; }
        public string IP { get; private set; }
        public ushort Port { get; private set; }
        /// <summary>False makes connects and calls fail as if the terminal were unreachable.</summary>
        public bool Online = true;

        internal readonly object Sync = new object();
        public BS2SimpleDeviceInfo Info = new BS2SimpleDeviceInfo { userNameSupported = 1, pinSupported = 1, cardSupported = 1, fingerSupported = 1, faceSupported = 0 };
        public BS2AuthConfig AuthConfig;
        public BS2FaceConfig FaceConfig;
        internal long clockOffset;

        internal readonly Dictionary<string, StoredUser> users = new Dictionary<string, StoredUser>();
        internal readonly List<BS2Event> events = new List<BS2Event>();
        internal readonly Dictionary<uint, BS2Door> doors = new Dictionary<uint, BS2Door>();
        internal readonly Dictionary<uint, bool> doorUnlocked = new Dictionary<uint, bool>();
        internal readonly Dictionary<uint, BS2Lift> lifts = new Dictionary<uint, BS2Lift>();
        internal readonly Dictionary<uint, BS2AccessLevel> accessLevels = new Dictionary<uint, BS2AccessLevel>();
        internal readonly Dictionary<uint, CSP_BS2Schedule> schedules = new Dictionary<uint, CSP_BS2Schedule>();
        internal readonly Dictionary<uint, BS2AccessGroup> accessGroups = new Dictionary<uint, BS2AccessGroup>();
        internal readonly Dictionary<uint, BS2FloorLevel> floorLevels = new Dictionary<uint, BS2FloorLevel>();
        internal readonly List<BS2Rs485SlaveDevice> slaves = new List<BS2Rs485SlaveDevice>();
        internal readonly Dictionary<ushort, string> pendingMatching = new Dictionary<ushort, string>();
        internal readonly Dictionary<ushort, ServerMatchingAnswer> answers = new Dictionary<ushort, ServerMatchingAnswer>();
        internal API.OnLogReceived monitor;
        private uint lastEventId;
        private ushort lastSeq;

        /// <summary>The device clock, in Unix seconds.</summary>
        public uint Now
        {
            // clockOffset moves the device clock by whole seconds from UTC now, and the sum is
            // cast to uint.
            get { lock (Sync) return (uint)(Util.ConvertToUnixTimestamp(DateTime.UtcNow) + clockOffset); }
        }

        public StoredUser GetUser(string userID)
        {
            lock (Sync) { StoredUser u; return users.TryGetValue(userID, out u) ? u : null; }
        }

        public List<string> UserIDs
        {
            get { lock (Sync) return users.Keys.ToList(); }
        }

        public bool IsDoorUnlocked(uint doorID)
        {
            lock (Sync) { bool v; return doorUnlocked.TryGetValue(doorID, out v) && v; }
        }

        public List<uint> AccessGroupIDs
        {
            get { lock (Sync) return accessGroups.Keys.ToList(); }
        }

        public void AddSlave(uint slaveDeviceID)
        {
            lock (Sync) slaves.Add(new BS2Rs485SlaveDevice { deviceID = slaveDeviceID });
        }

        /// <summary>Appends an event to the log (time: dateTime or the device clock) and tells a monitoring client.</summary>
        public BS2Event AddEvent(BS2EventCodeEnum code, string userID, byte tnaKey = 0, uint? dateTime = null)
        {
            BS2Event ev = Util.AllocateStructure<BS2Event>();
            API.OnLogReceived cb;
            lock (Sync)
            {
                ev.id = ++lastEventId;
                ev.dateTime = dateTime ?? Now;
                ev.deviceID = DeviceID;
                ev.code = (ushort)code;
                ev.tnaKey = tnaKey;
                byte[] id = Encoding.ASCII.GetBytes(userID ?? "");
                Array.Copy(id, ev.userID, Math.Min(id.Length, 32));
                events.Add(ev);
                cb = monitor;
            }
            if (cb != null)
            {
                IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BS2Event)));
                try
                {
                    Marshal.StructureToPtr(ev, p, false);
                    cb(DeviceID, p);
                }
                finally
                {
                    Marshal.FreeHGlobal(p);
                }
            }
            return ev;
        }

        /// <summary>The terminal asks the server to verify a user it read (server matching); returns the request's seq.</summary>
        public ushort RequestServerMatching(string userID)
        {
            lock (Sync)
            {
                ushort seq = ++lastSeq;
                pendingMatching[seq] = userID;
                return seq;
            }
        }

        public ServerMatchingAnswer GetAnswer(ushort seq)
        {
            lock (Sync) { ServerMatchingAnswer a; return answers.TryGetValue(seq, out a) ? a : null; }
        }

        internal static string Text(byte[] bytes)
        {
            return bytes == null ? "" : Encoding.UTF8.GetString(bytes).TrimEnd('\0');
        }
    }
}
