// Stand-in for the Suprema BioStar 2 device SDK's C# wrapper (the BS2* structs, error and event codes).
// Not the vendor's code: only the members QuabeLor.Core.Hardware's SupremaDeviceV2 and SupremaBase use, laid
// out with the MarshalAs sizes the driver relies on; the API in API.cs works over an in-memory device
// (VirtualDevice.cs) instead of a terminal on the network.
using System;
using System.Runtime.InteropServices;

namespace Suprema
{
    public enum BS2ErrorCode
    {
        BS_SDK_SUCCESS = 1,
        BS_SDK_ERROR_NOT_FOUND = -1,
        BS_SDK_ERROR_INVALID_PARAM = -10,
        BS_SDK_ERROR_NULL_POINTER = -11,
        BS_SDK_ERROR_DUPLICATED_ID = -20,
        BS_SDK_ERROR_NOT_INITIALIZED = -30,
        BS_SDK_ERROR_INVALID_CONTEXT = -31,
        BS_SDK_ERROR_CANNOT_CONNECT_SOCKET = -40,
        BS_SDK_ERROR_SOCKET_IS_NOT_CONNECTED = -41,
        BS_SDK_ERROR_NO_PENDING_REQUEST = -50,
    }

    /// <summary>Event codes: the high byte is the event, the low byte a sub-code.</summary>
    public enum BS2EventCodeEnum : ushort
    {
        AP_AUTH_OPENED_BY_ID = 0x1000,
        AP_AUTH_OPENED_BY_CARD = 0x1100,
        AP_AUTH_OPENED_BY_FINGERPRINT = 0x1200,
        AP_AUTH_OPENED_BY_CARD_ID = 0x1300,
        AP_AUTH_OPENED_BY_CARD_FINGERPRINT = 0x1400,
        AP_EXECUTION_TRIGGERED = 0x1500,
        AP_AUTH_FAILED = 0x1600,
        AP_COMMAND_EXECUTED = 0x1900,
        AP_DUAL_AUTH_FAILED = 0x1901,
        AP_DUAL_AUTH_COMPLETED = 0x1902,
        AP_DUAL_AUTH_SCHDULE_FAILED = 0x1903,
        AP_USER_AUTH_FACE = 0x1907,
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2User
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] userID;
        public byte formatVersion;
        public byte flag;
        public UInt16 version;
        public byte numCards;
        public byte numFingers;
        public byte numFaces;
        public byte authGroupID;
        public UInt32 faceChecksum;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2UserSetting
    {
        public UInt32 startTime;
        public UInt32 endTime;
        public byte idAuthMode;
        public byte securityLevel;
        public byte fingerAuthMode;
        public byte cardAuthMode;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2UserPhoto
    {
        public UInt32 size;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16384)]
        public byte[] data;
    }

    /// <summary>A user with native arrays of cards (BS2CSNCard), fingers (BS2Fingerprint) and faces (BS2Face).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2UserBlob
    {
        public BS2User user;
        public BS2UserSetting setting;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 192)]
        public byte[] name;
        public BS2UserPhoto photo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] pin;
        public IntPtr cardObjs;
        public IntPtr fingerObjs;
        public IntPtr faceObjs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public UInt32[] accessGroupId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2CSNCard
    {
        public byte type;
        public byte size;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] data;
    }

    /// <summary>One finger: two 384-byte templates back to back.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2Fingerprint
    {
        public byte index;
        public byte flag;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 768)]
        public byte[] data;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2Face
    {
        public byte faceIndex;
        public byte numOfTemplate;
        public byte flag;
        public UInt16 imageLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16384)]
        public byte[] imageData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 90240)]
        public byte[] templateData;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2Event
    {
        public UInt32 id;
        public UInt32 dateTime;
        public UInt32 deviceID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] userID;
        public UInt16 code;
        public byte tnaKey;
    }

    /// <summary>
    /// This stub keeps only the five support flags, so its marshalled size is five bytes. The SDK's
    /// BS2SimpleDeviceInfo begins with the device id, type and connection fields and carries
    /// further capacity and support fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2SimpleDeviceInfo
    {
        public byte userNameSupported;
        public byte pinSupported;
        public byte cardSupported;
        public byte fingerSupported;
        public byte faceSupported;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2FaceConfig
    {
        public byte securityLevel;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2AuthConfig
    {
        public byte useServerMatching;
        public byte useFullAccess;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2DoorRelay
    {
        public UInt32 deviceID;
        public byte port;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2Action
    {
        public byte type;
    }

    /// <summary>
    /// This stub has no name, door sensor or exit button fields between the device ids and the
    /// alarms, unlike the SDK's BS2Door, so its layout and size differ from the native struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2Door
    {
        public UInt32 doorID;
        public UInt32 entryDeviceID;
        public UInt32 exitDeviceID;
        public BS2DoorRelay relay;
        public UInt32 autoLockTimeout;
        public UInt32 heldOpenTimeout;
        public byte instantLock;
        public byte unlockFlags;
        public byte lockFlags;
        public byte unconditionalLock;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public BS2Action[] forcedOpenAlarm;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public BS2Action[] heldOpenAlarm;
        public UInt32 dualAuthScheduleID;
        public byte dualAuthDevice;
        public byte dualAuthApprovalType;
        public UInt32 dualAuthTimeout;
        public byte numDualAuthApprovalGroups;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2DoorSchedule
    {
        public UInt32 doorID;
        public UInt32 scheduleID;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2AccessLevel
    {
        public UInt32 id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 144)]
        public byte[] name;
        public byte numDoorSchedules;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public BS2DoorSchedule[] doorSchedules;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2FloorSchedule
    {
        public UInt32 liftID;
        public UInt16 floorIndex;
        public UInt32 scheduleID;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2FloorLevel
    {
        public UInt32 id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 144)]
        public byte[] name;
        public byte numFloorSchedules;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public BS2FloorSchedule[] floorSchedules;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2NumOfLevelUnion
    {
        public byte numAccessLevels;
        public byte numFloorLevels;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2LevelUnion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public UInt32[] accessLevels;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2AccessGroup
    {
        public UInt32 id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 144)]
        public byte[] name;
        public BS2NumOfLevelUnion numOflevelUnion;
        public BS2LevelUnion levelUnion;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2Rs485SlaveDevice
    {
        public UInt32 deviceID;
        public byte enableOSDP;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2Lift
    {
        public UInt32 liftID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 144)]
        public byte[] name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public UInt32[] deviceID;
        public UInt32 activateTimeout;
        public UInt32 dualAuthTimeout;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public byte[] floor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] dualAuthRequired;
        public UInt32 dualAuthScheduleID;
        public byte numDualAuthApprovalGroups;
        public byte dualAuthApprovalType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public UInt32[] dualAuthApprovalGroupID;
        public byte tamperOn;
        public byte alarmFlags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2TimePeriod
    {
        public UInt16 startTime;
        public UInt16 endTime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2DaySchedule
    {
        public byte numPeriods;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public BS2TimePeriod[] periods;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BS2WeeklySchedule
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public BS2DaySchedule[] schedule;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CSP_BS2ScheduleUnion
    {
        public BS2WeeklySchedule weekly;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CSP_BS2Schedule
    {
        public UInt32 id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 144)]
        public byte[] name;
        public byte isDaily;
        public byte numHolidaySchedules;
        public CSP_BS2ScheduleUnion scheduleUnion;
    }
}
