/*
 * Drives one Suprema terminal through the BS2 SDK so that users the host lists through
 * OnRefeicoesParaConsumir get terminal access, and lose it once they authenticate. Connect
 * allocates an SDK context and seeds serviceUserBlobs from the host. ConnectViaIP then reaches the
 * terminal, reads its capabilities, sets the auth mode and clock, and installs access group 1 over
 * level 1 over the all-week schedule 2. It then grants the listed users and starts a one-second
 * poll, or arms a one-minute retry if the connection fails. Each tick enrolls the users the host
 * supplies, reports the outcomes and reads new log events to revoke used grants. Dispose stops
 * both timers before releasing the SDK.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Hardware.Suprema;
using NLog;
using Suprema;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Diagnostics;
using System.Timers;

namespace QuabeLor.Core.Hardware.Ethernet.Suprema
{
    /// <summary>
    /// The timers are System.Timers.Timer instances with no synchronizing object, so their handlers
    /// run on thread-pool threads. The fields below are therefore read and written from those
    /// threads as well as from the thread that calls Connect.
    /// </summary>
    public class SupremaDevice : IDisposable
    {
        #region Propriedades
        public long ID { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public long refAcessoPonto { get; set; }
        public long refRefeitorio { get; set; }
        /// <summary>
        /// Modo steers three behaviours. SetAuthConfig turns full access on only for Normal.
        /// UserToEnroll writes access groups only for Input and Output. RealtimeLogReceived clears
        /// a user's groups after a successful authentication only for Output.
        /// </summary>
        public CanCardModes Modo { get; set; }
        public AcessoTipos ForcedSentido { get; set; }
        public TipoLeituraCartoes TipoLeituraCartao { get; set; }
        #endregion

        #region Prorpiedades

        /// <summary>
        /// These flags read whatever GetDeviceInfo last stored in deviceInfo, so they only mean
        /// something after that call has succeeded. UserToEnroll relies on them to decide which
        /// auth modes, names, PINs, cards, fingerprints and faces it sends.
        /// </summary>
        private bool PinSupported { get { return Convert.ToBoolean(deviceInfo.pinSupported); } }
        private bool CardSupported { get { return Convert.ToBoolean(deviceInfo.cardSupported); } }
        private bool FingerSupported { get { return Convert.ToBoolean(deviceInfo.fingerSupported); } }
        private bool FaceSupported { get { return Convert.ToBoolean(deviceInfo.faceSupported); } }
        private bool UserNameSupported { get { return Convert.ToBoolean(deviceInfo.userNameSupported); } }
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores settings and prepares the one-shot reconnect timer. Nothing talks to the SDK
        /// until Connect is called.
        /// </summary>
        public SupremaDevice(long id, String ip, int port, CanCardModes modo, TipoLeituraCartoes tipoLeituraCartao, long refAcessoPonto, long refRefeitorio, AcessoTipos forcedSentido, long lastEventLogID)
        {
            this.ID = id;
            this.IP = ip;
            this.Port = port;
            this.Modo = modo;
            this.TipoLeituraCartao = tipoLeituraCartao;
            this.refAcessoPonto = refAcessoPonto;
            this.refRefeitorio = refRefeitorio;
            this.ForcedSentido = forcedSentido;
            // The saved log position is narrowed to uint, the type BS2_GetLog takes, and getLog
            // resumes reading from it.
            this.lastEventId = (uint)lastEventLogID;
            // 1000 * 60 gives 60000 ms. With AutoReset off, the timer fires once per Start, and
            // ConnectViaIP starts it each time a connection attempt fails.
            this.timerReconnect = new System.Timers.Timer(1000 * 60);
            this.timerReconnect.Elapsed += TimerReconnect_Elapsed;
            this.timerReconnect.AutoReset = false;
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Raised every 17th poll tick with the device, a constant true, the local time, the
        /// current lastEventId, and whether that tick's OnGetUsers list was empty. The handler's
        /// return value is ignored.
        /// </summary>
        public event Func<SupremaDevice, bool, DateTime, long, bool, bool> OnAtualizaEstado;
        /// <summary>
        /// Invoked once by Connect. It must return every user the service knows so that
        /// serviceUserBlobs can be seeded before any grant or card lookup needs them.
        /// </summary>
        public event Func<SupremaDevice, List<UserBlob>> OnGetUtilizadoresTodos;
        /// <summary>
        /// Invoked at the start of every poll tick. It returns the users to push to the terminal on
        /// that tick, and each one is reported back through OnGetUsersResult.
        /// </summary>
        public event Func<SupremaDevice, List<UserBlob>> OnGetUsers;
        /// <summary>
        /// Receives one TerminalTransferResult per user returned by OnGetUsers on the same tick,
        /// failures included, carrying the SDK result text.
        /// </summary>
        public event Func<SupremaDevice, List<TerminalTransferResult>, bool> OnGetUsersResult;
        /// <summary>
        /// Returns the user IDs that should currently hold access group 1.
        /// AtualizarUtilizadoresComRefeicao compares it against Refeicoes to decide which users to
        /// grant and which to revoke.
        /// </summary>
        public event Func<SupremaDevice, List<String>> OnRefeicoesParaConsumir;
        /// <summary>
        /// Invoked by AcessoRefeitorio for every recent successful authentication read from the
        /// log, whether or not the user held a grant.
        /// </summary>
        public event Func<SupremaDevice, String, bool> OnAcessoRefeitorio;

        private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Stays IntPtr.Zero until Connect allocates and initialises a context. Dispose tests it
        /// before disconnecting and sets it back to zero, so a second Dispose makes no SDK calls.
        /// </summary>
        IntPtr sdkContext = IntPtr.Zero;
        /// <summary>
        /// Written by BS2_ConnectDeviceViaIP, and every later SDK call in this class targets the
        /// terminal it names.
        /// </summary>
        UInt32 deviceID = 0;
        protected BS2SimpleDeviceInfo deviceInfo;
        protected BS2FaceConfig faceConfig;
        /// <summary>
        /// Created anew on each successful ConnectViaIP and restarted by its own handler, so ticks
        /// never overlap.
        /// </summary>
        Timer timerPooling = null;
        Timer timerReconnect = new System.Timers.Timer();
        /// <summary>
        /// The server-matching callbacks are held in fields so that the delegates stay referenced
        /// for as long as native code may call them.
        /// </summary>
        API.OnVerifyUser cbOnVerifyUser = null;
        API.OnIdentifyUser cbOnIdentifyUser = null;

        /// <summary>
        /// Latest known data per user, keyed by userID. Connect seeds it, and each poll replaces an
        /// entry after a successful enrollment. Grant, revoke and card lookup all read from it, so
        /// a user missing here can be neither granted nor revoked.
        /// </summary>
        IDictionary<String, UserBlob> serviceUserBlobs = new Dictionary<string, UserBlob>();
        /// <summary>
        /// Counts poll ticks between refreshes of the pending list.
        /// </summary>
        int cicloRefeicoes = 0;
        /// <summary>
        /// Counts poll ticks between state reports.
        /// </summary>
        int cicloEstado = 0;

        /// <summary>
        /// The set of user IDs currently granted access group 1 on the terminal. Only the keys are
        /// used, and every value written here is 1.
        /// </summary>
        IDictionary<String, int> Refeicoes = new Dictionary<string, int>();

        /// <summary>
        /// ID of the last log event handled. getLog passes it to BS2_GetLog as the starting point
        /// and advances it past every event it reads, skipped ones included.
        /// </summary>
        uint lastEventId = 0;

        /// <summary>
        /// Returns false only when the SDK context cannot be allocated or initialised. Once users
        /// are loaded it returns true even when ConnectViaIP fails, because that failure arms the
        /// reconnect timer.
        /// </summary>
        public bool Connect()
        {

            IntPtr version = API.BS2_Version();
            Log.Debug("SDK version : " + Marshal.PtrToStringAnsi(version));

            sdkContext = API.BS2_AllocateContext();
            if (sdkContext == IntPtr.Zero)
            {
                Log.Warn("Can't allocate sdk context.");
                return false;
            }

            // On an initialisation failure the context is released and zeroed at once, so Dispose
            // will not try to disconnect through a half-built context.
            BS2ErrorCode result = (BS2ErrorCode)API.BS2_Initialize(sdkContext);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Log.Warn("SDK initialization failed with : {0}", result);
                API.BS2_ReleaseContext(sdkContext);
                sdkContext = IntPtr.Zero;
                return false;
            }

            // The event is invoked without a null check, so a handler must be attached before
            // Connect is called.
            List<UserBlob> users = this.OnGetUtilizadoresTodos(this);
            Log.Debug("Lista de utilizadores: " + users.Count);

            // Users with a duplicate userID are not added again, so the first blob in the host's
            // list wins. For example, two entries with ID "7" leave only the first in
            // serviceUserBlobs.
            foreach (UserBlob user in users)
            {
                if (!serviceUserBlobs.ContainsKey(user.userID))
                    serviceUserBlobs.Add(user.userID, user);
            }
            Log.Debug("ServiceUserBlobs: OK");
            // The return value is ignored. A failed attempt leaves the retry to timerReconnect.
            this.ConnectViaIP();


            return true;
        }

        /// <summary>
        /// Performs the whole terminal setup after a successful IP connection, in a fixed order:
        /// device info, auth config, time, access level, schedule, group, pending grants, then
        /// polling. The timer handler reruns it, so every retry repeats the full setup.
        /// </summary>
        private bool ConnectViaIP()
        {

            IPAddress ipAddress;
            // An unparsable IP returns false without starting timerReconnect, so no retry is ever
            // scheduled for it.
            if (!IPAddress.TryParse(IP, out ipAddress))
            {
                Console.WriteLine("Invalid ip : " + IP);
                return false;
            }

            Console.WriteLine("Trying to connect to device [ip :{0}, port : {1}]", IP, Port);
            // The SDK takes the address as an unmanaged ANSI string. It is freed right after the
            // call whatever the result.
            IntPtr unmanagedIP = Marshal.StringToHGlobalAnsi(IP);
            // Port is cast to UInt16, so only values from 0 to 65535 reach the SDK unchanged.
            BS2ErrorCode result = (BS2ErrorCode)API.BS2_ConnectDeviceViaIP(sdkContext, unmanagedIP, (UInt16)Port, out deviceID);
            Marshal.FreeHGlobal(unmanagedIP);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                // Together with TimerReconnect_Elapsed, this makes failed connections retry once a
                // minute until one succeeds.
                timerReconnect.Start();
                Console.WriteLine("Can't connect to device(errorCode : {0}).", result);
                return false;
            }

            Log.Debug(">>>> Successfully connected to the device[{0}].", deviceID);

            // GetDeviceInfo must come first, because the capability flags it fills decide what
            // UserToEnroll sends in AtualizarUtilizadoresComRefeicao below.
            GetDeviceInfo();
            SetAuthConfig();
            SetTime();

            // Set Level
            AccessLevel accessLevel_1 = new AccessLevel() { id = 1, name = "level", doorSchedules = new List<UInt32>() { 2 } };
            SetAccessLevel(new List<AccessLevel>() { accessLevel_1 } );

            // Set Shedule
            List<TimePeriod> periods = new List<TimePeriod>() { new TimePeriod() { startTime = 0, endTime = 1440 } };
            Schedule timeSchedules_1 = new Schedule()
            {
                id = 2,
                name = "refeitorio",
                isDaily = false,
                scheduleUnion = new ScheduleUnion()
                {
                    weekly = new List<DaySchedule>()
                    {
                         new DaySchedule() { day=0, schedules= periods },
                         new DaySchedule() { day=1, schedules= periods },
                         new DaySchedule() { day=2, schedules= periods },
                         new DaySchedule() { day=3, schedules= periods },
                         new DaySchedule() { day=4, schedules= periods },
                         new DaySchedule() { day=5, schedules= periods },
                         new DaySchedule() { day=6, schedules= periods }
                    }
                }
            };
            SetAccessSchedule(new List<Schedule>() { timeSchedules_1 });

            // Set Group
            AccessGroup accessGroup_1 = new AccessGroup() { id = 1, name = "Refeitorio", accessLevels = new List<UInt32>() { 1} };
            this.SetAccessGroup(new List<AccessGroup>() { accessGroup_1 });

            // Users already pending are granted before polling starts, so they can pass from the
            // first moment.
            AtualizarUtilizadoresComRefeicao();

            // The one-second interval counts from each Start. Because the handler restarts the
            // timer only after its work, a slow tick delays the next one instead of overlapping
            // it.
            timerPooling = new System.Timers.Timer(1000);
            this.timerPooling.Elapsed -= this.TimerPooling_Elapsed;
            this.timerPooling.Elapsed += this.TimerPooling_Elapsed;
            this.timerPooling.AutoReset = false;
            timerPooling.Start();

            return true;
        }

        private void TimerReconnect_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs the full connection and setup again. If it fails once more, ConnectViaIP
            // restarts this one-shot timer.
            this.ConnectViaIP();
        }

        /// <summary>
        /// One polling pass: push the host's users, report results, process new log events, then
        /// run the periodic refresh and status report when their counters come due.
        /// </summary>
        private void TimerPooling_Elapsed(object sender, ElapsedEventArgs e)
        {
            Log.Debug("TimerPooling_Elapsed");
            try
            {
                // Users
                List<UserBlob> users= this.OnGetUsers(this);
                Log.Debug("Numero de utilizadores: " + users.Count);
                List<TerminalTransferResult> result = new List<TerminalTransferResult>();
                foreach (UserBlob user in users)
                {
                    UserBlob blob = user;
                    // A user who currently holds a grant is enrolled with group 1 kept, so a
                    // routine update from the host does not revoke that grant.
                    if (Refeicoes.ContainsKey(user.userID))
                        blob.accessGroupId = new List<uint>() { 1 };
                    ResultBIO<bool> resultBIO = UserToEnroll(blob);
                    // Only a successful enrollment replaces the stored blob. A failed one keeps
                    // the previous data, which grant, revoke and card lookup go on using.
                    if (resultBIO.Ok)
                    {
                        if (serviceUserBlobs.ContainsKey(user.userID))
                            serviceUserBlobs[user.userID] = user;
                        else
                            serviceUserBlobs.Add(user.userID, user);
                    }

                    // One result per user is reported whether or not the enrollment worked, with
                    // Info carrying the SDK or exception text.
                    result.Add(new TerminalTransferResult()
                    {
                        TerminalTransferID = user.bioTerminalTransferID,
                        UtilizadorID = user.utilizadorID,
                        Ok = resultBIO.Ok,
                        Info = resultBIO.Retorno
                    });

                }
                this.OnGetUsersResult(this, result);

                // Log
                getLog();

                // Atualizar Refeições
                if (cicloRefeicoes++ == 60)
                {
                    AtualizarUtilizadoresComRefeicao();
                    cicloRefeicoes = 0;
                }

                // Informar em Pooling
                if (cicloEstado++ == 16)
                {
                    OnAtualizaEstado(this, true, DateTime.Now, lastEventId, users.Count == 0);
                    cicloEstado = 0;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            // Placed after the catch so the timer is restarted even when the tick threw.
            timerPooling.Start();
        }

        /// <summary>
        /// Called for every recent successful authentication event.
        /// A user holding a pending meal has group access removed on the terminal and is dropped
        /// from Refeicoes, so the next meal needs a new grant.
        /// </summary>
        private void AcessoRefeitorio(string user)
        {


            if (Refeicoes.ContainsKey(user))
            {
                // A granted user who is missing from serviceUserBlobs stays in Refeicoes, so the
                // grant is neither revoked nor forgotten here.
                if (serviceUserBlobs.ContainsKey(user))
                {
                    UserBlob ub = serviceUserBlobs[user];
                    // Re-enrolling with no access groups takes group 1 off the user on the
                    // terminal.
                    ub.accessGroupId = null;
                    ResultBIO<bool> resultBIO = UserToEnroll(ub);
                    // The entry is dropped whatever the enrollment result was.
                    Refeicoes.Remove(user);
                }
            }

            // The host is told about every successful authentication, granted or not. Its return
            // value is ignored.
            bool result = this.OnAcessoRefeitorio(this, user);
        }

        /// <summary>
        /// Reconciles the terminal with the host's pending list in two passes: grant group 1 to
        /// newly listed users, then revoke it from users no longer listed. For example, with
        /// pending {A, B} and Refeicoes {B, C}, A is granted, B is left alone and C is revoked,
        /// which leaves {A, B}.
        /// </summary>
        private void AtualizarUtilizadoresComRefeicao()
        {
            List<String> refeicoesPorConsumir = this.OnRefeicoesParaConsumir(this);
            Log.Debug("Atualizada refeicoesPorConsumir = " + refeicoesPorConsumir.Count);

            foreach (string id in refeicoesPorConsumir)
            {
                // IDs unknown to serviceUserBlobs are logged and skipped, because no blob exists
                // to enroll them with.
                if (!serviceUserBlobs.ContainsKey(id))
                {
                    Log.Warn("Utilizador não encontrado: " + id);
                    continue;
                }

                // Users already granted are not enrolled again.
                if (Refeicoes.ContainsKey(id))
                    continue;

                UserBlob ub = serviceUserBlobs[id];
                // Group 1 replaces any groups the stored blob held.
                ub.accessGroupId = new List<uint>();
                ub.accessGroupId.Add(1);
                ResultBIO<bool> resultBIO = UserToEnroll(ub);
                
                // The user is recorded as granted only when enrolment succeeded, so a failed grant
                // is retried on the next refresh.
                if (resultBIO.Ok)
                    Refeicoes.Add(id, 1);
            }

            // Keys to remove are collected first, because removing from a Dictionary while
            // enumerating it throws InvalidOperationException.
            List<string> idsToRemove = new List<string>();
            foreach (KeyValuePair<string, int> kvp in Refeicoes)
            {
                // Users still on the pending list keep their grant.
                if (refeicoesPorConsumir.Contains(kvp.Key))
                    continue;

                // A granted user missing from serviceUserBlobs cannot be re-enrolled, so they stay
                // in Refeicoes and are checked again on the next refresh.
                if (!serviceUserBlobs.ContainsKey(kvp.Key))
                {
                    Log.Warn("Utilizador não encontrado: " + kvp.Key);
                    continue;
                }
                
                UserBlob ub = serviceUserBlobs[kvp.Key];
                // Clearing the groups revokes access. The user is removed from Refeicoes whether
                // or not the enrollment succeeded.
                ub.accessGroupId = null;
                ResultBIO<bool> resultBIO = UserToEnroll(ub);
                idsToRemove.Add(kvp.Key);
            }
            foreach (string id in idsToRemove)
            {
                Refeicoes.Remove(id);
            }

            // Indica que os dados locais estão atualizados
            Log.Debug("Atualizada lista de refeições...");
        }

        /// <summary>
        /// Reads new terminal events in pages of up to 1024. For each recent successful
        /// authentication event it hands the user to AcessoRefeitorio.
        /// </summary>
        private void getLog()
        {
            // The unmanaged size of BS2Event is the stride between records in the buffer the SDK
            // returns.
            Type byteArray = typeof(BS2Event);
            int logSize = Marshal.SizeOf(byteArray);

            bool continueQueryingLog = true;
            uint count = 1024;

            do
            {
                IntPtr pEvents = IntPtr.Zero;
                uint numLogReceived = 0;

                BS2ErrorCode result;
                // Reads up to count events starting at lastEventId. On an SDK error the loop
                // stops, and the same events are requested again on the next tick.
                result = (BS2ErrorCode)API.BS2_GetLog(sdkContext, deviceID, lastEventId, count, out pEvents, out numLogReceived);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    Log.Warn("Got error({0}).", result);
                    break;
                }

                if (numLogReceived != 0)
                {
                    IntPtr ptr = pEvents;
                    for (uint i = 0; i < numLogReceived; i++)
                    {
                        BS2Event item = (BS2Event)Marshal.PtrToStructure(ptr, byteArray);
                        DateTime dateTime = Util.ConvertFromUnixTimestamp(item.dateTime);

                        // Events more than ten seconds older than the current UTC time only
                        // advance lastEventId. Old events are therefore never acted on, for
                        // example after a reconnect or a first read of the terminal's history.
                        if (dateTime < DateTime.UtcNow.AddSeconds(-10))
                        {
                            // Evento muito antigo, provavelmente já foi processado
                            ptr += logSize;
                            lastEventId = item.id;
                            continue;
                        }

                        Log.Debug(Util.GetLogMsg(item));

                        // Masking with 0xFF00 keeps the high byte, so every sub-code of a main
                        // event code maps onto that main code. For example, 0x1001 becomes 0x1000.
                        // Codes not listed in the cases fall through untouched.
                        switch ((BS2EventCodeEnum)(item.code & 0xFF00))
                        {
                            case BS2EventCodeEnum.VERIFY_FAIL:
                            case BS2EventCodeEnum.IDENTIFY_FAIL:
                            case BS2EventCodeEnum.ACCESS_DENIED:
                            case BS2EventCodeEnum.ACCESS_DENIED_ACCESS_GROUP:
                            case BS2EventCodeEnum.ACCESS_DENIED_DISABLED:
                            case BS2EventCodeEnum.ACCESS_DENIED_EXPIRED:
                            case BS2EventCodeEnum.ACCESS_DENIED_SCHEDULED_LOCK:
                                // Refused attempts leave the grant in place.
                                break;

                            case BS2EventCodeEnum.VERIFY_SUCCESS:
                            case BS2EventCodeEnum.VERIFY_DURESS:
                            case BS2EventCodeEnum.IDENTIFY_SUCCESS:
                            case BS2EventCodeEnum.IDENTIFY_DURESS:

                                // The user ID is a fixed-size byte field padded with NULs.
                                // Trimming them yields the text ID, and an all-NUL field yields an
                                // empty string, which is skipped.
                                string utilizador = Encoding.ASCII.GetString(item.userID).TrimEnd('\0');
                                Log.Debug("userID: " + utilizador);
                                if (!String.IsNullOrEmpty(utilizador))
                                    AcessoRefeitorio(utilizador);
                                break;
                        }

                        // Moving to the next record and advancing lastEventId happen for handled
                        // and ignored events alike, so no event is read twice.
                        ptr += logSize;
                        lastEventId = item.id;
                    }

                    // The event buffer belongs to the SDK and is released only when events were
                    // received.
                    API.BS2_ReleaseObject(pEvents);
                }

                // if the remaining log is less than 1024, stop querying logs.
                if (numLogReceived < 1024)
                {
                    break;
                }
            } while (continueQueryingLog);
        }

        /// <summary>
        /// Reads every user from the terminal in pages of at most 1024. For example, 2500 users are
        /// fetched as 1024, 1024 and 452. Returns null with the error code if the list or any page
        /// fails, or an empty array when the terminal has no users.
        /// </summary>
        public ResultBIO<BS2UserBlob[]> UsersFromDevice()
        {
            UInt32 userCount = 1024;
            IntPtr pUsers = IntPtr.Zero;
            UInt32 totalNumOfUsers = 0;
            API.IsAcceptableUserID isAcceptableUserID = null;
            

            Log.Trace("Trying to get user list.");

            // The SDK returns the total count and a block of user IDs. The data pages below are
            // requested from that block.
            BS2ErrorCode result = (BS2ErrorCode)API.BS2_GetUserList(sdkContext, deviceID, out pUsers, out totalNumOfUsers, isAcceptableUserID);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Log.Warn("Got error({0}).", result);
                return new ResultBIO<BS2UserBlob[]>(null, result);
            }

            if (totalNumOfUsers == 0)
            {
                return new ResultBIO<BS2UserBlob[]>(new BS2UserBlob[] {}, result);
            }

            IntPtr ptr = pUsers;
            // Each page is read into its own buffer and copied to its place in the full array.
            BS2UserBlob[] users = new BS2UserBlob[totalNumOfUsers];
            Log.Trace("Number of users : ({0}).", totalNumOfUsers);

            uint count;
            uint index = 0;
            while (index < totalNumOfUsers)
            {
                count = totalNumOfUsers - index;
                if (count > userCount)
                {
                    count = userCount;
                }

                BS2UserBlob[] page = new BS2UserBlob[count];
                result = (BS2ErrorCode)API.BS2_GetUserDatas(sdkContext, deviceID, ptr, count, page, 0xFFFF);
                if (result == BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    Array.Copy(page, 0, users, index, count);
                    index += count;
                    // Advances the ID cursor by count entries of 32 bytes each, the size of a user
                    // ID in the list block.
                    ptr += (Int32)count * 32;
                }
                else
                {
                    Log.Warn("Got error({0}).", result);
                    break;
                }
            }

            // Freepointer in BS2_GetUserList
            API.BS2_ReleaseObject(pUsers);

            // After a failed page, the card, fingerprint and face objects the SDK attached to
            // users read so far are released before returning null. Entries never filled hold zero
            // pointers and are skipped.
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                // Freepointer BS2_GetUserDatas
                for (uint i = 0; i < users.Length; i++)
                {
                    if (users[i].cardObjs != IntPtr.Zero)
                        API.BS2_ReleaseObject(users[i].cardObjs);
                    if (users[i].fingerObjs != IntPtr.Zero)
                        API.BS2_ReleaseObject(users[i].fingerObjs);
                    if (users[i].faceObjs != IntPtr.Zero)
                        API.BS2_ReleaseObject(users[i].faceObjs);
                }

                return new ResultBIO<BS2UserBlob[]>(null, result);
            }

            return new ResultBIO<BS2UserBlob[]>(users, result);
        }

        /// <summary>
        /// Enrolls one ready-made SDK user blob and returns success only for BS_SDK_SUCCESS. The
        /// method frees the blob's card, fingerprint and face buffers with FreeHGlobal afterwards,
        /// so the caller must have allocated them that way and must not use them after the call.
        /// </summary>
        public ResultBIO<bool> UserToDevice(ref BS2UserBlob userBlob)
        {
            var users = Util.AllocateStructureArray<BS2UserBlob>(1);
            users[0] = userBlob;
            Log.Debug("Trying to enroll user.");

            BS2ErrorCode result = (BS2ErrorCode)API.BS2_EnrollUser(sdkContext, deviceID, users, 1, 1);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Log.Warn("Got error({0}).", result);
            }

            Log.Debug("BS2_EnrollUser ({0}).", result);

            // The buffers are freed even when the enrollment failed.
            if (users[0].cardObjs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(users[0].cardObjs);
            }
            if (users[0].fingerObjs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(users[0].fingerObjs);
            }
            if (users[0].faceObjs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(users[0].faceObjs);
            }


            return new ResultBIO<bool>(result == BS2ErrorCode.BS_SDK_SUCCESS, result);
        }



        /// <summary>
        /// Registers RealtimeLogReceived so that the SDK pushes each new event as it happens,
        /// instead of getLog polling for it.
        /// </summary>
        private void monitoringLog(IntPtr sdkContext, uint deviceID)
        {
            API.OnLogReceived callback = new API.OnLogReceived(RealtimeLogReceived);
            Console.WriteLine("Trying to activate log monitoring.");
            BS2ErrorCode result = (BS2ErrorCode)API.BS2_StartMonitoringLog(sdkContext, deviceID, callback);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Console.WriteLine("Got error({0}).", result);
            }
        }

        /// <summary>
        /// Handles one pushed event. In Output mode, a successful verify or identify re-enrolls
        /// that user with all access groups cleared, so the grant is consumed. Every non-null event
        /// is also printed.
        /// </summary>
        private void RealtimeLogReceived(uint deviceID, IntPtr log)
        {
            if (log == IntPtr.Zero)
                return;

            BS2Event data = (BS2Event)Marshal.PtrToStructure(log, typeof(BS2Event));
            // Same high-byte mask as in getLog: 0x1001 becomes 0x1000.
            BS2EventCodeEnum eventType = (BS2EventCodeEnum)(data.code & 0xFF00);

            if (Modo == CanCardModes.Output && (eventType == BS2EventCodeEnum.VERIFY_SUCCESS || eventType == BS2EventCodeEnum.IDENTIFY_SUCCESS))
            {
                // Alocar memoria para um utilizador
                Byte[] userID = new byte[32];
                Array.Clear(userID, 0, 32);
                IntPtr prtUserID = Marshal.AllocHGlobal(userID.Length);
                byte[] eventUserID = data.userID;
                // The event's user ID is copied into a zeroed 32-byte buffer, because the SDK
                // looks users up by a fixed-size ID field.
                Array.Copy(eventUserID, userID, eventUserID.Length);
                Marshal.Copy(userID, 0, prtUserID, userID.Length);
                // Verificar se utilizador já existe no leitor
                BS2UserBlob[] test = new BS2UserBlob[1];
                // Reads the terminal's current record for that user, so that re-enrolling keeps
                // everything except the groups.
                BS2ErrorCode resultEnrolUser = (BS2ErrorCode)API.BS2_GetUserInfos(sdkContext, deviceID, prtUserID, 1, test);
                // Limpar as refeições
                Array.Clear(test[0].accessGroupId, 0, 16);
                // Atualizar o utilizador
                resultEnrolUser = (BS2ErrorCode)API.BS2_EnrollUser(sdkContext, deviceID, test, 1, 1);
                if (resultEnrolUser != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    Console.WriteLine("Got error({0}).", resultEnrolUser);
                }
                // The object pointers in the record are freed once the write-back has been
                // attempted.
                if (test[0].cardObjs != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(test[0].cardObjs);
                }
                if (test[0].fingerObjs != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(test[0].fingerObjs);
                }
                if (test[0].faceObjs != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(test[0].faceObjs);
                }
            }

            Console.WriteLine(Util.GetLogMsg(data));
        }

        /// <summary>
        /// Switches the terminal to server matching if it is off, then points this instance at the
        /// given context and registers VerifyUser and IdentifyUser as the handlers. It returns
        /// early if reading or writing the auth config fails.
        /// </summary>
        public void serverMatching(IntPtr sdkContext, uint deviceID)
        {
            Console.WriteLine("Getting auth config.");
            BS2AuthConfig pAuthConfig;
            BS2ErrorCode result = (BS2ErrorCode)API.BS2_GetAuthConfig(sdkContext, deviceID, out pAuthConfig);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Console.WriteLine("Got error({0}).", result);
                return;
            }

            // Changes the config only when matching is off, so a terminal already set up is not
            // written to again.
            if (pAuthConfig.useServerMatching == 0)
            {
                pAuthConfig.useServerMatching = 1;
                Console.WriteLine("Trying to activate server matching.");
                result = (BS2ErrorCode)API.BS2_SetAuthConfig(sdkContext, deviceID, ref pAuthConfig);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    Console.WriteLine("Got error({0}).", result);
                    return;
                }
            }

            // The given context replaces the field, so later SDK calls in this class use it.
            this.sdkContext = sdkContext;

            Console.WriteLine("Attaching a server matching handler.");
            cbOnVerifyUser = new API.OnVerifyUser(VerifyUser);
            cbOnIdentifyUser = new API.OnIdentifyUser(IdentifyUser);
            result = (BS2ErrorCode)API.BS2_SetServerMatchingHandler(sdkContext, cbOnVerifyUser, cbOnIdentifyUser);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Console.WriteLine("Got error({0}).", result);
            }
        }

        /// <summary>
        /// Answers a server-matching verify request. For card data it rebuilds the card number and
        /// looks it up among serviceUserBlobs. It then replies through BS2_VerifyUser with success
        /// and the user's ID, or with BS_SDK_ERROR_NOT_FOUND.
        /// </summary>
        public void VerifyUser(uint deviceId, UInt16 seq, byte isCard, byte cardType, IntPtr data, uint dataLen)
        {
            if (Convert.ToBoolean(isCard))
            {
                // Receive credential data(CSN or SmartCard).
                BS2CSNCard card = Util.AllocateStructure<BS2CSNCard>();
                // Based on Wiegand parsing data, check whether card type is CSN or not.
                card.type = ((10 & cardType) == 10) ? (byte)10 : cardType;
                card.size = (byte)dataLen;
                Array.Clear(card.data, 0, 32);
                Marshal.Copy(data, card.data, 0, (int)dataLen);

                // The card is looked up among the service's users, whose cards are the hex text of
                // the number the card data holds, most significant byte first.
                ulong presented = 0;
                // Reads the bytes as one number, most significant byte first. For example, 00 12
                // AB gives 0x12AB, which is 4779. Only the last eight bytes survive the shifts
                // into the ulong.
                for (int i = 0; i < (int)dataLen; i++)
                    presented = (presented << 8) | card.data[i];
                // A card string "12AB" parsed as hex gives 4779 and matches the example above.
                // This is the same byte order UserToEnroll uses when it stores cards.
                UserBlob found = serviceUserBlobs.Values.FirstOrDefault(u => u.cards != null && u.cards.Any(c => UInt64.Parse(c, System.Globalization.NumberStyles.HexNumber) == presented));

                // FirstOrDefault yields a default value when nothing matches. A null cards list
                // therefore marks "not found", and the reply carries NOT_FOUND.
                BS2ErrorCode result = found.cards != null ? BS2ErrorCode.BS_SDK_SUCCESS : BS2ErrorCode.BS_SDK_ERROR_NOT_FOUND;

                BS2UserBlob userBlob = Util.AllocateStructure<BS2UserBlob>();
                if (found.cards != null)
                {
                    // The ID bytes go into the blob's 32-byte userID field, so an ID longer than
                    // 32 UTF-8 bytes makes Array.Copy throw.
                    byte[] userID = Encoding.UTF8.GetBytes(found.userID);
                    Array.Copy(userID, userBlob.user.userID, userID.Length);
                }
                BS2ErrorCode errorCode = (BS2ErrorCode)API.BS2_VerifyUser(sdkContext, deviceID, seq, (int)result, ref userBlob);
                if (errorCode != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    Console.WriteLine("Got error({0}).", errorCode);
                }
            }
            else
            {
                // Data that is not a card is read as UTF-8 text with the trailing NULs trimmed.
                byte[] text = new byte[dataLen];
                Marshal.Copy(data, text, 0, (int)dataLen);
                string key = Encoding.UTF8.GetString(text).TrimEnd('\0');
            }
        }


        public void IdentifyUser(uint deviceId, UInt16 seq, byte format, IntPtr templateData, uint templateSize)
        {
            byte[] t = new byte[templateSize];
            Marshal.Copy(templateData, t, 0, (int)templateSize);
        }


        public void Disconnect()
        {
        }

        /// <summary>
        /// Stops both timers before touching the SDK, so no tick starts new calls while the device
        /// is being disconnected and the context released.
        /// </summary>
        public void Dispose()
        {
            timerReconnect.Stop();
            timerReconnect.Dispose();
            if (timerPooling != null)
            {
                timerPooling.Elapsed -= this.TimerPooling_Elapsed;
                timerPooling.Stop();
                timerPooling.Dispose();
            }
            // Zeroing the context after release makes a repeated Dispose skip the native calls.
            if (sdkContext != IntPtr.Zero)
            {
                API.BS2_DisconnectDevice(sdkContext, deviceID);
                API.BS2_ReleaseContext(sdkContext);
                sdkContext = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Reads the current auth config first and changes only useFullAccess, so every other
        /// setting on the terminal is kept. Exceptions become a failed result carrying their
        /// message.
        /// </summary>
        private ResultBIO<bool> SetAuthConfig()
        {
            try
            {
                BS2AuthConfig config;
                BS2ErrorCode result = (BS2ErrorCode)API.BS2_GetAuthConfig(sdkContext, deviceID, out config);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                // Gives 1 only for Normal mode and 0 for Input and Output.
                config.useFullAccess = Convert.ToByte(Modo == CanCardModes.Normal);

                result = (BS2ErrorCode)API.BS2_SetAuthConfig(sdkContext, deviceID, ref config);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        /// <summary>
        /// Fills deviceInfo, which every *Supported property reads. On failure deviceInfo keeps
        /// whatever it held before.
        /// </summary>
        public ResultBIO<bool> GetDeviceInfo()
        {
            BS2ErrorCode result = (BS2ErrorCode)API.BS2_GetDeviceInfo(sdkContext, deviceID, out deviceInfo);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                return new ResultBIO<bool>(false, result);
            return new ResultBIO<bool>(true, result);
        }

        //BS2_SetDeviceTime - Date and time of the terminal
        private void SetTime()
        {
            Console.WriteLine("Trying to set device time");

            // The terminal clock is set from the local time through Util.ConvertToUnixTimestamp.
            uint time = Convert.ToUInt32(Util.ConvertToUnixTimestamp(DateTime.Now));
            BS2ErrorCode result = (BS2ErrorCode)API.BS2_SetDeviceTime(sdkContext, deviceID, time);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Console.WriteLine("Got error({0}).", result);
            }
            else
                Console.WriteLine("Set device time successfully");
        }

        # region <Face>

        /// BS2_GetFaceConfig - Get the face configuration
        public ResultBIO<bool> GetFaceConfig()
        {
            // Stores the terminal's face configuration in faceConfig and reports the SDK result.
            BS2ErrorCode result = (BS2ErrorCode)API.BS2_GetFaceConfig(sdkContext, deviceID, out faceConfig);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                return new ResultBIO<bool>(false, result);
            }

            return new ResultBIO<bool>(true, result);
        }
        #endregion

        #region <Door>

        /// <summary>
        /// BS2_SetDoor - Set the door info
        /// </summary>
        public ResultBIO<bool> SetDoor()
        {
            // Creates door 1 only when the terminal has no doors. If any door already exists, the
            // SDK buffer is released and success is returned with nothing changed.
            try
            {
                BS2ErrorCode result;

                int structSize = 0;

                IntPtr pDoor = IntPtr.Zero;
                UInt32 count = 0;

                UInt32 doorID = 1;

                result = (BS2ErrorCode)API.BS2_GetAllDoor(sdkContext, deviceID, out pDoor, out count);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                if (count != 0)
                {
                    // release buffer for receive Door configuration.
                    API.BS2_ReleaseObject(pDoor);

                    return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);
                }

                List<BS2Door> listDoor = new List<BS2Door>();

                BS2Door door1 = Util.AllocateStructure<BS2Door>();

                // Door configuration
                // The device has to reboot to apply the change after setting.
                door1.doorID = (uint)doorID;
                // The same terminal serves as both entry and exit device and also drives the
                // relay, on port 0.
                door1.entryDeviceID = this.deviceID;
                door1.exitDeviceID = this.deviceID;
                door1.autoLockTimeout = 3;
                door1.heldOpenTimeout = 3;
                door1.instantLock = 0;
                door1.lockFlags = 0;
                door1.unlockFlags = 0;
                door1.relay.deviceID = deviceID;
                door1.relay.port = 0;

                for (int loop = 0; loop < 5; loop++)
                {
                    door1.forcedOpenAlarm[loop].type = 0;
                }
                for (int loop = 0; loop < 5; loop++)
                {
                    door1.heldOpenAlarm[loop].type = 0;
                }

                door1.unconditionalLock = 0;
                door1.dualAuthDevice = 0;
                door1.dualAuthScheduleID = 0;
                door1.dualAuthTimeout = 0;
                door1.dualAuthApprovalType = 0;
                door1.numDualAuthApprovalGroups = 0;

                listDoor.Add(door1);

                IntPtr pBase;
                IntPtr pPtrEx;

                // Calculating data length for configuration
                structSize = Marshal.SizeOf(typeof(BS2Door));
                // The doors are marshalled into one contiguous unmanaged block, one BS2Door after
                // another, as the SDK expects.
                pBase = Marshal.AllocHGlobal(structSize * listDoor.Count);

                pPtrEx = pBase;
                foreach (BS2Door doorEx in listDoor)
                {
                    Marshal.StructureToPtr(doorEx, pPtrEx, false);
                    pPtrEx = (IntPtr)((long)pPtrEx + structSize);//advancing counter
                }

                result = (BS2ErrorCode)API.BS2_SetDoor(sdkContext, deviceID, pBase, (uint)listDoor.Count);

                // The block is freed right after the call whatever the result.
                Marshal.FreeHGlobal(pBase);

                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        public ResultBIO<bool> RemoveDoor()
        {
            try
            {
                BS2ErrorCode result = (BS2ErrorCode)API.BS2_RemoveAllDoor(sdkContext, deviceID);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        #endregion

        #region <Lift>

        /// <summary>
        /// BS2_SetLift - It sets the facility and floor control information.
        /// </summary>
        public ResultBIO<bool> SetLift()
        {
            // Turns on OSDP for every RS-485 slave of the terminal and sends the slave list back.
            // It then defines one lift named after the terminal's IP, with this.ID as lift ID and
            // the terminal as its device. With no slaves it returns success without defining a
            // lift.
            try
            {
                IntPtr pSlave = IntPtr.Zero;
                UInt32 slaveCount = 0;
                UInt32 slaveDeviceID = 0;
                Int32 cb = 0;

                List<BS2Lift> listLift = new List<BS2Lift>();

                BS2ErrorCode result = (BS2ErrorCode)API.BS2_GetSlaveDevice(sdkContext, deviceID, out pSlave, out slaveCount);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                if (slaveCount == 0)
                    return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);

                List<BS2Rs485SlaveDevice> listRs485Slave = new List<BS2Rs485SlaveDevice>();

                IntPtr ptr = pSlave;
                cb = Marshal.SizeOf(typeof(BS2Rs485SlaveDevice));

                for (int i = 0; i < (int)slaveCount; i++)
                {
                    BS2Rs485SlaveDevice simpleData = (BS2Rs485SlaveDevice)Marshal.PtrToStructure(ptr, typeof(BS2Rs485SlaveDevice));

                    // enable OSDP
                    if (simpleData.enableOSDP != 1)
                    {
                        simpleData.enableOSDP = 1;
                        // Writing the change back into the SDK's own buffer is what makes
                        // BS2_SetSlaveDevice, which is given that same buffer, receive it.
                        Marshal.StructureToPtr(simpleData, ptr, false);
                    }

                    ptr = (IntPtr)((long)ptr + cb);
                    listRs485Slave.Add(simpleData);
                }

                result = (BS2ErrorCode)API.BS2_SetSlaveDevice(sdkContext, deviceID, pSlave, slaveCount);

                // The slave buffer belongs to the SDK and is released once it has been sent back.
                API.BS2_ReleaseObject(pSlave);

                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                slaveDeviceID = listRs485Slave[0].deviceID;

                // Building a lift
                listLift = new List<BS2Lift>();

                BS2Lift lift1 = Util.AllocateStructure<BS2Lift>();

                Array.Clear(lift1.deviceID, 0, 4);
                Array.Clear(lift1.floor, 0, 255);
                Array.Clear(lift1.dualAuthApprovalGroupID, 0, 16);

                // The long ID is cast to UInt32, so only its low 32 bits become the lift ID.
                lift1.liftID = (UInt32)this.ID;
                var ip5 = IP;
                // The IP text is copied into the 144-byte name field. A longer name makes
                // Array.Copy throw, which the catch turns into a failed result.
                byte[] nameByte = System.Text.Encoding.UTF8.GetBytes(ip5);
                Array.Clear(lift1.name, 0, 144);
                Array.Copy(nameByte, 0, lift1.name, 0, nameByte.Length);
                // Slot 0 of the lift's device list holds the terminal itself. The other slots stay
                // cleared.
                lift1.deviceID[0] = (UInt32)deviceID;
                lift1.activateTimeout = 5;
                lift1.dualAuthTimeout = 10;
                lift1.numDualAuthApprovalGroups = 0;
                lift1.dualAuthApprovalType = 1;
                lift1.tamperOn = 0;
                lift1.dualAuthRequired[0] = 0;
                lift1.dualAuthRequired[1] = 0;
                lift1.dualAuthRequired[2] = 0;
                lift1.dualAuthRequired[3] = 0;
                lift1.dualAuthScheduleID = 1;
                lift1.alarmFlags = 0;

                listLift.Add(lift1);


                IntPtr pBase;
                IntPtr pPtrEx;

                // Calculating data length for configuration
                cb = Marshal.SizeOf(typeof(BS2Lift));
                pBase = Marshal.AllocHGlobal(cb * listLift.Count);
                pPtrEx = pBase;
                foreach (BS2Lift liftEx in listLift)
                {
                    Marshal.StructureToPtr(liftEx, pPtrEx, false);
                    pPtrEx = (IntPtr)((long)pPtrEx + cb);//advancing counter
                }

                result = (BS2ErrorCode)API.BS2_SetLift(sdkContext, deviceID, pBase, (uint)listLift.Count);

                Marshal.FreeHGlobal(pBase);

                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        /// <summary>
        /// Removes every lift from the terminal and reports the SDK result.
        /// </summary>
        public ResultBIO<bool> RemoveLift()
        {
            try
            {
                BS2ErrorCode result = (BS2ErrorCode)API.BS2_RemoveAllLift(sdkContext, deviceID);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        #endregion <Lift>

        /// <summary>
        ///  BS2_SetAccessLevel - It sets the access level. if you are not follow to registered order, To Do Fail
        /// </summary>
        public ResultBIO<bool> SetAccessLevel(List<AccessLevel> accessLevels)
        {
            // Requires at least one door on the terminal and fails with a message when there is
            // none. Every door-schedule entry in every level is bound to one door: the last door
            // in the terminal's list. For example, with doors 1 and 3 all entries use door 3.
            try
            {
                BS2ErrorCode result;
                List<BS2AccessLevel> listAccessLevel = new List<BS2AccessLevel>();
                Int32 cb;
                IntPtr pBase;
                IntPtr pPtrEx;
                IntPtr pDoors = IntPtr.Zero;
                UInt32 doorCount = 0;
                UInt32 doorID = 1;

                result = BS2ErrorCode.BS_SDK_SUCCESS;
                result = (BS2ErrorCode)API.BS2_GetAllDoor(sdkContext, deviceID, out pDoors, out doorCount);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                if (doorCount == 0)
                    return new ResultBIO<bool>(false, "No door is configured in the terminal.", false);

                IntPtr ptr = pDoors;
                cb = Marshal.SizeOf(typeof(BS2Door));

                // Only the ID of the final door survives the loop, and that ID is used for all
                // entries below.
                for (int i = 0; i < doorCount; i++)
                {
                    BS2Door doorData = (BS2Door)Marshal.PtrToStructure(ptr, typeof(BS2Door));
                    doorID = doorData.doorID;
                    ptr = (IntPtr)((long)ptr + cb);
                }
                // The door buffer belongs to the SDK and is released as soon as the ID is known.
                API.BS2_ReleaseObject(pDoors);

                foreach (AccessLevel accessLevel in accessLevels)
                {
                    BS2AccessLevel item = Util.AllocateStructure<BS2AccessLevel>();
                    item.id = accessLevel.id;
                    if (!String.IsNullOrEmpty(accessLevel.name))
                    {
                        var ipAccessLevel = accessLevel.name;
                        byte[] nameByte = System.Text.Encoding.UTF8.GetBytes(ipAccessLevel);
                        Array.Clear(item.name, 0, 144);
                        Array.Copy(nameByte, item.name, nameByte.Length);
                    }

                    byte n = 0;

                    // Entries are filled in order, and n becomes numDoorSchedules. A list longer
                    // than the fixed doorSchedules array throws, and the catch turns that into a
                    // failed result.
                    foreach (UInt32 doorSchedule in accessLevel.doorSchedules)
                    {
                        item.doorSchedules[n].doorID = doorID;
                        item.doorSchedules[n].scheduleID = doorSchedule;
                        n++;
                    }
                        

                    item.numDoorSchedules = n;

                    listAccessLevel.Add(item);
                }

                // An empty input list returns success without sending anything.
                if (listAccessLevel.Count  == 0)
                    return new ResultBIO<bool>(true, result);

                // The levels are marshalled contiguously, one BS2AccessLevel per entry, and the
                // block is freed right after BS2_SetAccessLevel.
                cb = Marshal.SizeOf(typeof(BS2AccessLevel));
                pBase = Marshal.AllocHGlobal(cb*listAccessLevel.Count);
                pPtrEx = pBase;

                foreach (BS2AccessLevel levelEx in listAccessLevel)
                {
                    Marshal.StructureToPtr(levelEx, pPtrEx, false);
                    pPtrEx = (IntPtr)((long)pPtrEx + cb); //advancing counter
                }

                result = (BS2ErrorCode)API.BS2_SetAccessLevel(sdkContext, deviceID, pBase, (uint)listAccessLevel.Count);

                Marshal.FreeHGlobal(pBase);

                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        public ResultBIO<bool> RemoveAccessLevel()
        {
            try
            {
                BS2ErrorCode result = (BS2ErrorCode)API.BS2_RemoveAllAccessLevel(sdkContext, deviceID);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        /// <summary>
        /// Converts floor levels to SDK structures and sends them in one contiguous block. An empty
        /// list succeeds without an SDK call, and names longer than 144 bytes or too many floor
        /// schedules throw into the catch.
        /// </summary>
        public ResultBIO<bool> SetFloorLevel(List<FloorLevel> floorLevels)
        {
            try
            {
                List<BS2FloorLevel> listFloorLevel = new List<BS2FloorLevel>();

                foreach (FloorLevel floorLevel in floorLevels)
                {
                    BS2FloorLevel item = Util.AllocateStructure<BS2FloorLevel>();
                    item.id = floorLevel.id;

                    if (!String.IsNullOrEmpty(floorLevel.name))
                    {
                        var ipFloorLevel = floorLevel.name;
                        byte[] nameByte = System.Text.Encoding.UTF8.GetBytes(ipFloorLevel);
                        Array.Clear(item.name, 0, 144);
                        Array.Copy(nameByte, item.name, nameByte.Length);
                    }

                    byte n = 0;

                    foreach (FloorSchedule floorSchedule in floorLevel.floorSchedules)
                    {
                        item.floorSchedules[n].liftID = floorSchedule.liftID;
                        item.floorSchedules[n].floorIndex = floorSchedule.floorIndex;
                        item.floorSchedules[n].scheduleID = floorSchedule.scheduleID;
                        n++;
                    }

                    item.numFloorSchedules = n;

                    listFloorLevel.Add(item);
                }

                if (listFloorLevel.Count == 0)
                    return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);

                int cb = Marshal.SizeOf(typeof(BS2FloorLevel));
                IntPtr pBase = Marshal.AllocHGlobal(cb * listFloorLevel.Count);
                IntPtr pPtrEx = pBase;

                foreach (BS2FloorLevel levelEx in listFloorLevel)
                {
                    Marshal.StructureToPtr(levelEx, pPtrEx, false);
                    pPtrEx = (IntPtr)((long)pPtrEx + cb); //advancing counter
                }

                BS2ErrorCode result = (BS2ErrorCode)API.BS2_SetFloorLevel(sdkContext, deviceID, pBase, (uint)listFloorLevel.Count);

                Marshal.FreeHGlobal(pBase);

                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        /// <summary>
        /// Accepts at most 128 schedules and returns success for an empty list without an SDK call.
        /// Weekly schedules are copied day by day into the fixed-size SDK structure and sent as an
        /// array through CSP_BS2_SetAccessSchedule.
        /// </summary>
        public ResultBIO<bool> SetAccessSchedule(List<Schedule> schedules)
        {
            List<CSP_BS2Schedule> listSchedule;
            BS2ErrorCode result;

            try
            {
                listSchedule = new List<CSP_BS2Schedule>();
                if (schedules.Count <= 128)
                {
                    if (schedules.Count == 0)
                    {
                        return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);
                    }

                    foreach (Schedule schedule in schedules)
                    {
                        CSP_BS2Schedule item = Util.AllocateStructure<CSP_BS2Schedule>();
                        item.id = (UInt32)schedule.id;
                        byte[] nameByte = System.Text.Encoding.UTF8.GetBytes(schedule.name);
                        Array.Clear(item.name, 0, 144);
                        Array.Copy(nameByte, item.name, nameByte.Length);
                        item.isDaily = Convert.ToByte(schedule.isDaily);
                        if (!schedule.isDaily)
                        {
                            byte day_idx = 0;
                            List<TimePeriod> periodsItem;

                            // The seven days are indexed 0 to 6, and each index is looked up by
                            // its day value, so the order of entries in the weekly list does not
                            // matter.
                            for (; day_idx < 7; day_idx++)
                            {
                                DaySchedule daySchedule = schedule.scheduleUnion.weekly.Find(o => o.day == day_idx);

                                // A day without a periods list keeps numPeriods at zero.
                                if (daySchedule.schedules == null)
                                {
                                    continue;
                                }

                                periodsItem = daySchedule.schedules;
                                byte p_idx = 0;

                                // Periods fill the slots in order, and p_idx becomes numPeriods.
                                // With the single 0 to 1440 period from ConnectViaIP, numPeriods
                                // is 1 for every day.
                                foreach (TimePeriod period in periodsItem)
                                {
                                    item.scheduleUnion.weekly.schedule[day_idx].periods[p_idx].startTime = period.startTime;
                                    item.scheduleUnion.weekly.schedule[day_idx].periods[p_idx].endTime = period.endTime;
                                    p_idx++;
                                }
                                item.scheduleUnion.weekly.schedule[day_idx].numPeriods = p_idx;
                            }
                        }

                        item.numHolidaySchedules = 0;

                        listSchedule.Add(item);
                    }
                }
                else
                {
                    return new ResultBIO<bool>(false, "MAX ACCESS SCHEDULES ALLOWED", false);
                }

                result = (BS2ErrorCode)API.CSP_BS2_SetAccessSchedule(sdkContext, deviceID, listSchedule.ToArray(), (uint)listSchedule.Count);

                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        /// <summary>
        /// Removes every access schedule from the terminal and reports the SDK result.
        /// </summary>
        public ResultBIO<bool> RemoveAccessSchedule()
        {
            try
            {
                BS2ErrorCode result = (BS2ErrorCode)API.BS2_RemoveAllAccessSchedule(sdkContext, deviceID);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        /// <summary>
        /// BS2_SetAccessGroup - It sets the access group.
        /// </summary>
        public ResultBIO<bool> SetAccessGroup(List<AccessGroup> accessGroups)
        {
            try
            {
                Int32 cb;
                BS2ErrorCode result = BS2ErrorCode.BS_SDK_SUCCESS;

                List<BS2AccessGroup> listAccessGroup = new List<BS2AccessGroup>();

                // Each group gets its ID, a name of up to 144 UTF-8 bytes, and its levels in
                // order, with numAccessLevels counting them.
                foreach (AccessGroup accessGroup in accessGroups)
                {
                    BS2AccessGroup item = Util.AllocateStructure<BS2AccessGroup>();

                    item.id = accessGroup.id;
                    byte[] nameByte = System.Text.Encoding.UTF8.GetBytes(accessGroup.name);
                    Array.Clear(item.name, 0, 144);
                    Array.Copy(nameByte, item.name, nameByte.Length);

                    item.numOflevelUnion.numAccessLevels = 0;
                    item.numOflevelUnion.numFloorLevels = 0;

                    if (accessGroup.accessLevels != null)
                    {
                        foreach (UInt32 accessLevels in accessGroup.accessLevels)
                        {
                            item.levelUnion.accessLevels[item.numOflevelUnion.numAccessLevels++] = accessLevels;
                        }
                    }

                    if (accessGroup.floorLevels != null)
                    {
                        foreach (UInt32 floorLevels in accessGroup.floorLevels)
                        {
                            item.levelUnion.accessLevels[item.numOflevelUnion.numFloorLevels++] = floorLevels;
                        }
                    }

                    // Groups that end up with no levels at all are not sent.
                    if (item.numOflevelUnion.numAccessLevels == 0 && item.numOflevelUnion.numFloorLevels == 0)
                        continue;

                    listAccessGroup.Add(item);

                }

                // When no group qualifies, success is returned without calling the SDK.
                if (listAccessGroup.Count == 0)
                    return new ResultBIO<bool>(true, result);
                cb = Marshal.SizeOf(typeof(BS2AccessGroup));
                IntPtr pBase = Marshal.AllocHGlobal(cb * listAccessGroup.Count);
                IntPtr pPtrEx = pBase;
                foreach (BS2AccessGroup groupEx in listAccessGroup)
                {
                    Marshal.StructureToPtr(groupEx, pPtrEx, false);
                    pPtrEx = (IntPtr)((long)pPtrEx + cb);//advancing counter
                }

                result = (BS2ErrorCode)API.BS2_SetAccessGroup(sdkContext, deviceID, pBase, (uint)listAccessGroup.Count);
                Marshal.FreeHGlobal(pBase);

                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        /// <summary>
        /// Removes every access group from the terminal and reports the SDK result.
        /// </summary>
        public ResultBIO<bool> RemoveAccessGroup()
        {
            try
            {
                BS2ErrorCode result = (BS2ErrorCode)API.BS2_RemoveAllAccessGroup(sdkContext, deviceID);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        #region <User Group Setup>

        /// <summary>
        /// BS2_EnrollUser - Save the user information
        /// </summary>
        public ResultBIO<bool> UserToEnroll(UserBlob ut)
        {
            // Builds a single SDK user from a service UserBlob and enrolls it, sending only what
            // the terminal reports it supports. Input mode first checks that the terminal's access
            // groups can be read, and both Input and Output modes copy the blob's group IDs. The
            // card, fingerprint and face buffers it allocates are freed in the finally block.
            // Exceptions become a failed result carrying their message.
            var users = Util.AllocateStructureArray<BS2UserBlob>(1);
            try
            {
                // Header of user infomation structure, over 1.0.0
                users[0].user.version = 0;
                users[0].user.flag = (Byte)1; // if byte 0 delete
                users[0].user.formatVersion = 0;       // fingerprint format version, it is affected the security level(1.3.0)

                users[0].user.faceChecksum = 0;
                users[0].user.authGroupID = 0;     // Administartor(1.3.0)
                users[0].user.numCards = 0;
                users[0].user.numFaces = 0;        // if 0 is delete face image template
                users[0].user.numFingers = 0;      // if 0 is delete fingerprint template

                // User information
                // Enter the user ID
                byte[] userID = System.Text.Encoding.UTF8.GetBytes(ut.userID);
                // The 32-byte ID field is cleared first so that the bytes after the ID are zero.
                // An ID longer than 32 UTF-8 bytes makes Array.Copy throw.
                Array.Clear(users[0].user.userID, 0, 32);
                Array.Copy(userID, users[0].user.userID, userID.Length);

                users[0].cardObjs = IntPtr.Zero;
                users[0].fingerObjs = IntPtr.Zero;
                users[0].faceObjs = IntPtr.Zero;

                users[0].photo.size = 0;
                Array.Clear(users[0].photo.data, 0, 16384);



                // Setup of user information
                users[0].setting.startTime = Convert.ToUInt32(Util.ConvertToUnixTimestamp(ut.startTime));
                users[0].setting.endTime = Convert.ToUInt32(Util.ConvertToUnixTimestamp(ut.endTime));

                // Initializes the authentication mode value with “Use terminal setting” (255)
                users[0].setting.cardAuthMode = 255;
                users[0].setting.idAuthMode = 255;
                users[0].setting.fingerAuthMode = 255;
                users[0].setting.securityLevel = 3;

                // Setting the given authentication mode
                switch (ut.TipoBio)
                {
                    // A case changes an auth mode only when the terminal reports the capability it
                    // needs. Otherwise the mode stays at 255, the terminal setting.
                    case BiometriaModoTipos.Any:
                        if (FingerSupported)
                            users[0].setting.fingerAuthMode = (byte)0;

                        if (FaceSupported)
                            users[0].setting.fingerAuthMode = (byte)0;

                        break;

                    case BiometriaModoTipos.Card:
                        if (CardSupported)
                            users[0].setting.cardAuthMode = (byte)2;
                        break;

                    // Card or Card + BIO(BS2_USER_AUTH_MODE_ANY)
                    case BiometriaModoTipos.CardOrCardBiometria:
                        if (CardSupported && (PinSupported || FingerSupported || FaceSupported))
                        {
                            users[0].setting.cardAuthMode = (byte)5;
                        }
                        break;

                    // ID + Card
                    case BiometriaModoTipos.IDCard:
                        if (PinSupported && (FingerSupported || FaceSupported))
                        {
                            users[0].setting.idAuthMode = (byte)7;
                        }
                        break;

                    // ID + Card + BIO(BS2_USER_AUTH_MODE_ANY)
                    case BiometriaModoTipos.IDCardUserBiometria:
                        if (PinSupported && (FingerSupported || FaceSupported))
                        {
                            users[0].setting.idAuthMode = (byte)9;
                        }
                        break;

                    case BiometriaModoTipos.CardBiometria:
                        if (CardSupported)
                            users[0].setting.cardAuthMode = (byte)2;
                        if (FingerSupported)
                            users[0].setting.fingerAuthMode = (byte)0;
                        if (FaceSupported)
                            users[0].setting.fingerAuthMode = (byte)0;
                        break;

                    // Using terminal setting
                    case BiometriaModoTipos.UseTerminalSetting:
                        break;
                }

                // The 192-byte name field is cleared, so the name is sent empty when the terminal
                // does not support user names.
                Array.Clear(users[0].name, 0, 192);

                if (UserNameSupported)
                {
                    // Accents are stripped before encoding. For example, "João" is stored as
                    // "Joao", so that each letter takes one byte.
                    byte[] name = System.Text.Encoding.UTF8.GetBytes(RemoveCaracteres(ut.name));
                    Array.Copy(name, users[0].name, name.Length);
                }

                Array.Clear(users[0].pin, 0, 32);

                // The SDK encrypts the PIN into a 32-byte unmanaged buffer, whose bytes are copied
                // into the user's PIN field before the buffer is freed.
                if (Convert.ToBoolean(PinSupported) && !String.IsNullOrEmpty(ut.pin))
                {
                    IntPtr pinCodeIntPtr = Marshal.AllocHGlobal(32);
                    ResultBIO<bool> resultBIO = MakeEncriptedPin(ut.pin, pinCodeIntPtr);
                    Marshal.Copy(pinCodeIntPtr, users[0].pin, 0, 32);
                    Marshal.FreeHGlobal(pinCodeIntPtr);
                }

                // Cards are written as consecutive BS2CSNCard records in one unmanaged block sized
                // for all of them. numCards is a byte, so the count must stay below 256.
                if (CardSupported && ut.cards != null && ut.cards.Count > 0)
                {

                    // Alocar memoria para estrutura
                    int sizeofHeaderItem = Marshal.SizeOf(typeof(BS2CSNCard));
                    // Store Total
                    users[0].user.numCards = (byte)ut.cards.Count;
                    users[0].cardObjs = Marshal.AllocHGlobal(sizeofHeaderItem * users[0].user.numCards);

                    try
                    {
                        IntPtr pEx = users[0].cardObjs;

                        for (int i = 0; i < users[0].user.numCards; i++)
                        {
                            BS2CSNCard card = Util.AllocateStructure<BS2CSNCard>();


                            IntPtr ptr_1 = Marshal.AllocHGlobal(sizeofHeaderItem);


                            // CSN
                            card.type = (byte)1;
                            card.size = 32;

                            // The value's bytes are reversed and placed at the end of the cleared
                            // data field, leaving the number most significant byte first with
                            // leading zeros. For example, on a little-endian machine 0x12AB
                            // becomes ... 00 12 AB in the last bytes, which is the order
                            // VerifyUser reads back.
                            var valueBytes = BitConverter.GetBytes(ut.cards[i]);
                            Array.Reverse(valueBytes);

                            Array.Clear(card.data, 0, card.data.Length);
                            Array.Copy(valueBytes, 0, card.data, card.data.Length-valueBytes.Length, valueBytes.Length);

                            // Convert to byte array
                            byte[] bytes = new byte[sizeofHeaderItem];
                            // Each card is marshalled through a temporary buffer that is freed at
                            // the end of the iteration, and its bytes are copied into the card
                            // block.
                            Marshal.StructureToPtr(card, ptr_1, true);
                            Marshal.Copy(ptr_1, bytes, 0, sizeofHeaderItem);
                            Marshal.Copy(bytes, 0, pEx, sizeofHeaderItem);

                            pEx = (IntPtr)((Int64)pEx + sizeofHeaderItem);


                            Marshal.FreeHGlobal(ptr_1);
                        }
                    }
                    catch (Exception)
                    {
                        // If building the cards fails, the user is enrolled without cards.
                        users[0].user.numCards = 0;
                        users[0].cardObjs = IntPtr.Zero;
                    }
                }

                if (FingerSupported && ut.fingerprints != null && ut.fingerprints.Count > 0)
                {
                    try
                    {
                        // Fingerprints are stored in the blob's order, and each one's position
                        // becomes its index.
                        users[0].user.numFingers = (byte)ut.fingerprints.Count;

                        int sizeofFinger = Marshal.SizeOf(typeof(BS2Fingerprint));
                        users[0].fingerObjs = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BS2Fingerprint)) * users[0].user.numFingers);

                        IntPtr pEx = users[0].fingerObjs;

                        for (byte index = 0; index < users[0].user.numFingers; ++index)
                        {
                            BS2Fingerprint finger = Util.AllocateStructure<BS2Fingerprint>();

                            finger.index = index;
                            finger.flag = 0;
                            finger.data = ut.fingerprints[index].data;

                            Marshal.StructureToPtr(finger, pEx, false);
                            pEx = (IntPtr)((Int64)pEx + sizeofFinger);
                        }
                    }
                    catch (Exception)
                    {
                        users[0].user.numFingers = 0;
                        users[0].fingerObjs = IntPtr.Zero;
                    }
                }

                if (FaceSupported && ut.faces != null && ut.faces.Count > 0)
                {
                    try
                    {
                        // Each face copies exactly 16384 image bytes and 90240 template bytes. A
                        // shorter source array throws, and the catch then enrolls the user without
                        // faces.
                        users[0].user.numFaces = (byte)ut.faces.Count;
                        int sizeofFace = Marshal.SizeOf(typeof(BS2Face));
                        users[0].faceObjs = Marshal.AllocHGlobal(sizeofFace * users[0].user.numFaces);

                        IntPtr pEx = users[0].faceObjs;

                        for (int i = 0; i < users[0].user.numFaces; i++)
                        {
                            byte[] imageDataTest = new byte[16384];
                            byte[] templateDataTest = new byte[90240];

                            Array.Copy(ut.faces[i].imageData, 0, imageDataTest, 0, 16384);
                            Array.Copy(ut.faces[i].templateData, 0, templateDataTest, 0, 90240);

                            BS2Face face = Util.AllocateStructure<BS2Face>();

                            face.faceIndex = ut.faces[i].faceIndex;
                            face.numOfTemplate = ut.faces[i].numOfTemplate;
                            face.flag = ut.faces[i].flag;
                            face.imageLen = ut.faces[i].imageLen;
                            face.imageData = imageDataTest;
                            face.templateData = templateDataTest;

                            Marshal.StructureToPtr(face, pEx, false);
                            pEx = (IntPtr)((Int64)pEx + sizeofFace);
                        }
                    }
                    catch (Exception)
                    {
                        users[0].user.numFaces = 0;
                        users[0].faceObjs = IntPtr.Zero;
                    }
                }

                // All 16 group slots are cleared first. In Normal mode they stay empty, and in the
                // other modes only the blob's groups are filled in. More than 16 IDs throw into
                // the outer catch.
                Array.Clear(users[0].accessGroupId, 0, 16);

                if (Modo == CanCardModes.Input)
                {
                    UInt32 index = 0;

                    List<long> accessGroupIds = new List<long>();
                    // In Input mode the enrollment is abandoned when the terminal's access groups
                    // cannot be read.
                    ResultBIO<List<long>> resultBioAccesGroupId = GetAccessGroup();
                    if (!resultBioAccesGroupId.Ok)
                        return new ResultBIO<bool>(false, resultBioAccesGroupId.Retorno, false);

                    if (accessGroupIds.Count > 16)
                        return new ResultBIO<bool>(false, "BS2_MAX_ACCESS_GROUP_PER_USER" + accessGroupIds.Count.ToString(), false);

                    if (ut.accessGroupId != null)
                    {
                        foreach (uint accessGroupId in ut.accessGroupId)
                        {
                            users[0].accessGroupId[index++] = accessGroupId;
                        }
                    }
                }

                if (Modo == CanCardModes.Output && ut.accessGroupId != null)
                {
                    UInt32 index = 0;

                    foreach (uint accessGroupId in ut.accessGroupId)
                    {
                        users[0].accessGroupId[index++] = accessGroupId;
                    }
                }

                // The blob array is passed with a count of 1. A failure is logged with the user ID
                // and returned with the SDK code.
                BS2ErrorCode result = (BS2ErrorCode)API.BS2_EnrollUser(sdkContext, deviceID, users, 1, 1);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    Log.Debug("BS2_EnrolUser  - " + ut.userID + " > " + result);
                    return new ResultBIO<bool>(false, result);
                }

                return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
            finally
            {
                // Runs on every path, including the early returns, so the unmanaged buffers
                // allocated above are freed after the enrollment attempt.
                if (users[0].cardObjs != IntPtr.Zero)
                    Marshal.FreeHGlobal(users[0].cardObjs);
                if (users[0].fingerObjs != IntPtr.Zero)
                    Marshal.FreeHGlobal(users[0].fingerObjs);
                if (users[0].faceObjs != IntPtr.Zero)
                    Marshal.FreeHGlobal(users[0].faceObjs);
            }
        }

        /// <summary>
        /// FormD splits an accented letter into its base letter and a combining mark. Dropping
        /// every NonSpacingMark keeps only the base letters, so "Ação" becomes "Acao", and the
        /// result stays in decomposed form.
        /// </summary>
        private string RemoveCaracteres(string input)
        {
            //Remover os acentos
            var normalized = input.Normalize(System.Text.NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < normalized.Length; i++)
            {
                System.Globalization.UnicodeCategory uc = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(normalized[i]);
                if (uc != System.Globalization.UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(normalized[i]);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// The plain PIN is passed as an unmanaged ANSI string, and the SDK writes the encrypted
        /// form into the buffer the caller supplies. UserToEnroll provides 32 bytes.
        /// </summary>
        public ResultBIO<bool> MakeEncriptedPin(string pincode, IntPtr pinCode)
        {
            BS2ErrorCode result;

            IntPtr pinCodeDecrypt = Marshal.StringToHGlobalAnsi(pincode);
            result = (BS2ErrorCode)API.BS2_MakePinCode(sdkContext, pinCodeDecrypt, pinCode);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                return new ResultBIO<bool>(false, result);
            }
            return new ResultBIO<bool>(true, result);
        }


        /// <summary>
        /// The count passed is 1, so only the first blob of the array is enrolled.
        /// </summary>
        public BS2ErrorCode EnrollUserBEPlus(ref BS2UserBlob[] userBlobs)
        {
            return (BS2ErrorCode)API.BS2_EnrolUser(sdkContext, deviceID, userBlobs, 1, 1);
        }

        /// <summary>
        /// Pages through every user on the terminal in blocks of up to 1024. Each returned blob is
        /// added to the list as an object. On a list or page error, the users collected so far are
        /// returned together with the error code.
        /// </summary>
        public ResultBIO<List<object>> GetAllUserInfoBEPlus()
        {
            try
            {
                UInt32 userCount = 1024;
                UInt32 totalUserCount = 0;
                IntPtr pUsers = IntPtr.Zero;
                API.IsAcceptableUserID isAcceptableUserID = null;

                List<object> usersAll_0 = new List<object>();

                BS2ErrorCode result = (BS2ErrorCode)API.BS2_GetUserList(sdkContext, deviceID, out pUsers, out totalUserCount, isAcceptableUserID);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    return new ResultBIO<List<object>>(usersAll_0, result);
                }

                if (totalUserCount != 0)
                {
                    IntPtr ptr = pUsers;
                    // One 1024-entry buffer is reused for every page. Only the first count entries
                    // of each page are added to the result.
                    BS2UserBlob[] users = new BS2UserBlob[userCount];
                    UInt32 count;
                    UInt32 index = 0;
                    while (index < totalUserCount)
                    {
                        count = totalUserCount - index;
                        if (count > userCount)
                            count = userCount;

                        result = (BS2ErrorCode)API.BS2_GetUserDatas(sdkContext, deviceID, ptr, count, users, 0xFFFF);
                        if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                        {
                            return new ResultBIO<List<object>>(usersAll_0, result);
                        }
                        else
                        {
                            for (uint i = 0; i < count; i++)
                            {
                                usersAll_0.Add(users[i]);
                            }
                            index = index + count;
                            // Advances the ID cursor by count entries of 32 bytes each, as
                            // UsersFromDevice does.
                            ptr = (IntPtr)((long)ptr + (int)count * 32);
                        }
                    }

                    API.BS2_ReleaseObject(pUsers);
                }

                return new ResultBIO<List<object>>(usersAll_0, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<List<object>>(new List<object>(), e.Message, false);
            }
        }

        /// <summary>
        /// The numeric ID is sent as its decimal text in a zero-padded 32-byte buffer. For example,
        /// 42 becomes "42" followed by 30 zero bytes.
        /// </summary>
        public ResultBIO<bool> RemoveUser(UInt32 ID)
        {
            try
            {
                Byte[] userID = new byte[32];
                byte[] userId = System.Text.Encoding.UTF8.GetBytes(ID.ToString());
                IntPtr userIDIntPtr = Marshal.AllocHGlobal(32);
                Array.Clear(userID, 0, 32);
                Array.Copy(userId, 0, userID, 0, userId.Length);
                Marshal.Copy(userID, 0, userIDIntPtr, 32);

                BS2ErrorCode result = (BS2ErrorCode)API.BS2_RemoveUser(sdkContext, deviceID, userIDIntPtr, 1);
                Marshal.FreeHGlobal(userIDIntPtr);

                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }

        /// <summary>
        /// Removes every user from the terminal and reports the SDK result.
        /// </summary>
        public ResultBIO<bool> RemoveAllUser()
        {
            try
            {
                BS2ErrorCode result = (BS2ErrorCode)API.BS2_RemoveAllUser(sdkContext, deviceID);
                if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, result);

                return new ResultBIO<bool>(true, result);
            }
            catch (Exception e)
            {
                return new ResultBIO<bool>(false, e.Message, false);
            }
        }


        /// <summary>
        /// Returns the IDs of every access group configured on the terminal, or null with the error
        /// code if they cannot be read. UserToEnroll calls it in Input mode.
        /// </summary>
        public ResultBIO<List<long>> GetAccessGroup()
        {
            IntPtr pGroup = IntPtr.Zero;
            UInt32 count = 0;
            BS2ErrorCode result = BS2ErrorCode.BS_SDK_SUCCESS;

            /**
             * Get the access groups configured for the terminal.
             */
            result = (BS2ErrorCode)API.BS2_GetAllAccessGroup(sdkContext, deviceID, out pGroup, out count);
            if (result != BS2ErrorCode.BS_SDK_SUCCESS)
                return new ResultBIO<List<long>>(null, result);

            List<long> accessGroupIds = new List<long>();

            // The SDK buffer is walked one BS2AccessGroup at a time and released once it has been
            // read. An empty result returns an empty list.
            if (count != 0)
            {
                IntPtr ptr = pGroup;
                int cb = Marshal.SizeOf(typeof(BS2AccessGroup));

                for (int i = 0; i < (int)count; i++)
                {
                    BS2AccessGroup data = (BS2AccessGroup)Marshal.PtrToStructure(ptr, typeof(BS2AccessGroup));

                    ptr = (IntPtr)((long)ptr + cb);
                    accessGroupIds.Add(data.id);
                }

                /**
                 * Free buffer for access group configuration
                 */
                API.BS2_ReleaseObject(pGroup);
            }

            return new ResultBIO<List<long>>(accessGroupIds, result);
        }

        #endregion <User Group Setup>
        #endregion
    }
}
