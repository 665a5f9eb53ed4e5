// Stand-in for the EasyPOD USB HID library the RD200 card reader is driven through (R200Api: ConnectPOD,
// WriteData, ReadData, ClearPODBuffer, DisconnectPOD). Not the vendor's code. A POD (VID, PID, index) is a device
// file named in Devices; the file holds the reader's answer (input report) while a card lies on it, and is empty
// otherwise. A read returns that answer only after a request was written on the same connection. The POD
// descriptor is the caller's struct of eight uints (VID, PID, ReadTimeOut, WriteTimeOut, Handle, ...), passed
// by pointer.
using System;
using System.Collections.Generic;
using System.IO;

namespace QuabeLor.Core.Hardware.CardReaders
{
    public static unsafe class R200Api
    {
        private const int VID = 0, PID = 1, HANDLE = 4;
        private const uint OK = 0, NOT_FOUND = 1, INVALID_HANDLE = 2, IO_ERROR = 3;

        /// <summary>Device file of each POD, keyed "VID:PID:index" in hex digits, e.g. "0E62:0317:1".</summary>
        public static readonly Dictionary<string, string> Devices = new Dictionary<string, string>();

        private class Pod
        {
            public string Path;
            public bool Requested;
        }

        private static readonly Dictionary<uint, Pod> open = new Dictionary<uint, Pod>();
        private static uint lastHandle;

        public static uint ConnectPOD(void* pod, uint index)
        {
            uint* p = (uint*)pod;
            string path;
            lock (Devices)
                if (!Devices.TryGetValue(string.Format("{0:X4}:{1:X4}:{2}", p[VID], p[PID], index), out path) || !File.Exists(path))
                    return NOT_FOUND;
            lock (open)
            {
                uint h = ++lastHandle;
                open[h] = new Pod { Path = path };
                p[HANDLE] = h;
            }
            return OK;
        }

        private static Pod Get(void* pod)
        {
            lock (open)
            {
                Pod d;
                return open.TryGetValue(((uint*)pod)[HANDLE], out d) ? d : null;
            }
        }

        public static uint WriteData(void* pod, byte[] data, uint len, uint* written)
        {
            *written = 0;
            Pod d = Get(pod);
            if (d == null) return INVALID_HANDLE;
            if (data == null || len > data.Length) return IO_ERROR;
            d.Requested = true;
            *written = len;
            return OK;
        }

        /// <summary>Up to len bytes of the answer to the last request (none when no card lies on the reader).</summary>
        public static uint ReadData(void* pod, byte[] buffer, uint len, uint* read)
        {
            *read = 0;
            Pod d = Get(pod);
            if (d == null) return INVALID_HANDLE;
            if (!d.Requested) return OK;
            d.Requested = false;
            try
            {
                using (var f = new FileStream(d.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    *read = (uint)f.Read(buffer, 0, (int)Math.Min(len, (uint)buffer.Length));
                return OK;
            }
            catch (IOException)
            {
                return IO_ERROR;
            }
        }

        public static uint ClearPODBuffer(void* pod)
        {
            Pod d = Get(pod);
            if (d == null) return INVALID_HANDLE;
            d.Requested = false;
            return OK;
        }

        public static uint DisconnectPOD(void* pod)
        {
            uint* p = (uint*)pod;
            lock (open)
                if (!open.Remove(p[HANDLE])) return INVALID_HANDLE;
            p[HANDLE] = 0;
            return OK;
        }
    }
}
