// Stand-in for the Suprema BioStar 2 device SDK's C# wrapper: the API calls QuabeLor's SupremaDeviceV2 makes
// (context, connect via IP, users, auth config, device info, time, log, monitoring, server matching, doors,
// lifts, access levels/schedules/groups, floor levels, slave devices) with its delegates. Not the vendor's
// code: each call works on the in-memory device of VirtualDevice.cs that answers on the IP/port connected to.
// Objects handed out (user id lists, logs, cards/fingers/faces of a user, doors, groups, slaves) are allocated
// with Marshal.AllocHGlobal, so BS2_ReleaseObject and Marshal.FreeHGlobal both release them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Suprema
{
    public static class API
    {
        public delegate int IsAcceptableUserID(string uid);
        public delegate void OnLogReceived(UInt32 deviceId, IntPtr log);

        private const int USER_ID_SIZE = 32;
        private const int PIN_SIZE = 32;

        private class Context
        {
            public bool Initialized;
            public readonly HashSet<uint> Connected = new HashSet<uint>();
        }

        private static readonly Dictionary<IntPtr, Context> contexts = new Dictionary<IntPtr, Context>();
        private static long lastContext;

        #region Context and connection

        public static IntPtr BS2_AllocateContext()
        {
            lock (contexts)
            {
                IntPtr ctx = new IntPtr(++lastContext);
                contexts[ctx] = new Context();
                return ctx;
            }
        }

        public static int BS2_Initialize(IntPtr context)
        {
            lock (contexts)
            {
                Context c;
                if (!contexts.TryGetValue(context, out c)) return (int)BS2ErrorCode.BS_SDK_ERROR_INVALID_CONTEXT;
                c.Initialized = true;
                return (int)BS2ErrorCode.BS_SDK_SUCCESS;
            }
        }

        public static void BS2_ReleaseContext(IntPtr context)
        {
            lock (contexts) contexts.Remove(context);
        }

        public static int BS2_ConnectDeviceViaIP(IntPtr context, IntPtr deviceAddress, UInt16 devicePort, out UInt32 deviceId)
        {
            deviceId = 0;
            if (deviceAddress == IntPtr.Zero) return (int)BS2ErrorCode.BS_SDK_ERROR_NULL_POINTER;
            string ip = Marshal.PtrToStringAnsi(deviceAddress);
            lock (contexts)
            {
                Context c;
                if (!contexts.TryGetValue(context, out c)) return (int)BS2ErrorCode.BS_SDK_ERROR_INVALID_CONTEXT;
                if (!c.Initialized) return (int)BS2ErrorCode.BS_SDK_ERROR_NOT_INITIALIZED;
                VirtualDevice d = VirtualDevice.Find(ip, devicePort);
                if (d == null || !d.Online) return (int)BS2ErrorCode.BS_SDK_ERROR_CANNOT_CONNECT_SOCKET;
                c.Connected.Add(d.DeviceID);
                deviceId = d.DeviceID;
                return (int)BS2ErrorCode.BS_SDK_SUCCESS;
            }
        }

        public static int BS2_DisconnectDevice(IntPtr context, UInt32 deviceId)
        {
            lock (contexts)
            {
                Context c;
                if (!contexts.TryGetValue(context, out c)) return (int)BS2ErrorCode.BS_SDK_ERROR_INVALID_CONTEXT;
                if (!c.Connected.Remove(deviceId)) return (int)BS2ErrorCode.BS_SDK_ERROR_SOCKET_IS_NOT_CONNECTED;
                VirtualDevice d = VirtualDevice.Find(deviceId);
                if (d != null) lock (d.Sync) d.monitor = null;
                return (int)BS2ErrorCode.BS_SDK_SUCCESS;
            }
        }

        /// <summary>A device this context is connected to but that has gone offline is answered with success and 0.</summary>
        public static int BS2_IsConnected(IntPtr context, UInt32 deviceId, out Int32 connected)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            connected = err == (int)BS2ErrorCode.BS_SDK_SUCCESS ? 1 : 0;
            return d != null ? (int)BS2ErrorCode.BS_SDK_SUCCESS : err;
        }

        /// <summary>The device the context is connected to, or the error a call to it gets.</summary>
        private static int Device(IntPtr context, UInt32 deviceId, out VirtualDevice device)
        {
            device = null;
            lock (contexts)
            {
                Context c;
                if (!contexts.TryGetValue(context, out c)) return (int)BS2ErrorCode.BS_SDK_ERROR_INVALID_CONTEXT;
                if (!c.Initialized) return (int)BS2ErrorCode.BS_SDK_ERROR_NOT_INITIALIZED;
                if (!c.Connected.Contains(deviceId)) return (int)BS2ErrorCode.BS_SDK_ERROR_SOCKET_IS_NOT_CONNECTED;
            }
            device = VirtualDevice.Find(deviceId);
            if (device == null || !device.Online) return (int)BS2ErrorCode.BS_SDK_ERROR_SOCKET_IS_NOT_CONNECTED;
            return (int)BS2ErrorCode.BS_SDK_SUCCESS;
        }

        public static void BS2_ReleaseObject(IntPtr obj)
        {
            if (obj != IntPtr.Zero) Marshal.FreeHGlobal(obj);
        }

        #endregion

        #region Device settings

        public static int BS2_GetDeviceInfo(IntPtr context, UInt32 deviceId, out BS2SimpleDeviceInfo deviceInfo)
        {
            deviceInfo = default(BS2SimpleDeviceInfo);
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err == (int)BS2ErrorCode.BS_SDK_SUCCESS) lock (d.Sync) deviceInfo = d.Info;
            return err;
        }

        public static int BS2_GetAuthConfig(IntPtr context, UInt32 deviceId, out BS2AuthConfig config)
        {
            config = default(BS2AuthConfig);
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err == (int)BS2ErrorCode.BS_SDK_SUCCESS) lock (d.Sync) config = d.AuthConfig;
            return err;
        }

        public static int BS2_SetAuthConfig(IntPtr context, UInt32 deviceId, ref BS2AuthConfig config)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err == (int)BS2ErrorCode.BS_SDK_SUCCESS) lock (d.Sync) d.AuthConfig = config;
            return err;
        }

        public static int BS2_GetFaceConfig(IntPtr context, UInt32 deviceId, out BS2FaceConfig config)
        {
            config = default(BS2FaceConfig);
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            lock (d.Sync)
            {
                if (d.Info.faceSupported == 0) return (int)BS2ErrorCode.BS_SDK_ERROR_NOT_FOUND;
                config = d.FaceConfig;
            }
            return err;
        }

        public static int BS2_SetDeviceTime(IntPtr context, UInt32 deviceId, UInt32 gmtTime)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err == (int)BS2ErrorCode.BS_SDK_SUCCESS)
                lock (d.Sync) d.clockOffset = (long)gmtTime - (long)Util.ConvertToUnixTimestamp(DateTime.UtcNow);
            return err;
        }

        public static int BS2_MakePinCode(IntPtr context, IntPtr plaintext, IntPtr ciphertext)
        {
            lock (contexts)
                if (!contexts.ContainsKey(context)) return (int)BS2ErrorCode.BS_SDK_ERROR_INVALID_CONTEXT;
            if (plaintext == IntPtr.Zero || ciphertext == IntPtr.Zero) return (int)BS2ErrorCode.BS_SDK_ERROR_NULL_POINTER;
            byte[] hash;
            using (var sha = SHA256.Create())
                hash = sha.ComputeHash(Encoding.ASCII.GetBytes(Marshal.PtrToStringAnsi(plaintext)));
            Marshal.Copy(hash, 0, ciphertext, PIN_SIZE);
            return (int)BS2ErrorCode.BS_SDK_SUCCESS;
        }

        #endregion

        #region Users

        public static int BS2_GetUserList(IntPtr context, UInt32 deviceId, out IntPtr outUidObjs, out UInt32 outNumUids, IsAcceptableUserID cbIsAcceptableUserID)
        {
            outUidObjs = IntPtr.Zero;
            outNumUids = 0;
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            List<string> ids;
            lock (d.Sync) ids = d.users.Keys.OrderBy(k => k, StringComparer.Ordinal).ToList();
            if (cbIsAcceptableUserID != null) ids = ids.Where(id => cbIsAcceptableUserID(id) != 0).ToList();
            outNumUids = (uint)ids.Count;
            if (ids.Count == 0) return err;
            byte[] buffer = new byte[ids.Count * USER_ID_SIZE];
            for (int i = 0; i < ids.Count; i++)
            {
                byte[] id = Encoding.UTF8.GetBytes(ids[i]);
                Array.Copy(id, 0, buffer, i * USER_ID_SIZE, Math.Min(id.Length, USER_ID_SIZE));
            }
            outUidObjs = Marshal.AllocHGlobal(buffer.Length);
            Marshal.Copy(buffer, 0, outUidObjs, buffer.Length);
            return err;
        }

        public static int BS2_GetUserInfos(IntPtr context, UInt32 deviceId, IntPtr uids, UInt32 uidCount, [In, Out] BS2UserBlob[] userBlobs)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            if (uids == IntPtr.Zero || userBlobs == null) return (int)BS2ErrorCode.BS_SDK_ERROR_NULL_POINTER;
            if (uidCount > userBlobs.Length) return (int)BS2ErrorCode.BS_SDK_ERROR_INVALID_PARAM;
            List<string> ids = ReadUserIDs(uids, uidCount);
            lock (d.Sync)
            {
                if (ids.Any(id => !d.users.ContainsKey(id))) return (int)BS2ErrorCode.BS_SDK_ERROR_NOT_FOUND;
                for (int i = 0; i < ids.Count; i++)
                    userBlobs[i] = ToBlob(d.users[ids[i]]);
            }
            return err;
        }

        /// <summary>
        /// userMask is ignored in this stub, and every blob is filled in full as BS2_GetUserInfos
        /// fills it. The SDK instead uses the mask to choose which parts of each user it reads,
        /// such as cards, fingers or faces.
        /// </summary>
        public static int BS2_GetUserDatas(IntPtr context, UInt32 deviceId, IntPtr uids, UInt32 uidCount, [In, Out] BS2UserBlob[] userBlobs, UInt32 userMask)
        {
            return BS2_GetUserInfos(context, deviceId, uids, uidCount, userBlobs);
        }

        /// <summary>Stores each user (overwriting one with the same id only when overwrite is set), copying its cards, fingers and faces.</summary>
        public static int BS2_EnrollUser(IntPtr context, UInt32 deviceId, BS2UserBlob[] userBlobs, UInt32 userCount, byte overwrite)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            if (userBlobs == null) return (int)BS2ErrorCode.BS_SDK_ERROR_NULL_POINTER;
            if (userCount > userBlobs.Length) return (int)BS2ErrorCode.BS_SDK_ERROR_INVALID_PARAM;
            var stored = new List<VirtualDevice.StoredUser>();
            for (int i = 0; i < userCount; i++)
            {
                BS2UserBlob b = userBlobs[i];
                if (string.IsNullOrEmpty(VirtualDevice.Text(b.user.userID))) return (int)BS2ErrorCode.BS_SDK_ERROR_INVALID_PARAM;
                var u = new VirtualDevice.StoredUser { Blob = Copy(b) };
                u.Blob.cardObjs = u.Blob.fingerObjs = u.Blob.faceObjs = IntPtr.Zero;
                u.Cards = ReadStructs<BS2CSNCard>(b.cardObjs, b.user.numCards);
                u.Fingers = ReadStructs<BS2Fingerprint>(b.fingerObjs, b.user.numFingers);
                u.Faces = ReadStructs<BS2Face>(b.faceObjs, b.user.numFaces);
                u.Blob.user.numCards = (byte)u.Cards.Count;
                u.Blob.user.numFingers = (byte)u.Fingers.Count;
                u.Blob.user.numFaces = (byte)u.Faces.Count;
                stored.Add(u);
            }
            lock (d.Sync)
            {
                if (overwrite == 0 && stored.Any(u => d.users.ContainsKey(u.UserID))) return (int)BS2ErrorCode.BS_SDK_ERROR_DUPLICATED_ID;
                foreach (var u in stored) d.users[u.UserID] = u;
            }
            return err;
        }

        public static int BS2_EnrolUser(IntPtr context, UInt32 deviceId, BS2UserBlob[] userBlobs, UInt32 userCount, byte overwrite)
        {
            return BS2_EnrollUser(context, deviceId, userBlobs, userCount, overwrite);
        }

        public static int BS2_RemoveUser(IntPtr context, UInt32 deviceId, IntPtr uids, UInt32 uidCount)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            if (uids == IntPtr.Zero) return (int)BS2ErrorCode.BS_SDK_ERROR_NULL_POINTER;
            List<string> ids = ReadUserIDs(uids, uidCount);
            lock (d.Sync)
            {
                if (ids.Any(id => !d.users.ContainsKey(id))) return (int)BS2ErrorCode.BS_SDK_ERROR_NOT_FOUND;
                foreach (string id in ids) d.users.Remove(id);
            }
            return err;
        }

        public static int BS2_RemoveAllUser(IntPtr context, UInt32 deviceId)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err == (int)BS2ErrorCode.BS_SDK_SUCCESS) lock (d.Sync) d.users.Clear();
            return err;
        }

        /// <summary>The server's answer to the device's server-matching request seq (handleResult passed through).</summary>
        public static int BS2_VerifyUser(IntPtr context, UInt32 deviceId, UInt16 seq, int handleResult, ref BS2UserBlob userBlob)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            lock (d.Sync)
            {
                if (!d.pendingMatching.Remove(seq)) return (int)BS2ErrorCode.BS_SDK_ERROR_NO_PENDING_REQUEST;
                d.answers[seq] = new VirtualDevice.ServerMatchingAnswer { HandleResult = handleResult, UserID = VirtualDevice.Text(userBlob.user.userID) };
            }
            return err;
        }

        #endregion

        #region Log

        public static int BS2_GetLog(IntPtr context, UInt32 deviceId, UInt32 eventId, UInt32 amount, out IntPtr logObjs, out UInt32 numLog)
        {
            logObjs = IntPtr.Zero;
            numLog = 0;
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            List<BS2Event> list;
            lock (d.Sync)
            {
                IEnumerable<BS2Event> after = d.events.Where(e => e.id > eventId);
                list = (amount == 0 ? after : after.Take((int)amount)).ToList();
            }
            numLog = (uint)list.Count;
            logObjs = WriteStructs(list);
            return err;
        }

        public static int BS2_StartMonitoringLog(IntPtr context, UInt32 deviceId, OnLogReceived cbOnLogReceived)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err == (int)BS2ErrorCode.BS_SDK_SUCCESS) lock (d.Sync) d.monitor = cbOnLogReceived;
            return err;
        }

        #endregion

        #region Doors and lifts

        public static int BS2_GetAllDoor(IntPtr context, UInt32 deviceId, out IntPtr doorObjs, out UInt32 numDoor)
        {
            doorObjs = IntPtr.Zero;
            numDoor = 0;
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            List<BS2Door> list;
            lock (d.Sync) list = d.doors.Values.ToList();
            numDoor = (uint)list.Count;
            doorObjs = WriteStructs(list);
            return err;
        }

        public static int BS2_SetDoor(IntPtr context, UInt32 deviceId, IntPtr doors, UInt32 doorCount)
        {
            return Store(context, deviceId, doors, doorCount, (VirtualDevice d, BS2Door o) => { d.doors[o.doorID] = o; d.doorUnlocked[o.doorID] = false; });
        }

        public static int BS2_RemoveAllDoor(IntPtr context, UInt32 deviceId)
        {
            return Clear(context, deviceId, d => { d.doors.Clear(); d.doorUnlocked.Clear(); });
        }

        /// <summary>
        /// flag is ignored in this stub, which only records the door as unlocked. In the SDK it is
        /// the door flag, such as scheduled, emergency or operator, that the unlock is held under.
        /// </summary>
        public static int BS2_UnlockDoor(IntPtr context, UInt32 deviceId, byte flag, IntPtr doorIds, UInt32 doorIdCount)
        {
            return DoorState(context, deviceId, doorIds, doorIdCount, true);
        }

        /// <summary>
        /// As with BS2_UnlockDoor, flag is ignored here, while the SDK uses it to choose which door
        /// flag the lock clears.
        /// </summary>
        public static int BS2_LockDoor(IntPtr context, UInt32 deviceId, byte flag, IntPtr doorIds, UInt32 doorIdCount)
        {
            return DoorState(context, deviceId, doorIds, doorIdCount, false);
        }

        private static int DoorState(IntPtr context, UInt32 deviceId, IntPtr doorIds, UInt32 doorIdCount, bool unlocked)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            if (doorIds == IntPtr.Zero) return (int)BS2ErrorCode.BS_SDK_ERROR_NULL_POINTER;
            var ids = new List<uint>();
            for (int i = 0; i < doorIdCount; i++) ids.Add((uint)Marshal.ReadInt32(doorIds, i * 4));
            lock (d.Sync)
            {
                if (ids.Any(id => !d.doors.ContainsKey(id))) return (int)BS2ErrorCode.BS_SDK_ERROR_NOT_FOUND;
                foreach (uint id in ids) d.doorUnlocked[id] = unlocked;
            }
            return err;
        }

        public static int BS2_SetLift(IntPtr context, UInt32 deviceId, IntPtr lifts, UInt32 liftCount)
        {
            return Store(context, deviceId, lifts, liftCount, (VirtualDevice d, BS2Lift o) => d.lifts[o.liftID] = o);
        }

        public static int BS2_RemoveAllLift(IntPtr context, UInt32 deviceId)
        {
            return Clear(context, deviceId, d => d.lifts.Clear());
        }

        public static int BS2_GetSlaveDevice(IntPtr context, UInt32 deviceId, out IntPtr slaveDeviceObjs, out UInt32 slaveDeviceCount)
        {
            slaveDeviceObjs = IntPtr.Zero;
            slaveDeviceCount = 0;
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            List<BS2Rs485SlaveDevice> list;
            lock (d.Sync) list = d.slaves.ToList();
            slaveDeviceCount = (uint)list.Count;
            slaveDeviceObjs = WriteStructs(list);
            return err;
        }

        public static int BS2_SetSlaveDevice(IntPtr context, UInt32 deviceId, IntPtr slaveDevices, UInt32 slaveDeviceCount)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            List<BS2Rs485SlaveDevice> list = ReadStructs<BS2Rs485SlaveDevice>(slaveDevices, slaveDeviceCount);
            lock (d.Sync)
            {
                d.slaves.Clear();
                d.slaves.AddRange(list);
            }
            return err;
        }

        #endregion

        #region Access control

        public static int BS2_SetAccessLevel(IntPtr context, UInt32 deviceId, IntPtr accessLevels, UInt32 accessLevelCount)
        {
            return Store(context, deviceId, accessLevels, accessLevelCount, (VirtualDevice d, BS2AccessLevel o) => d.accessLevels[o.id] = o);
        }

        public static int BS2_RemoveAllAccessLevel(IntPtr context, UInt32 deviceId)
        {
            return Clear(context, deviceId, d => d.accessLevels.Clear());
        }

        public static BS2ErrorCode CSP_BS2_SetAccessSchedule(IntPtr context, UInt32 deviceId, CSP_BS2Schedule[] schedules, UInt32 scheduleCount)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return (BS2ErrorCode)err;
            if (schedules == null) return BS2ErrorCode.BS_SDK_ERROR_NULL_POINTER;
            if (scheduleCount > schedules.Length) return BS2ErrorCode.BS_SDK_ERROR_INVALID_PARAM;
            lock (d.Sync)
                for (int i = 0; i < scheduleCount; i++) d.schedules[schedules[i].id] = Copy(schedules[i]);
            return BS2ErrorCode.BS_SDK_SUCCESS;
        }

        public static int BS2_RemoveAllAccessSchedule(IntPtr context, UInt32 deviceId)
        {
            return Clear(context, deviceId, d => d.schedules.Clear());
        }

        public static int BS2_GetAllAccessGroup(IntPtr context, UInt32 deviceId, out IntPtr accessGroupObj, out UInt32 numAccessGroup)
        {
            accessGroupObj = IntPtr.Zero;
            numAccessGroup = 0;
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            List<BS2AccessGroup> list;
            lock (d.Sync) list = d.accessGroups.Values.ToList();
            numAccessGroup = (uint)list.Count;
            accessGroupObj = WriteStructs(list);
            return err;
        }

        public static int BS2_SetAccessGroup(IntPtr context, UInt32 deviceId, IntPtr accessGroups, UInt32 accessGroupCount)
        {
            return Store(context, deviceId, accessGroups, accessGroupCount, (VirtualDevice d, BS2AccessGroup o) => d.accessGroups[o.id] = o);
        }

        public static int BS2_RemoveAllAccessGroup(IntPtr context, UInt32 deviceId)
        {
            return Clear(context, deviceId, d => d.accessGroups.Clear());
        }

        public static int BS2_SetFloorLevel(IntPtr context, UInt32 deviceId, IntPtr floorLevels, UInt32 floorLevelCount)
        {
            return Store(context, deviceId, floorLevels, floorLevelCount, (VirtualDevice d, BS2FloorLevel o) => d.floorLevels[o.id] = o);
        }

        #endregion

        #region Marshalling helpers

        private static int Store<T>(IntPtr context, UInt32 deviceId, IntPtr items, UInt32 count, Action<VirtualDevice, T> put) where T : struct
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err != (int)BS2ErrorCode.BS_SDK_SUCCESS) return err;
            if (items == IntPtr.Zero && count > 0) return (int)BS2ErrorCode.BS_SDK_ERROR_NULL_POINTER;
            List<T> list = ReadStructs<T>(items, count);
            lock (d.Sync)
                foreach (T o in list) put(d, o);
            return err;
        }

        private static int Clear(IntPtr context, UInt32 deviceId, Action<VirtualDevice> clear)
        {
            VirtualDevice d;
            int err = Device(context, deviceId, out d);
            if (err == (int)BS2ErrorCode.BS_SDK_SUCCESS) lock (d.Sync) clear(d);
            return err;
        }

        private static List<T> ReadStructs<T>(IntPtr items, uint count) where T : struct
        {
            var list = new List<T>();
            if (items == IntPtr.Zero) return list;
            int size = Marshal.SizeOf(typeof(T));
            for (int i = 0; i < count; i++)
                list.Add((T)Marshal.PtrToStructure(new IntPtr(items.ToInt64() + (long)i * size), typeof(T)));
            return list;
        }

        private static IntPtr WriteStructs<T>(List<T> items) where T : struct
        {
            if (items.Count == 0) return IntPtr.Zero;
            int size = Marshal.SizeOf(typeof(T));
            IntPtr p = Marshal.AllocHGlobal(size * items.Count);
            for (int i = 0; i < items.Count; i++)
                Marshal.StructureToPtr(items[i], new IntPtr(p.ToInt64() + (long)i * size), false);
            return p;
        }

        /// <summary>A deep copy (its fixed-size arrays included), by a round trip through native memory.</summary>
        private static T Copy<T>(T item) where T : struct
        {
            IntPtr p = WriteStructs(new List<T> { item });
            try { return ReadStructs<T>(p, 1)[0]; }
            finally { Marshal.FreeHGlobal(p); }
        }

        private static List<string> ReadUserIDs(IntPtr uids, uint count)
        {
            var ids = new List<string>();
            byte[] buffer = new byte[USER_ID_SIZE];
            for (int i = 0; i < count; i++)
            {
                Marshal.Copy(new IntPtr(uids.ToInt64() + (long)i * USER_ID_SIZE), buffer, 0, USER_ID_SIZE);
                ids.Add(VirtualDevice.Text(buffer));
            }
            return ids;
        }

        /// <summary>The stored user as a blob whose cards, fingers and faces are fresh native arrays.</summary>
        private static BS2UserBlob ToBlob(VirtualDevice.StoredUser u)
        {
            BS2UserBlob b = Copy(u.Blob);
            b.cardObjs = WriteStructs(u.Cards);
            b.fingerObjs = WriteStructs(u.Fingers);
            b.faceObjs = WriteStructs(u.Faces);
            return b;
        }

        #endregion
    }
}
