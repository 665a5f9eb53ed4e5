/*
 * Wraps one connected terminal's handle, device id and device type and turns native SDK calls into
 * ResultBIO values. To read events, it asks the device for its log count and sizes one unmanaged
 * buffer from that. It then fills the buffer batch by batch and converts each record into an
 * Event, with the device type choosing the plain or the Ex record layout. To export users, it
 * lists all user ids in one bulk call, reads each user separately and passes them to a callback in
 * batches. EnrollUser packs a UserBlob into a BEUserHdr plus a template buffer, and ReadUser
 * unpacks the same layout. Most calls go through the shared SdkInstance, while Init, DisConnect
 * and GetTime call BSSDK statically.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace QuabeLor.Core.Hardware.Suprema.SDKv1
{
    public class Commands
    {
        /// <summary>
        /// Byte size of one fingerprint template. EnrollUser and ReadUser move TEMPLATE_SIZE * 2 =
        /// 768 bytes per finger, and ScanTemplate returns exactly one template.
        /// </summary>
        public const int TEMPLATE_SIZE = 384;
        public const int FACETEMPLATE_SIZE = 2284;
        public const int BS_MAX_TEMPLATE_PER_USER = 10;
        public const int BS_MAX_FACE_PER_USER = 5;
        public const int BS_MAX_IMAGE_SIZE = 102400;
        public const int BS_FST_MAX_FACE_TEMPLATE = 25;
        public const int BS_FST_FACETEMPLATE_SIZE = 2000;

        /// <summary>
        /// Shared native wrapper used for most calls. The handle, device id and device type are
        /// fixed at construction and passed on every call.
        /// </summary>
        private SdkInstance m_sdk;
        private Logger Log = LogManager.GetCurrentClassLogger();
        private int m_Handle = 0;
        private uint m_DeviceID = 0;
        private int m_DeviceType = -1;
        public Commands(SdkInstance sdk, int handle, uint deviceID, int deviceType)
        {
            this.m_sdk = sdk;
            this.m_Handle = handle;
            this.m_DeviceID = deviceID;
            this.m_DeviceType = deviceType;
        }

        /// <summary>
        /// Binds m_DeviceID and m_DeviceType to the handle on the SDK side. Only an exact
        /// BS_SUCCESS gives true, and the raw code is returned either way.
        /// </summary>
        public ResultBIO<bool> Init()
        {
            BS_RET_CODE result = (BS_RET_CODE)BSSDK.BS_SetDeviceID(this.m_Handle, m_DeviceID, m_DeviceType);
            if (result != BS_RET_CODE.BS_SUCCESS)
            {
                return new ResultBIO<bool>(false, result);
            }
            return new ResultBIO<bool>(true, result);
        }

        /// <summary>
        /// Closes the socket behind m_Handle. A thrown exception is turned into a false result
        /// carrying its message instead of propagating.
        /// </summary>
        public ResultBIO<bool> DisConnect()
        {
            try 
            {
                BS_RET_CODE result = (BS_RET_CODE)BSSDK.BS_CloseSocket(this.m_Handle);
                if (result != BS_RET_CODE.BS_SUCCESS)
                {
                    return new ResultBIO<bool>(false, result);
                }
                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e) 
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        /// <summary>
        /// Fetches the stored log count first so the reader can size its buffer for every record
        /// plus one more batch. A failed count read returns that code without reading. Types using
        /// the plain BSLogRecord layout go to ReadLog and those using BSLogRecordEx go to ReadLog2.
        /// Any other type yields a null list with BS_ERR_UNKNOWN.
        /// </summary>
        public ResultBIO<List<Event>> ReadEventLog(DateTime startTime, DateTime endTime)
        {
            int numOfLog = 0;
            int ret = this.m_sdk.BS_GetLogCount(this.m_Handle, ref numOfLog);
            if (ret != (int)BS_RET_CODE.BS_SUCCESS)
            {
                return new ResultBIO<List<Event>>(null, (BS_RET_CODE)ret);
            }

            switch (this.m_DeviceType)
            {
                case (int)BSSDK.BS_DEVICE_ID.XP2_FINGER:
                case (int)BSSDK.BS_DEVICE_ID.XP2_IDENTIFY:
                case (int)BSSDK.BS_DEVICE_ID.XP2_FINGER_PROX: 
                case (int)BSSDK.BS_DEVICE_ID.XP2_IDENTIFY_PROX:
                case (int)BSSDK.BS_DEVICE_ID.XP2_GSM:
                case (int)BSSDK.BS_DEVICE_ID.XPD_V2:
                case (int)BSSDK.BS_DEVICE_ID.BIOENTRY_R2:

                    return this.ReadLog(numOfLog, startTime, endTime);
                case (int)BSSDK.BS_DEVICE_ID.BIOENTRY_PLUS:
                case (int)BSSDK.BS_DEVICE_ID.BIOLITE_N2:
                case (int)BSSDK.BS_DEVICE_ID.BIOSTATION_2:
                case (int)BSSDK.BS_DEVICE_ID.BIOSTATION_A2:
                    return this.ReadLog2(numOfLog, startTime, endTime);
            }
            return new ResultBIO<List<Event>>(null, BS_RET_CODE.BS_ERR_UNKNOWN);
        }

        /// <summary>
        /// Only the four success and duress codes count as granted. The not-granted and expired
        /// codes, and any code not listed, fall through to false.
        /// </summary>
        private bool IsAccessAllowed(byte eventType)
        {
            switch ((EVENT)eventType)
            {
                case EVENT.EVENT_VERIFY_SUCCESS:
                case EVENT.EVENT_IDENTIFY_SUCCESS:
                case EVENT.EVENT_VERIFY_DURESS:
                case EVENT.EVENT_IDENTIFY_DURESS:
                    return true;

                case EVENT.EVENT_IDENTIFY_NOT_GRANTED:
                case EVENT.EVENT_VERIFY_NOT_GRANTED:
                case EVENT.EVENT_EXPIRED_USER:
                case EVENT.EVENT_NOT_GRANTED:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Maps the function-key code to a direction: F1 and F3 give Entrada, F2 and F4 give Saida,
        /// and anything else gives NaoInformado.
        /// </summary>
        private Core.Enums.AcessoTipos GetInOut(int tna)
        {
            switch ((TnaEvento)tna)
            {
                case TnaEvento.TNA_F1:
                case TnaEvento.TNA_F3:
                    return Core.Enums.AcessoTipos.Entrada;
                case TnaEvento.TNA_F2:
                case TnaEvento.TNA_F4:
                    return Core.Enums.AcessoTipos.Saida;
            }
            return Core.Enums.AcessoTipos.NaoInformado;
        }

        /// <summary>
        /// Reads the device log in batches into one contiguous unmanaged buffer, then copies each
        /// record out. The buffer is freed on every return path.
        /// </summary>
        private ResultBIO<List<Event>> ReadLog(int numOfLog, DateTime startTime, DateTime endTime)
        {
            List<Event> events = new List<Event>();

            // Both bounds become whole Unix seconds truncated to int, which is the form passed to
            // the SDK. The DateTime Kind is not looked at.
            int start_time = (int)startTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            int end_time = (int)endTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;

            BSSDK.BSLogRecord log = new BSSDK.BSLogRecord();

            int logCount = 0;
            int bufferCount = 0;
            int bufferLogSize = 0;
            // Batch size in records is 32768 for XP2_FINGER and 8192 for the other types routed
            // here.
            if (this.m_DeviceType == (int)BSSDK.BS_DEVICE_ID.XP2_FINGER)
                bufferLogSize = Int16.MaxValue + 1;
            else
                bufferLogSize = (Int16.MaxValue + 1) / 4;

            // Capacity is the reported count, never below zero, plus one extra batch, so every
            // call starts with bufferLogSize free slots. For example, 10000 logs with batches of
            // 8192 give room for 18192 records.
            int capacity = Math.Max(numOfLog, 0) + bufferLogSize;
            // checked makes an oversized byte count throw OverflowException instead of allocating
            // a wrapped-around size. That exception is not caught here.
            IntPtr pLog = Marshal.AllocHGlobal(checked(capacity * Marshal.SizeOf(log)));
            // The loop repeats only while a batch came back full and a whole batch still fits.
            // With 10000 logs and capacity 18192, the first call returns 8192 (8192 + 8192 = 16384
            // ≤ 18192, so it continues), and the second returns 1808, ending at 10000 records.
            do
            {
                int ret = BS_RET_CODE.BS_SUCCESS.GetHashCode();
                // Each batch is written directly after the records already read.
                IntPtr offset = new IntPtr(pLog.ToInt64() + logCount * Marshal.SizeOf(log));
                
                // The first batch uses BS_ReadLog and every later one uses BS_ReadNextLog, both
                // with the same window. Each writes right after the records already held, and
                // bufferCount reports how many were written.
                if (logCount == 0)
                {
                    ret = this.m_sdk.BS_ReadLog(this.m_Handle, start_time, end_time, ref bufferCount, offset);
                }
                else
                {
                    ret = this.m_sdk.BS_ReadNextLog(this.m_Handle, start_time, end_time, ref bufferCount, offset);
                }

                // Any SDK error aborts the whole read, discards the batches already received and
                // returns that code.
                if (ret != (int)BS_RET_CODE.BS_SUCCESS)
                {

                    Marshal.FreeHGlobal(pLog);
                    
                    return new ResultBIO<List<Event>>(null, (BS_RET_CODE)ret);
                }

                // A count outside 0..bufferLogSize would push logCount past what the buffer was
                // sized for, so it is rejected as BS_ERR_UNKNOWN.
                if (bufferCount < 0 || bufferCount > bufferLogSize)
                {
                    Marshal.FreeHGlobal(pLog);
                    return new ResultBIO<List<Event>>(null, BS_RET_CODE.BS_ERR_UNKNOWN);
                }

                logCount += bufferCount;

            }
            while (bufferCount == bufferLogSize && logCount + bufferLogSize <= capacity);

            // Each record is read back at index * record size. eventTime serves as both the Event
            // ID and the Unix-second timestamp, and DeviceID comes from this instance's
            // m_DeviceID.
            for (int index = 0; index < logCount; index++)
            {
                BSSDK.BSLogRecord bsLog = (BSSDK.BSLogRecord)Marshal.PtrToStructure((new IntPtr(pLog.ToInt64() + index * Marshal.SizeOf(log))), typeof(BSSDK.BSLogRecord));
                DateTime atual = new DateTime(1970, 1, 1).AddSeconds(bsLog.eventTime);

                Event evento = new Event
                {
                    ID = (long)bsLog.eventTime,
                    UserID = bsLog.userID.ToString(),
                    DeviceID = m_DeviceID,
                    Time = atual,
                    TnaKey = bsLog.tnaEvent,
                    Code = bsLog.eventType,
                    InOut = GetInOut(bsLog.tnaEvent),
                    AccessAllowed = IsAccessAllowed(bsLog.eventType),
                };
                events.Add(evento);
            }
            Marshal.FreeHGlobal(pLog);

            return new ResultBIO<List<Event>>(events, BS_RET_CODE.BS_SUCCESS);
        }

        /// <summary>
        /// Uses the same batch scheme as ReadLog over BSLogRecordEx records with the Ex calls. The
        /// batch is 21845 records for every type, that is (32768 * 2) / 3 with integer division.
        /// Each Event takes DeviceID from the record itself.
        /// </summary>
        public ResultBIO<List<Event>> ReadLog2(int numOfLog, DateTime startTime, DateTime endTime)
        {
            List<Event> events = new List<Event>();

            int start_time = (int)startTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            int end_time = (int)endTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;

            BSSDK.BSLogRecordEx log = new BSSDK.BSLogRecordEx();

            int logCount = 0;
            int bufferCount = 0;

            int bufferLogSize = ((Int16.MaxValue+1)*2) / 3;

            // Sizing follows the same rule as ReadLog: the count, never below zero, plus one
            // batch. For example, 30000 logs give room for 51845 records.
            int capacity = Math.Max(numOfLog, 0) + bufferLogSize;
            IntPtr pLog = Marshal.AllocHGlobal(checked(capacity * Marshal.SizeOf(log)));

            do
            {
                int ret = BS_RET_CODE.BS_SUCCESS.GetHashCode();
                IntPtr offset = new IntPtr(pLog.ToInt64() + logCount * Marshal.SizeOf(log));
              

                if (logCount == 0)
                {
                    ret = this.m_sdk.BS_ReadLogEx(this.m_Handle, start_time, end_time, ref bufferCount, offset);
                }
                else
                {
                    ret = this.m_sdk.BS_ReadNextLogEx(this.m_Handle, start_time, end_time, ref bufferCount, offset);
                }

                if (ret != (int)BS_RET_CODE.BS_SUCCESS)
                {
                    Marshal.FreeHGlobal(pLog);
                    return new ResultBIO<List<Event>>(null, (BS_RET_CODE)ret);
                }

                if (bufferCount < 0 || bufferCount > bufferLogSize)
                {
                    Marshal.FreeHGlobal(pLog);
                    return new ResultBIO<List<Event>>(null, BS_RET_CODE.BS_ERR_UNKNOWN);
                }

                logCount += bufferCount;

            }
            while (bufferCount == bufferLogSize && logCount + bufferLogSize <= capacity);

            for (int index = 0; index < logCount; index++)
            {
                BSSDK.BSLogRecordEx bsLog = (BSSDK.BSLogRecordEx)Marshal.PtrToStructure((new IntPtr(pLog.ToInt64() + index * Marshal.SizeOf(log))), typeof(BSSDK.BSLogRecordEx));
                DateTime atual = new DateTime(1970, 1, 1).AddSeconds(bsLog.eventTime);

                Event evento = new Event
                {
                    ID = (long)bsLog.eventTime,
                    UserID = bsLog.userID.ToString(),
                    DeviceID = bsLog.deviceID,
                    Time = atual,
                    TnaKey = bsLog.tnaEvent,
                    Code = bsLog.eventType,
                    InOut = GetInOut(bsLog.tnaEvent),
                    AccessAllowed = IsAccessAllowed(bsLog.eventType),
                };
                events.Add(evento);
            }
            Marshal.FreeHGlobal(pLog);

            return new ResultBIO<List<Event>>(events, BS_RET_CODE.BS_SUCCESS);
        }

        /// <summary>
        /// Sends the time as Unix seconds truncated to int. Only a code below BS_SUCCESS counts as
        /// failure here, so a code above it still reports true.
        /// </summary>
        public ResultBIO<bool> SetTime(DateTime time)
        {
            int timestamp = (int)time.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            BS_RET_CODE result = (BS_RET_CODE)this.m_sdk.BS_SetTime(this.m_Handle, timestamp);
            if ((int)result < (int)BS_RET_CODE.BS_SUCCESS)
            {
                return new ResultBIO<bool>(false, result);
            }
            return new ResultBIO<bool>(true, result);
        }

        /// <summary>
        /// On failure the value is the start of the Unix epoch. On success the signed seconds are
        /// reinterpreted as uint before conversion, so a negative raw value becomes a large
        /// unsigned one.
        /// </summary>
        private ResultBIO<DateTime> GetTime()
        {
            int time = 0;
            BS_RET_CODE ret = (BS_RET_CODE)BSSDK.BS_GetTime(this.m_Handle, ref time);
            if ((int)ret < (int)BS_RET_CODE.BS_SUCCESS)
            {
                return new ResultBIO<DateTime>(new DateTime(1970, 1, 1), ret);
            }
            else
            {
                uint time2 = (uint)time;
                return new ResultBIO<DateTime>(Util.ConvertFromUnixTimestamp(time2), ret);
            }
        }

        /// <summary>
        /// Builds a BEUserHdr from the UserBlob, marshals it into unmanaged memory for the single
        /// enroll call and frees it right after, whatever the result. ut.fingerChecksum must hold
        /// at least two entries, and so must ut.isDuress when it is not null.
        /// </summary>
        public ResultBIO<bool> EnrollUser(UserBlob ut)
        {
            BSSDK.BEUserHdr user = new BSSDK.BEUserHdr();
            user.fingerChecksum = new UInt16[2];
            user.isDuress = new Byte[2];
            user.numOfFinger = 0;
            user.fingerChecksum[0] = ut.fingerChecksum[0];
            user.fingerChecksum[1] = ut.fingerChecksum[1];
            // The finger count follows the fingerprints list and is zero when that list is null.
            user.numOfFinger = (ushort)(ut.fingerprints?.Count ?? 0);


            // The buffer starts as 17 zeroed bytes. A PIN of 1 to 8 chars is copied as UTF-16 at 2
            // bytes per char, so at most 16 bytes, and the rest stay zero. A longer PIN leaves the
            // password all zero.
            user.password = new byte[17];
            if (!string.IsNullOrEmpty(ut.pin) && ut.pin.Length <= 8)
            {
                byte[] password = Encoding.Unicode.GetBytes(ut.pin);
                Buffer.BlockCopy(password, 0, user.password, 0, password.Length);
            }

            user.userID = ut.v1UserID;
            user.adminLevel = 0;
            user.securityLevel = 0;
            user.cardFlag = 1;
            // Validity bounds become whole Unix seconds computed from ticks, truncated toward zero
            // and cast to int.
            user.startTime = (int)((ut.startTime.Ticks - (new DateTime(1970, 1, 1).Ticks)) / TimeSpan.TicksPerSecond);
            user.expiryTime = (int)((ut.endTime.Ticks - (new DateTime(1970, 1, 1).Ticks)) / TimeSpan.TicksPerSecond);

            if (ut.isDuress == null)
            {
                user.isDuress[0] = 0;
                user.isDuress[1] = 0;
            }
            else
            {
                user.isDuress[0] = ut.isDuress[0] ? (byte)1 : (byte)0;
                user.isDuress[1] = ut.isDuress[1] ? (byte)1 : (byte)0;
            }

            user.opMode = 0;

            user.cardID = 0;
            user.cardCustomID = 0;

            // Only the first card string is used, parsed as hex. If it is longer than 8 chars, the
            // last 8 give cardID; exactly 10 chars make the first 2 the custom id, and other
            // lengths get 0x34. For example, "0A12345678" gives 0x0A and 0x12345678. Up to 8
            // chars, the whole string is the id. A parse error resets both to 0.
            string card = ut.cards?.FirstOrDefault();
            if (!String.IsNullOrEmpty(card))
            {
                try
                {
                    if (card.Length > 8)
                    {
                        int pos = card.Length - 8;

                        if (card.Length == 10)
                        {
                            user.cardCustomID = Byte.Parse(card.Substring(0, pos), System.Globalization.NumberStyles.HexNumber);
                        }
                        else
                        {
                            user.cardCustomID = 0x34;  // --> padrao wigand 26
                        }

                        user.cardID = UInt32.Parse(card.Substring(pos), System.Globalization.NumberStyles.HexNumber);
                    }
                    else
                    {
                        user.cardID = UInt32.Parse(card, System.Globalization.NumberStyles.HexNumber);
                    }
                }
                catch
                {
                    user.cardID = 0;
                    user.cardCustomID = 0;
                }
            }

            user.cardVersion = (byte)BSSDK.BS_CARD_FORMAT.BSCsnWiegand26;
            user.disabled = 0;
            user.dualMode = 0;
            user.accessGroupMask = ut.accessGroupMask;
            
            byte[] T_buf = null;
            // Each fingerprint supplies 768 bytes at index * 768, so two fingers fill 1536 bytes.
            // Each data array must hold at least 768 bytes or BlockCopy throws. With no
            // fingerprints, null is passed as the template buffer.
            if (ut.fingerprints != null && ut.fingerprints.Count > 0)
            {
                T_buf = new byte[TEMPLATE_SIZE * ut.fingerprints.Count * 2];
                for (int index = 0; index < ut.fingerprints.Count; index++)
                {
                    Buffer.BlockCopy(ut.fingerprints[index].data, 0, T_buf, index * TEMPLATE_SIZE * 2, TEMPLATE_SIZE * 2);
                }
            }

            IntPtr uInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BEUserHdr)));
            Marshal.StructureToPtr(user, uInfo, true);
            BS_RET_CODE ret = (BS_RET_CODE)this.m_sdk.BS_EnrollUserBEPlus(this.m_Handle, uInfo, T_buf);
            Marshal.FreeHGlobal(uInfo);
            if (ret != BS_RET_CODE.BS_SUCCESS)
            {
                Log.Warn($"Cannot enroll the user: {ret}");
                return new ResultBIO<bool>(false, ret);
            }

            return new ResultBIO<bool>(true, BS_RET_CODE.BS_SUCCESS);
        }


        /// <summary>
        /// Gathers user ids with one bulk header read, then fetches each user through ReadUser and
        /// hands the results to callback in batches. Only the listed device types are queried; any
        /// other type returns 0 with BS_SUCCESS.
        /// </summary>
        public ResultBIO<int> GetAllUsers(Action<List<UserBlob>> callback)
        {
            int ret = 0;

            int numOfUser = 0;
            int numOfFinger = 0;

            List<uint> ids = new List<uint>();
            
            switch (this.m_DeviceType)
            {

                case (int)BSSDK.BS_DEVICE_ID.XP2_FINGER_PROX:
                case (int)BSSDK.BS_DEVICE_ID.XP2_IDENTIFY:
                case (int)BSSDK.BS_DEVICE_ID.XP2_IDENTIFY_PROX:
                case (int)BSSDK.BS_DEVICE_ID.XP2_GSM:
                case (int)BSSDK.BS_DEVICE_ID.XPD_V2:
                case (int)BSSDK.BS_DEVICE_ID.BIOENTRY_R2:
                    // numOfUser from the DB info sizes both the header array and the unmanaged
                    // buffer. The bulk call then rewrites numOfUser by reference, and that new
                    // value bounds the copy loop.
                    ret = this.m_sdk.BS_GetUserDBInfo(this.m_Handle, ref numOfUser, ref numOfFinger);
                    if (ret != (int)BS_RET_CODE.BS_SUCCESS)
                    {
                        return new ResultBIO<int>(0, (BS_RET_CODE)ret);
                    }

                    BSSDK.BEUserHdr[] user = new BSSDK.BEUserHdr[numOfUser];
                    IntPtr userPtr = Marshal.AllocHGlobal(numOfUser * Marshal.SizeOf(typeof(BSSDK.BEUserHdr)));
                    ret = this.m_sdk.BS_GetAllUserInfoBEPlus(this.m_Handle, userPtr, ref numOfUser);
                    //Se buffer não for suficiente para retornar todos os usuário, retorna 0xfffffece, mas a informação dos usuarios é carregada.
                    if (ret != (int)BS_RET_CODE.BS_SUCCESS && ret != -306)
                    {
                        Marshal.FreeHGlobal(userPtr);
                        return new ResultBIO<int>(0, (BS_RET_CODE)ret);
                    }

                    for (int i = 0; i < numOfUser; i++)
                    {
                        user[i] = (BSSDK.BEUserHdr)Marshal.PtrToStructure(new IntPtr(userPtr.ToInt64() + i * Marshal.SizeOf(typeof(BSSDK.BEUserHdr))), typeof(BSSDK.BEUserHdr));
                        ids.Add(user[i].userID);
                    }
                    Marshal.FreeHGlobal(userPtr);
                    break;
            }


            int total = 0;
            List<UserBlob> usuarios = new List<UserBlob>();
            // Users whose ReadUser fails are skipped but still counted in total. A callback fires
            // when a batch reaches 101 users and once more for any remainder, so 250 readable
            // users give batches of 101, 101 and 48.
            if (numOfUser > 0)
            {
                // An exception from ReadUser or from the callback ends the loop. The count reached
                // so far is still returned with BS_SUCCESS.
                try 
                {
                   
                    foreach (uint id in ids)
                    {
                        ResultBIO<UserBlob> u = ReadUser(id);
                        if (u.Ok)
                            usuarios.Add(u.Dados);
                        
                        if (usuarios.Count > 100)
                        {
                            callback(usuarios);
                            usuarios = new List<UserBlob>();
                        }
                        total++;
                    }

                    if (usuarios.Count > 0)
                    {
                        callback(usuarios);
                    }
                }
                catch(Exception e)
                {
                }
            }
            return new ResultBIO<int>(total, BS_RET_CODE.BS_SUCCESS);
        }



        /// <summary>
        /// Reads one user's header and up to two finger templates by id. The 1536-byte buffer holds
        /// finger 1 at offset 0 and finger 2 at 768. For device types not listed, an empty UserBlob
        /// comes back with BS_SUCCESS.
        /// </summary>
        private ResultBIO<UserBlob> ReadUser(uint ID)
        {
            UserBlob userBlob = new UserBlob();

            byte[] templates = new byte[2 * Commands.TEMPLATE_SIZE * 2];
            switch (this.m_DeviceType)
            {
                case (int)BSSDK.BS_DEVICE_ID.XP2_FINGER_PROX:
                case (int)BSSDK.BS_DEVICE_ID.XP2_IDENTIFY:
                case (int)BSSDK.BS_DEVICE_ID.XP2_IDENTIFY_PROX:
                case (int)BSSDK.BS_DEVICE_ID.XP2_GSM:
                case (int)BSSDK.BS_DEVICE_ID.XPD_V2:
                case (int)BSSDK.BS_DEVICE_ID.BIOENTRY_R2:
                    IntPtr uPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BEUserHdr)));
                    int ret = this.m_sdk.BS_GetUserBEPlus(this.m_Handle, ID, uPtr, templates);
                    if (ret != (int)BS_RET_CODE.BS_SUCCESS)
                    {
                        Marshal.FreeHGlobal(uPtr);
                        return new ResultBIO<UserBlob>(new UserBlob(), (BS_RET_CODE)ret);
                    }

                    BSSDK.BEUserHdr user = (BSSDK.BEUserHdr)Marshal.PtrToStructure(uPtr, typeof(BSSDK.BEUserHdr));
                    Marshal.FreeHGlobal(uPtr);

                    userBlob.v1UserID = user.userID;
                    // A zero cardID means no card. Otherwise the id is stored as uppercase hex,
                    // the form EnrollUser parses back; the custom id is not carried into the
                    // string.
                    if (user.cardID != 0)
                    {
                        userBlob.cards = new List<string> { user.cardID.ToString("X") };
                        Debug.Print(String.Format(" User: {0} Cartao: {1}",userBlob.v1UserID, userBlob.cards.FirstOrDefault()));
                    }
                    userBlob.adminLevel = user.adminLevel;
                    userBlob.securityLevel = user.securityLevel;
                    userBlob.pin = Encoding.Unicode.GetString(user.password);
                    userBlob.startTime = new DateTime(1970, 1, 1).AddSeconds((double)user.startTime);
                    userBlob.endTime = new DateTime(1970, 1, 1).AddSeconds((double)user.expiryTime);
                    // fingerprints, isDuress and fingerChecksum are created only when at least one
                    // finger exists. The second-finger block relies on them being created here.
                    if (user.numOfFinger > 0)
                    {
                        userBlob.fingerprints = new List<Fingerprint>();
                        userBlob.isDuress = new bool[2];
                        userBlob.isDuress[0] = user.isDuress[0] == 1;
                        userBlob.fingerChecksum = new UInt16[2];
                        userBlob.fingerChecksum[0] = user.fingerChecksum[0];

                        byte[] fp1 = new byte[TEMPLATE_SIZE * 2];
                        Array.Copy(templates, 0, fp1, 0, TEMPLATE_SIZE * 2);
                        userBlob.fingerprints.Add(new Fingerprint { data = fp1 });
                    }
                    if (user.numOfFinger > 1)
                    {
                        userBlob.isDuress[1] = user.isDuress[1] == 1;
                        userBlob.fingerChecksum[1] = user.fingerChecksum[1];
                        byte[] fp2 = new byte[TEMPLATE_SIZE * 2];
                        Array.Copy(templates, TEMPLATE_SIZE * 2, fp2, 0, TEMPLATE_SIZE * 2);
                        userBlob.fingerprints.Add(new Fingerprint { data = fp2 });
                    }
                    break;
            }

            return new ResultBIO<UserBlob>(userBlob, BS_RET_CODE.BS_SUCCESS);
        }

        /// <summary>
        /// Captures one live template of TEMPLATE_SIZE bytes. On failure a zero-filled array of the
        /// same size comes back with the SDK code.
        /// </summary>
        public ResultBIO<byte[]> ScanTemplate()
        {
  
            byte[] tpl = new byte[Commands.TEMPLATE_SIZE];

            int ret = this.m_sdk.BS_ScanTemplate(this.m_Handle, tpl);
            if (ret != (int)BS_RET_CODE.BS_SUCCESS)
            {
                return new ResultBIO<byte[]>(new byte[TEMPLATE_SIZE],(BS_RET_CODE)ret);
            }

            return new ResultBIO<byte[]>(tpl, BS_RET_CODE.BS_SUCCESS);
        }

        /// <summary>
        /// Reads one card id from the reader and discards the reported Wiegand format. Failure
        /// returns 0 with the SDK code.
        /// </summary>
        public ResultBIO<uint> ReadCardID()
        {
            uint cardID = 0;
            int wiegandFormat = 0;
            int ret = this.m_sdk.BS_ReadCardIDEx(this.m_Handle,ref cardID, ref wiegandFormat);
            if (ret != (int)BS_RET_CODE.BS_SUCCESS)
            {
                return new ResultBIO<uint>(0,(BS_RET_CODE)ret);
            }
            return new ResultBIO<UInt32>(cardID, BS_RET_CODE.BS_SUCCESS);
        }

    }
}
