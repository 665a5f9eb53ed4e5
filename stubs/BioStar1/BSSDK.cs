// Stand-in for the Suprema BioStar 1 SDK (BS_SDK.dll and its C# declarations: BSSDK, BS_RET_CODE, EVENT,
// TnaEvento, Util, SdkInstance). Not the vendor's code: only the members QuabeLor's SupremaDeviceV1, Commands and
// SdkManager call, in the namespace where they look, working on the in-memory terminals of VirtualTerminal.cs
// instead of terminals on the network.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace QuabeLor.Core.Hardware.Suprema.SDKv1
{
    public enum BS_RET_CODE
    {
        BS_SUCCESS = 0,
        BS_ERR_INVALID_HANDLE = -100,
        BS_ERR_CANNOT_OPEN_SOCKET = -101,
        BS_ERR_WRONG_DEVICE = -102,
        BS_ERR_INVALID_PARAM = -103,
        BS_ERR_NOT_FOUND = -104,
        BS_ERR_TIMEOUT = -105,
        BS_ERR_NOT_SUPPORTED = -106,
        /// <summary>The caller's buffer holds fewer users than the terminal has; as many as fit were written.</summary>
        BS_ERR_BUFFER_TOO_SMALL = -306,
        BS_ERR_UNKNOWN = -999,
    }

    /// <summary>Log event types.</summary>
    public enum EVENT : byte
    {
        EVENT_VERIFY_SUCCESS = 0x10,
        EVENT_VERIFY_FAIL = 0x11,
        EVENT_VERIFY_DURESS = 0x12,
        EVENT_VERIFY_NOT_GRANTED = 0x13,
        EVENT_IDENTIFY_SUCCESS = 0x20,
        EVENT_IDENTIFY_FAIL = 0x21,
        EVENT_IDENTIFY_DURESS = 0x22,
        EVENT_IDENTIFY_NOT_GRANTED = 0x23,
        EVENT_EXPIRED_USER = 0x30,
        EVENT_NOT_GRANTED = 0x31,
    }

    /// <summary>The attendance (TNA) key pressed with an event.</summary>
    public enum TnaEvento : ushort
    {
        TNA_NONE = 0,
        TNA_F1 = 1,
        TNA_F2 = 2,
        TNA_F3 = 3,
        TNA_F4 = 4,
    }

    public static class Util
    {
        public static DateTime ConvertFromUnixTimestamp(double timestamp)
        {
            return new DateTime(1970, 1, 1).AddSeconds(timestamp);
        }
    }

    public class BSSDK
    {
        public enum BS_DEVICE_ID
        {
            BIOSTATION = 0,
            BIOENTRY_PLUS = 1,
            BIOLITE_NET = 2,
            XPASS = 3,
            XP2_FINGER = 4,
            XP2_FINGER_PROX = 5,
            XP2_IDENTIFY = 6,
            XP2_IDENTIFY_PROX = 7,
            XP2_GSM = 8,
            XPD_V2 = 9,
            BIOENTRY_R2 = 10,
            BIOLITE_N2 = 11,
            BIOSTATION_2 = 12,
            BIOSTATION_A2 = 13,
        }

        public enum BS_CARD_FORMAT
        {
            BSCsnWiegand26 = 0,
            BSCsnWiegand34 = 1,
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BSLogRecord
        {
            public byte eventType;
            public ushort tnaEvent;
            public int eventTime;
            public uint userID;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BSLogRecordEx
        {
            public byte eventType;
            public ushort tnaEvent;
            public int eventTime;
            public uint userID;
            public uint deviceID;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BEUserHdr
        {
            public uint userID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] password;
            public byte adminLevel;
            public byte securityLevel;
            public byte cardFlag;
            public byte opMode;
            public byte disabled;
            public byte dualMode;
            public int startTime;
            public int expiryTime;
            public ushort numOfFinger;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public UInt16[] fingerChecksum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] isDuress;
            public uint cardID;
            public byte cardCustomID;
            public byte cardVersion;
            public uint accessGroupMask;
        }

        public static int BS_SetDeviceID(int handle, uint deviceID, int deviceType)
        {
            return VirtualTerminal.SetDeviceID(handle, deviceID, deviceType);
        }

        public static int BS_CloseSocket(int handle)
        {
            return VirtualTerminal.Close(handle);
        }

        public static int BS_GetTime(int handle, ref int timeVal)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t);
            if (ret == 0) timeVal = t.Now;
            return ret;
        }
    }

    /// <summary>The SDK loaded from a DLL path; every call works on the terminal the handle is open to.</summary>
    public class SdkInstance : IDisposable
    {
        public const int TEMPLATE_SIZE = 384;

        public SdkInstance(string dll)
        {
            if (!File.Exists(dll)) throw new DllNotFoundException(dll);
        }

        public int BS_InitSDK()
        {
            // This stub always returns success and sets nothing up, whereas the SDK's BS_InitSDK
            // initializes the library and can report an error.
            return (int)BS_RET_CODE.BS_SUCCESS;
        }

        public void Dispose()
        {
        }

        public int BS_OpenSocket(string ipAddr, short port, ref int handle)
        {
            return VirtualTerminal.Open(ipAddr, port, ref handle);
        }

        public int BS_GetDeviceID(int handle, ref uint deviceID, ref int deviceType)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t, false);
            if (ret != 0) return ret;
            deviceID = t.DeviceID;
            deviceType = (int)t.DeviceType;
            return ret;
        }

        public int BS_SetDeviceID(int handle, uint deviceID, int deviceType)
        {
            return VirtualTerminal.SetDeviceID(handle, deviceID, deviceType);
        }

        public int BS_SetTime(int handle, int timeVal)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t);
            if (ret == 0) t.SetClock(timeVal);
            return ret;
        }

        public int BS_GetLogCount(int handle, ref int numOfLog)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t);
            if (ret == 0) numOfLog = t.LogCount;
            return ret;
        }

        public int BS_ReadLog(int handle, int startTime, int endTime, ref int numOfLog, IntPtr logRecord)
        {
            return VirtualTerminal.ReadLog(handle, startTime, endTime, ref numOfLog, logRecord, false, true);
        }

        public int BS_ReadNextLog(int handle, int startTime, int endTime, ref int numOfLog, IntPtr logRecord)
        {
            return VirtualTerminal.ReadLog(handle, startTime, endTime, ref numOfLog, logRecord, false, false);
        }

        public int BS_ReadLogEx(int handle, int startTime, int endTime, ref int numOfLog, IntPtr logRecord)
        {
            return VirtualTerminal.ReadLog(handle, startTime, endTime, ref numOfLog, logRecord, true, true);
        }

        public int BS_ReadNextLogEx(int handle, int startTime, int endTime, ref int numOfLog, IntPtr logRecord)
        {
            return VirtualTerminal.ReadLog(handle, startTime, endTime, ref numOfLog, logRecord, true, false);
        }

        /// <summary>Stores the user; templateData holds numOfFinger fingers of two templates each.</summary>
        public int BS_EnrollUserBEPlus(int handle, IntPtr userHdr, byte[] templateData)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t);
            if (ret != 0) return ret;
            if (userHdr == IntPtr.Zero) return (int)BS_RET_CODE.BS_ERR_INVALID_PARAM;
            var hdr = (BSSDK.BEUserHdr)Marshal.PtrToStructure(userHdr, typeof(BSSDK.BEUserHdr));
            int size = hdr.numOfFinger * TEMPLATE_SIZE * 2;
            if (hdr.userID == 0 || hdr.numOfFinger > 2 || (size > 0 && (templateData == null || templateData.Length < size)))
                return (int)BS_RET_CODE.BS_ERR_INVALID_PARAM;
            byte[] templates = new byte[size];
            if (size > 0) Array.Copy(templateData, templates, size);
            t.PutUser(hdr, templates);
            return ret;
        }

        public int BS_GetUserDBInfo(int handle, ref int numOfUser, ref int numOfTemplate)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t);
            if (ret != 0) return ret;
            t.CountUsers(out numOfUser, out numOfTemplate);
            return ret;
        }

        /// <summary>Writes the headers of up to numOfUser users (the caller's buffer) and sets numOfUser to how many were written.</summary>
        public int BS_GetAllUserInfoBEPlus(int handle, IntPtr userHdr, ref int numOfUser)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t);
            if (ret != 0) return ret;
            var all = t.Headers();
            int n = Math.Min(numOfUser, all.Count);
            int size = Marshal.SizeOf(typeof(BSSDK.BEUserHdr));
            for (int i = 0; i < n; i++)
                Marshal.StructureToPtr(all[i], new IntPtr(userHdr.ToInt64() + (long)i * size), false);
            numOfUser = n;
            return n < all.Count ? (int)BS_RET_CODE.BS_ERR_BUFFER_TOO_SMALL : ret;
        }

        public int BS_GetUserBEPlus(int handle, uint userID, IntPtr userHdr, byte[] templateData)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t);
            if (ret != 0) return ret;
            BSSDK.BEUserHdr hdr;
            byte[] templates;
            if (!t.GetUser(userID, out hdr, out templates)) return (int)BS_RET_CODE.BS_ERR_NOT_FOUND;
            Marshal.StructureToPtr(hdr, userHdr, false);
            if (templateData != null) Array.Copy(templates, templateData, Math.Min(templates.Length, templateData.Length));
            return ret;
        }

        /// <summary>Waits for a finger on the terminal's sensor (VirtualTerminal.PutFinger) and returns its template.</summary>
        public int BS_ScanTemplate(int handle, byte[] templateData)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t);
            if (ret != 0) return ret;
            byte[] template = t.TakeFinger();
            if (template == null) return (int)BS_RET_CODE.BS_ERR_TIMEOUT;
            Array.Copy(template, templateData, Math.Min(template.Length, templateData.Length));
            return ret;
        }

        /// <summary>Waits for a card on the terminal's reader (VirtualTerminal.PutCard).</summary>
        public int BS_ReadCardIDEx(int handle, ref uint cardID, ref int customID)
        {
            VirtualTerminal t;
            int ret = VirtualTerminal.Session(handle, out t);
            if (ret != 0) return ret;
            uint? card = t.TakeCard();
            if (card == null) return (int)BS_RET_CODE.BS_ERR_TIMEOUT;
            cardID = card.Value;
            // customID is always 0 here, whereas the SDK gives the custom ID read from the card.
            customID = 0;
            return ret;
        }
    }
}
