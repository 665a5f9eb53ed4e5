using System.Collections.Generic;
using System;
using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Hardware.Suprema
{
    public struct TimePeriod
    {
        /// <summary>
        /// Minutes since midnight; 08:30 becomes 8 * 60 + 30 = 510.
        /// </summary>
        public ushort startTime;	// (hour * 60) + minute
        /// <summary>
        /// Same minute encoding, so 17:45 becomes 17 * 60 + 45 = 1065.
        /// </summary>
        public ushort endTime;		// (hour * 60) + minute
    }

    public struct DailySchedule
    {
        /// <summary>
        /// Date packed as hex digits, so 2020-03-15 is 0x20200315.
        /// </summary>
        public uint startDate;					// 0xYYYYMMDD 
        /// <summary>
        /// A byte, so at most 255 days counted from startDate.
        /// </summary>
        public byte numDays;
        public List<TimePeriod> schedules;
    }

    public struct DaySchedule
    {
        /// <summary>
        /// Either a packed hex date or a weekday number with Sunday as 0.
        /// </summary>
        public uint day;		// 0xYYYYMMDD or day of week(sunday = 0)
        public List<TimePeriod> schedules;
    }

    /// <summary>
    /// Holds a daily schedule and a weekly list side by side; which one applies depends on the
    /// caller.
    /// </summary>
    public struct ScheduleUnion
    {
        public DailySchedule daily;
        public List<DaySchedule> weekly;
    }

    public struct HolidaySchedule
    {
        public uint id;
        public TimePeriod schedule;
    }

    public struct FloorSchedule
    {
        public uint liftID;
        public ushort floorIndex;
        public uint scheduleID;
    }



    /// <summary>
    /// Fingerprint template, with data holding the raw bytes.
    /// </summary>
    public struct Fingerprint
    {
        public byte	index;
        public byte	flag;
        public byte [] data;
    }

    public struct Face
    {
        	public byte	 faceIndex;
	        public byte	 numOfTemplate;
	        public byte	 flag;
	        /// <summary>
	        /// imageLen is a ushort, so the image is at most 65535 bytes long.
	        /// </summary>
	        public ushort imageLen;     // image length
	        public byte[] imageData;    // image buffer
	        public byte[] templateData; // Face Templates

    }

    /// <summary>
    /// User data sent to the biometric terminal, with cards held as hex text.
    /// </summary>
    public struct UserBlob
    {
        public long utilizadorID;
        public long bioTerminalTransferID;

        public string userID;
        /// <summary>
        /// The user's id on a BioStar 2 terminal (text) and on a BioStar 1 terminal (number).
        /// </summary>
        public string v2UserID;
        public uint v1UserID;
        public string name;
        public DateTime startTime;
        public DateTime endTime;

        public BiometriaModoTipos TipoBio;
        public List<byte> photo;
        public string pin;
        public List<string> cards;
        public List<Fingerprint> fingerprints;
        public List<Face> faces;
        public List<uint> accessGroupId;
        /// <summary>
        /// A single byte of info flags.
        /// </summary>
        public byte infoMask;

        public byte adminLevel;
        public byte securityLevel;
        /// <summary>
        /// One entry per finger (two fingers at most on a BioStar 1 terminal).
        /// </summary>
        public bool[] isDuress;
        public UInt16[] fingerChecksum;
        public uint accessGroupMask;
    }
}
