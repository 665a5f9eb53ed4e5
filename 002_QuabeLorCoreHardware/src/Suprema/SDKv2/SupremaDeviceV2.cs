/*
 * Drives one access terminal through the native BS2 API: it connects over IP, pushes configuration
 * and users to the device, and reads the device's event log on a polling timer. Connect first
 * fills the user cache in meal modes. ConnectViaIP then opens the link, reads the device
 * capabilities, sets the auth mode and clock, and either enables server matching or grants pending
 * meals, and only then starts the one-second single-shot poll. Each poll enrols the users whose
 * data changed, reads new log records onward from lastEventId and, in meal modes, refreshes meal
 * grants and reports status at intervals. Meal access is granted or revoked by re-enrolling a
 * cached user with access group 1 or with no groups, and Refeicoes tracks who holds a grant. A
 * failed connect arms a 45-second single-shot reconnect timer.
 */
using QuabeLor.Core.Enums;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Hardware.Ethernet.Suprema;
using Suprema;
using System.Text;
using System.Timers;

namespace QuabeLor.Core.Hardware.Suprema.SDKv2
{
    /// <summary>
    /// Holds one terminal's link (sdkContext plus deviceID), its cached users and meal grants, and
    /// the two timers that share this state; Dispose only disconnects.
    /// </summary>
    public class SupremaDeviceV2 : IDisposable
    {

        private Logger Log = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// SDK context supplied by the owner and passed to every native call; this class neither
        /// creates nor frees it.
        /// </summary>
        private IntPtr sdkContext = IntPtr.Zero;
        /// <summary>
        /// Written by BS2_ConnectDeviceViaIP through its out parameter. Every later native call
        /// addresses the device by it, and Disconnect calls the native disconnect only when it is
        /// nonzero.
        /// </summary>
        public UInt32 deviceID = 0;


        /// <summary>
        /// Capabilities read by GetDeviceInfo. The *Supported properties read from it, so it must
        /// be filled before CastToBS2UserBlob converts any user.
        /// </summary>
        protected BS2SimpleDeviceInfo deviceInfo;
        /// <summary>
        /// Filled only by GetFaceConfig.
        /// </summary>
        protected BS2FaceConfig faceConfig;

        /// <summary>
        /// The constructor replaces this instance with the 45-second single-shot timer that
        /// ConnectViaIP arms after a failed connect.
        /// </summary>
        private System.Timers.Timer timerReconnect = new System.Timers.Timer();
        /// <summary>
        /// Created by Connect, so it is null until Connect runs; for that reason Disconnect stops
        /// it with the ?. operator.
        /// </summary>
        private System.Timers.Timer timerPooling = null;

        /// <summary>
        /// Raised every 17th poll in meal modes with the current lastEventId and a flag that is
        /// true when that poll had no user changes. It is invoked without a null check, so a
        /// handler must be attached in those modes.
        /// </summary>
        public event Func<
            /* Refeitorio*/QuabeLor.Core.Hardware.SupremaModel,
            /* isConnected*/bool,
            /* Data do  estado*/DateTime,
            /* Numero do evento*/ Int64,
            /* Em Falta ("Last")*/Boolean,
            /* retorno*/Boolean> OnAtualizaEstado;

        /// <summary>
        /// Asked once per Connect in meal modes for every user, to seed serviceUserBlobs. It needs
        /// a handler then, since the code calls it directly.
        /// </summary>
        public event Func<QuabeLor.Core.Hardware.SupremaModel, List<UserBlob>> OnGetUtilizadoresTodos;

        /// <summary>
        /// Asked on every poll outside server validation for the users whose data changed and must
        /// be enrolled on the device.
        /// </summary>
        public event Func<QuabeLor.Core.Hardware.SupremaModel, List<UserBlob>> OnGetUsers;
        /// <summary>
        /// Receives the enrol outcome for each user of one poll. It is raised only when that poll
        /// had at least one user.
        /// </summary>
        public event Func<QuabeLor.Core.Hardware.SupremaModel, List<TerminalTransferResult>, bool> OnGetUsersResult;
        /// <summary>
        /// Returns the user IDs that still have a meal to consume. AtualizarUtilizadoresComRefeicao
        /// uses this one list both to grant and to revoke.
        /// </summary>
        public event Func<QuabeLor.Core.Hardware.SupremaModel, List<string>> OnRefeicoesParaConsumir;
        /// <summary>
        /// Raised for every meal-mode access read from the log, with the user ID taken from the
        /// record.
        /// </summary>
        public event Func<QuabeLor.Core.Hardware.SupremaModel, string, bool> OnAcessoRefeitorio;
        /// <summary>
        /// Receives each page of converted events when the terminal's refRefeitorio is 0.
        /// </summary>
        public event Func<QuabeLor.Core.Hardware.SupremaModel, List<Event>, bool> OnEvento;

        /// <summary>
        /// Users keyed by v2UserID. The meal logic can only grant or revoke users found here,
        /// because the blob it enrols comes from this cache. The polling and update loops replace
        /// an entry only after the device accepted the user.
        /// </summary>
        private IDictionary<String, UserBlob> serviceUserBlobs = new Dictionary<String, UserBlob>();
        /// <summary>
        /// Poll counter for the meal refresh; see its use in TimerPooling_Elapsed.
        /// </summary>
        private int cicloRefeicoes = 0;
        /// <summary>
        /// Poll counter for the status report; see its use in TimerPooling_Elapsed.
        /// </summary>
        private int cicloEstado = 0;
        /// <summary>
        /// Set only by LoadAllUser.
        /// </summary>
        private Boolean _lerUtilizadores = false;
        /// <summary>
        /// Users currently enrolled with the meal access group. Every value written is 1, so only
        /// the keys carry meaning.
        /// </summary>
        private IDictionary<String, int> Refeicoes = new Dictionary<string, int>(); //USER, N Consumos

        /// <summary>
        /// Terminal record supplying IP, port, mode, the server-validation flag and refRefeitorio,
        /// which steer every branch below.
        /// </summary>
        public SupremaModel Terminal { get; set; }

        /// <summary>
        /// Stores the shared context and terminal, and sets up the reconnect timer without
        /// connecting. Log reading resumes from the stored LastEventLogID, or from 0 when that is
        /// null.
        /// </summary>
        public SupremaDeviceV2(IntPtr sdkContext, SupremaModel terminal)
        {

            this.sdkContext = sdkContext;
            this.Terminal = terminal;
            this.lastEventId = (uint)(terminal.LastEventLogID ?? 0);

            // 45000 ms is 45 s. With AutoReset false the timer fires once per Start, so every
            // failed attempt must start it again.
            timerReconnect = new System.Timers.Timer(45000);
            timerReconnect.Elapsed += TimerReconnect_Elapsed;
            timerReconnect.AutoReset = false;

        }

        /// <summary>
        /// Log cursor passed to BS2_GetLog as the starting point. getLog advances it one record at
        /// a time, including records it steps over, and reports it through OnAtualizaEstado.
        /// </summary>
        private uint lastEventId = 0;

        /// <summary>
        /// Metodo de ligacao aos terminais.
        /// </summary>
        public bool Connect()
        {


            // In meal modes the cache must be filled before ConnectViaIP, because the meal grants
            // made right after connecting look users up in serviceUserBlobs.
            if (Terminal.Modo == CanCardModes.ApenasRefeicoes ||
                Terminal.Modo == CanCardModes.ControloPresenca_Refeicoes)
            {

                List<UserBlob> todos = OnGetUtilizadoresTodos(Terminal);
                Log.Debug("Lista de utilizadores: " + todos.Count);

                foreach (UserBlob ut in todos)
                {
                    // When IDs are duplicated the first entry is kept, so a repeated Connect does
                    // not overwrite users already cached.
                    if (!serviceUserBlobs.ContainsKey(ut.v2UserID)) serviceUserBlobs.Add(ut.v2UserID, ut);
                }

                Log.Debug("ServiceUserBlobs: OK");

            }

            // Each Connect builds a new single-shot poll timer. It starts only at the end of a
            // successful ConnectViaIP.
            timerPooling = new System.Timers.Timer(1000);
            timerPooling.Elapsed += TimerPooling_Elapsed;
            timerPooling.AutoReset = false;

            // The connect result is ignored and Connect returns true. After a failed connect,
            // retries go through the reconnect timer.
            ConnectViaIP();

            return true;
        }

        /// <summary>
        /// Each capability flag is a byte in deviceInfo, and Convert.ToBoolean turns any nonzero
        /// value into true. The switch in CastToBS2UserBlob reads these flags to choose auth modes.
        /// </summary>
        private bool PinSupported
        {
            get
            {
                return Convert.ToBoolean(this.deviceInfo.pinSupported);
            }
        }

        private bool CardSupported
        {
            get
            {
                return Convert.ToBoolean(this.deviceInfo.cardSupported);
            }
        }

        private bool FingerSupported
        {
            get
            {
                return Convert.ToBoolean(this.deviceInfo.fingerSupported);
            }
        }

        private bool FaceSupported
        {
            get
            {
                return Convert.ToBoolean(this.deviceInfo.faceSupported);
            }
        }

        private bool UserNameSupported
        {
            get
            {
                return Convert.ToBoolean(this.deviceInfo.userNameSupported);
            }
        }





        /// <summary>
        /// Opens the link and then configures the device in a fixed order. It returns false for an
        /// unparsable IP, without arming a retry, and for a failed connect, after arming the
        /// reconnect timer.
        /// </summary>
        private bool ConnectViaIP()
        {

            // Stopped first so that a pending reconnect cannot fire while this attempt is running.
            timerReconnect.Stop();


            IPAddress ip;

            // An invalid IP returns before the reconnect timer is armed, so no retry happens until
            // Connect is called again.
            if (!IPAddress.TryParse(Terminal.IP, out ip))
            {
                Log.Warn($"{Terminal.IP} | Invalid IP ");
                return false;

            }

            Log.Debug("Trying to connect to device [ip :{0}, port : {1}]", Terminal.IP, Terminal.Porto);

            // The native call takes an ANSI C string. The buffer is freed right after the call,
            // whatever the result.
            IntPtr pIpAddr = Marshal.StringToHGlobalAnsi(Terminal.IP);

            BS2ErrorCode err = (BS2ErrorCode)API.BS2_ConnectDeviceViaIP(sdkContext, pIpAddr, (UInt16)Terminal.Porto, out this.deviceID);
            Marshal.FreeHGlobal(pIpAddr);

            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                // Disconnect stops both timers, so the reconnect timer must be started after it;
                // in the other order the retry would be cancelled at once.
                Disconnect();
                timerReconnect.Start();
                Log.Warn($"{Terminal.IP} | Can't connect to device(errorCode : {err}).");
                return false;
            }



            Log.Debug($"{Terminal.IP}  >>>> Successfully connected to the device[{this.deviceID}].");


            // Must run before any user is converted, because CastToBS2UserBlob reads these
            // capabilities to decide auth modes, name, PIN, cards, fingers and faces. Its result
            // is not checked.
            GetDeviceInfo();

            // Full access is on only in ControloAcceso mode; see SetAuthConfig.
            SetAuthConfig();  /* Modo de funcionamento do terminal */

            // Puts the host clock on the terminal; a failure is only logged.
            SetTime();    /* Hora no terminal */

            // Server validation sets up a chain on the device: access level 1 refers to schedule 2
            // on the door, group 1 refers to level 1, and then server matching is switched on.
            if (Terminal.ValidacaoNoServidor)
            {
                //activa o servidor de  validacao
                AccessLevel level = new AccessLevel
                {
                    id = 1,
                    name = "level",
                    doorSchedules = new List<uint> { 2 }
                };
                // SetAccessLevel needs a door already configured on the device and returns a
                // failure otherwise. The result is not checked here.
                this.SetAccessLevel(new List<AccessLevel> { level });

                // A single period from 0 to 1440 is reused for each of days 0 to 6.
                // SetAccessSchedule needs all seven days present in the weekly list.
                List<TimePeriod> ts = new List<TimePeriod> { new TimePeriod { startTime = 0, endTime = 1440 } };

                Schedule schedul = new Schedule
                {
                    id = 2,
                    name = "Geral",
                    isDaily = false,
                    scheduleUnion = new ScheduleUnion
                    {
                        weekly = new List<DaySchedule>
                        {
                          new DaySchedule{ day = 0, schedules = ts },
                          new DaySchedule{ day = 1 , schedules= ts },
                          new DaySchedule{ day = 2, schedules= ts },
                          new DaySchedule{ day = 3, schedules= ts },
                          new DaySchedule{ day = 4, schedules= ts },
                          new DaySchedule{ day = 5, schedules= ts },
                          new DaySchedule{ day = 6 , schedules = ts }
                        }
                    }
                };
                // Schedule ID 2 is the ID that level 1's doorSchedules refers to.
                this.SetAccessSchedule(new List<Schedule> { schedul });


                AccessGroup group = new AccessGroup
                {
                    id = 1,
                    name = "Geral",
                    accessLevels = new List<uint> { 1 }
                };
                // Group 1 holds level 1. Group ID 1 is also the ID that meal grants assign to
                // users.
                this.SetAccessGroup(new List<AccessGroup> { group });

                // Enables server matching only if it is not already on.
                ServerMatching(sdkContext, deviceID);
            }
            else
            {

                // Without server validation, meal modes grant pending meals at once instead of
                // waiting for the 61st poll.
                if (Terminal.Modo == CanCardModes.ApenasRefeicoes ||
                    Terminal.Modo == CanCardModes.ControloPresenca_Refeicoes)
                    AtualizarUtilizadoresComRefeicao();
            }

            /* Activar a leitura dos log*/
            timerPooling.Start();
            return true;
        }





        /// <summary>
        /// Runs on a thread-pool thread when the 45 s elapse. A failed connect inside ConnectViaIP
        /// already re-arms the timer. The catch handles exceptions thrown after the link opened,
        /// for example during configuration: it drops the link and arms the timer again.
        /// </summary>
        private void TimerReconnect_Elapsed(object sender, ElapsedEventArgs e)
        {



            try
            {
                ConnectViaIP();
            }
            catch (Exception ex)
            {
                Log.Error(ex, Terminal.IP ?? "");
                Disconnect();
                timerReconnect.Start();
            }

        }

        /// <summary>
        /// Single-shot tick. The timer is restarted only after the work is done, so ticks never
        /// overlap and the next second starts counting from there.
        /// </summary>
        private void TimerPooling_Elapsed(object sender, ElapsedEventArgs e)
        {
            Log.Trace(this.Terminal.IP + " | TimerPooling_Elapsed");
            try
            {
                // In server-validation mode the tick only checks the link. On an error or a dropped
                // link it returns without restarting this timer, because a successful ConnectViaIP
                // restarts it and a failed one arms the reconnect timer instead.
                if (this.Terminal.ValidacaoNoServidor)
                {
                    Int32 isConnected;
                    /* Check Status */
                    BS2ErrorCode err = (BS2ErrorCode)API.BS2_IsConnected(sdkContext, this.deviceID, out isConnected);

                    // A failed status query is treated the same as a dropped link.
                    if (err != BS2ErrorCode.BS_SDK_SUCCESS || isConnected == 0)
                    {
                        this.Disconnect();
                        this.ConnectViaIP();
                        return;
                    }

                    timerPooling.Start();
                    return;
                }




                // Users with changed data. Each is enrolled, and the cache takes the new copy only
                // when the device accepted it, so the meal logic works with what the device
                // actually holds.
                List<UserBlob> UtentesMudacesEstado = OnGetUsers(Terminal);

                Log.Debug($"{Terminal.IP} | Numero de utilizadores: {UtentesMudacesEstado.Count }");

                List<TerminalTransferResult> resultados = new List<TerminalTransferResult>();


                foreach (UserBlob ut in UtentesMudacesEstado)
                {

                    ResultBIO<Boolean> adicionarResult = UserToEnroll(ut);

                    if (adicionarResult.Ok) {
                        if (serviceUserBlobs.ContainsKey(ut.v2UserID))
                            serviceUserBlobs[ut.v2UserID] = ut;
                        else
                            serviceUserBlobs.Add(ut.v2UserID, ut);
                    }


                    // Every user gets a result, whether it failed or not, carrying its transfer ID
                    // and user ID so the handler can match it to its request.
                    resultados.Add(new TerminalTransferResult { TerminalTransferID = ut.bioTerminalTransferID, UtilizadorID = ut.utilizadorID, Ok = adicionarResult.Ok, Info = adicionarResult.Retorno });


                }

                // No handler call for an empty batch.
                if(resultados.Count>0)
                        OnGetUsersResult(Terminal, resultados);

                // The log is read every tick, after enrolment, whatever the refRefeitorio setting.
                getLog();


                if (Terminal.Modo == CanCardModes.ApenasRefeicoes ||
                    Terminal.Modo == CanCardModes.ControloPresenca_Refeicoes
                    )
                {


                    // The post-increment compares the old value. Starting from 0, it matches on
                    // the 61st tick and then resets, so the refresh runs every 61 ticks: about a
                    // minute at one second per tick plus the work time.
                    if (cicloRefeicoes++ == 60)
                    {
                        AtualizarUtilizadoresComRefeicao();
                        cicloRefeicoes = 0;
                    }

                    // Same pattern with 16: the status report goes out on every 17th tick. The
                    // last argument is true when this tick had no pending user changes.
                    if (cicloEstado++ == 16)
                    {

                        OnAtualizaEstado(Terminal, true, DateTime.Now, lastEventId, UtentesMudacesEstado.Count == 0);
                        cicloEstado = 0;
                    }


                }

            }
            catch (Exception ex)
            {

                // Exceptions are logged and fall through to the restart below, so one failing tick
                // does not stop the polling.
                Log.Error(ex);
            }

            timerPooling.Start();

        }

        /// <summary>
        /// Only sets _lerUtilizadores; the list passed in is not read here.
        /// </summary>
        public void LoadAllUser(List<UserFingerprint> usersDataBase)
        {
            _lerUtilizadores = true;
        }

        /// <summary>
        /// Runs the same enrol loop as the poll but returns the results to the caller instead of
        /// raising OnGetUsersResult. The cache is updated only for users the device accepted.
        /// </summary>
        public List<TerminalTransferResult> UpdateUsers(List<UserBlob> users)
        {

            // An empty list returns an empty result list.
            Log.Debug($"{Terminal.IP} | Numero de utilizadores: {users.Count }");

            List<TerminalTransferResult> resultados = new List<TerminalTransferResult>();

            foreach (UserBlob ut in users)
            {
                ResultBIO<Boolean> adicionarResult = UserToEnroll(ut);


                if (adicionarResult.Ok) {
                    if (serviceUserBlobs.ContainsKey(ut.v2UserID))
                        serviceUserBlobs[ut.v2UserID] = ut;
                    else
                        serviceUserBlobs.Add(ut.v2UserID, ut);
                }


                resultados.Add(new TerminalTransferResult { TerminalTransferID = ut.bioTerminalTransferID, UtilizadorID = ut.utilizadorID, Ok = adicionarResult.Ok, Info = adicionarResult.Retorno });

            }

            return resultados;

        }

        /// <summary>
        /// Acesso do utilizador que efectuou uma refeicao, o acesso foi retirado do grupo de acessos do utilizador
        /// </summary>
        /// <param name="user"></param>
        private void AcessoRefeitorio(string user)
        {

            // Only users holding a meal grant are revoked. Enrolling with a null accessGroupId
            // leaves all 16 group slots cleared by CastToBS2UserBlob. The user then leaves
            // Refeicoes whatever the enrol returned.
            if (Refeicoes.ContainsKey(user))
            {
                // Retirar do grupo de acessos
                if (serviceUserBlobs.ContainsKey(user))
                {
                    UserBlob ut = serviceUserBlobs[user];
                    ut.accessGroupId = null;
                    ResultBIO<Boolean> result = UserToEnroll(ut);

                    Refeicoes.Remove(user);

                }

            }

            // The handler is told of every access, whether or not the user held a grant. Its
            // return value is not used.
            Boolean res = OnAcessoRefeitorio(Terminal, user);

        }

        /// <summary>
        /// Actualiza a lista de utilizadores com acesso a para efectuar refeicoes
        /// </summary>
        private void AtualizarUtilizadoresComRefeicao()
        {
            // Fetches the pending list once and uses it for both passes. Example: pending {A, B}
            // and Refeicoes {B, C}: A is enrolled with group 1 and added, B is left alone, and C
            // is enrolled with no groups and removed.
            List<string> refeicoesPorConsumir = OnRefeicoesParaConsumir(Terminal);

            Log.Debug("Atualizada refeicoesPorConsumir = " + refeicoesPorConsumir.Count);

            //Colocar acesso á refeicao 
            foreach (string user in refeicoesPorConsumir)
            {

                // A user missing from the cache cannot be enrolled, because the blob to send comes
                // from the cache.
                if (!serviceUserBlobs.ContainsKey(user))
                {
                    Log.Warn("Utilizador não encontrado: " + user);
                    continue;
                }

                // Users already granted are skipped, so a refresh does not enrol them again.
                if (Refeicoes.ContainsKey(user))
                    continue;

                UserBlob ut = serviceUserBlobs[user];

                // A new list holding only group 1 replaces any groups the cached user had.
                ut.accessGroupId = new List<uint>();
                ut.accessGroupId.Add(1);

                ResultBIO<Boolean> result = UserToEnroll(ut);

                // The user is recorded as granted only when enrolment succeeded, so a failed grant
                // is retried on the next refresh.
                if (result.Ok)
                    Refeicoes.Add(user, 1);

            }

            // Utilizadores a retirar pois ja consumiram a refeicao
            List<string> users = new List<string>();
            // Revocation pass: any granted user who is no longer pending gets its groups cleared.
            // Users missing from the cache stay in Refeicoes and are tried again at the next
            // refresh.
            foreach (KeyValuePair<string, int> at in Refeicoes)
            {

                if (refeicoesPorConsumir.Contains(at.Key))
                    continue;

                if (!serviceUserBlobs.ContainsKey(at.Key))
                {
                    Log.Warn("Utilizador não encontrado: " + at.Key);
                    continue;
                }


                UserBlob ut = serviceUserBlobs[at.Key];

                // A null list makes CastToBS2UserBlob leave every group slot empty.
                ut.accessGroupId = null;

                ResultBIO<Boolean> result = UserToEnroll(ut);

                // Keys are collected here and removed after the loop, because removing from a
                // Dictionary while it is enumerated throws InvalidOperationException. Removal does
                // not depend on the enrol result.
                users.Add(at.Key);
            }

            foreach (string user in users)
            {
                Refeicoes.Remove(user);
            }

            Log.Debug("Atualizada lista de refeições...");
        }

        /// <summary>
        /// Retirar eventos do terminal e enviar para o servidor
        /// </summary>
        private void getLog()
        {

            // Every record is a fixed-size BS2Event, so the read pointer advances by
            // Marshal.SizeOf of that type for each record.
            Type objType = typeof(BS2Event);
            int objSize = Marshal.SizeOf(objType);

            bool bGetLog = true;

            // Reads in pages of 16 and continues only while a full page comes back. Example: 40
            // new records are read as 16, 16 and 8. With exactly 32, a third call returns 0
            // records and ends the loop.
            UInt32 limit = 16; //Numero de eventos limite
            IntPtr pLogBlob = IntPtr.Zero;
            UInt32 numLogRecords = 0;

            do
            {
                pLogBlob = IntPtr.Zero;

                /*Retira eventos a partir do lastEventId*/
                BS2ErrorCode err = (BS2ErrorCode)API.BS2_GetLog(sdkContext, this.deviceID, this.lastEventId, limit, out pLogBlob, out numLogRecords);



                // An error ends the loop with lastEventId unchanged, so the next tick retries from
                // the same point.
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    Log.Warn($"{Terminal.IP} | Got error({err}).");
                    break;
                }

                List<Event> events = new List<Event>();

                // The SDK buffer is released only when records came back.
                if (numLogRecords != 0)
                {
                    IntPtr pTmpLog = pLogBlob;
                    for (uint i = 0; i < numLogRecords; i++)
                    {

                        BS2Event evento = (BS2Event)Marshal.PtrToStructure(pTmpLog, objType);

                        // When refRefeitorio is 0, every record is converted and forwarded.
                        // Otherwise the records drive the meal logic and nothing is forwarded.
                        if (this.Terminal.refRefeitorio == 0)
                        {
                            Event msg = SupremaBase.GetLogMsg(evento);
                            Log.Debug($"{Terminal.IP} | Evento > " + SupremaBase.EventToString(msg));
                            events.Add(msg);

                        }
                        else
                        {

                            //Ignora os eventos com data < de agora - 10
                            DateTime data = Util.ConvertFromUnixTimestamp(evento.dateTime);

                            // Records older than 10 seconds against UTC now are stepped over but
                            // still advance lastEventId, so an old backlog never triggers
                            // AcessoRefeitorio.
                            if (data < DateTime.UtcNow.AddSeconds(-10))
                            {
                                pTmpLog += objSize;
                                this.lastEventId = evento.id;
                                continue;
                            }

                            Log.Debug(Util.GetLogMsg(evento));

                            //https://docs.supremainc.com/realstar/sdk/section8/bs2_event_code.html#ap-auth-opened
                            //https://docs.supremainc.com/realstar/sdk/section8/bs2_event_code.html#ap-dual-auth
                            switch ((BS2EventCodeEnum)(evento.code & 0xFF00))
                            {

                                // Only the high byte of the code is compared, because & 0xFF00
                                // drops the low byte. Codes that differ only in their low byte
                                // take the same branch, and codes not listed are ignored.
                                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_ID:           //1000
                                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_CARD:         //1100
                                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_FINGERPRINT://1200
                                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_CARD_ID:   //1300
                                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_CARD_FINGERPRINT://1400
                                case BS2EventCodeEnum.AP_EXECUTION_TRIGGERED:  //1500
                                case BS2EventCodeEnum.AP_COMMAND_EXECUTED: //1900
                                case BS2EventCodeEnum.AP_DUAL_AUTH_FAILED:  //1901
                                case BS2EventCodeEnum.AP_DUAL_AUTH_COMPLETED:  //1902
                                case BS2EventCodeEnum.AP_DUAL_AUTH_SCHDULE_FAILED: //1903
                                case BS2EventCodeEnum.AP_USER_AUTH_FACE:      //1907
                                    // userID is a fixed byte field padded with NULs. Trimming them
                                    // gives the plain ID, and an all-NUL field becomes empty and
                                    // is skipped.
                                    string user = System.Text.Encoding.ASCII.GetString(evento.userID).TrimEnd('\0');

                                    Log.Debug("userID: " + user);

                                    if (!string.IsNullOrEmpty(user))
                                        AcessoRefeitorio(user);

                                    break;
                            }

                        }

                        pTmpLog += objSize;
                        this.lastEventId = evento.id;
                    }
                    API.BS2_ReleaseObject(pLogBlob);

                    // Forwarded once per page after the buffer was released. Since this sits
                    // inside the nonzero check, an empty page raises nothing.
                    if (this.Terminal.refRefeitorio == 0)
                    {
                        OnEvento(Terminal, events);
                    }

                }



                if (numLogRecords < limit)
                {
                    break;
                }

            } while (bGetLog);
        }

        /// <summary>
        /// Reads every user from the device. BS2_GetUserList returns the IDs, then BS2_GetUserDatas
        /// fetches the full blobs in batches of at most 1024.
        /// </summary>
        public ResultBIO<BS2UserBlob[]> UsersFromDevice()
        {
            uint numLimit = 1024;
            IntPtr pTmpBlob = IntPtr.Zero;
            uint numUser = 0;

            API.IsAcceptableUserID IsAcceptableUserIDHandle = null;
            BS2ErrorCode err;

            Log.Trace("Trying to get user list.");

            err = (BS2ErrorCode)API.BS2_GetUserList(sdkContext, this.deviceID, out pTmpBlob, out numUser, IsAcceptableUserIDHandle);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Log.Warn($"{Terminal.IP} | Got error({err}).");
                return new ResultBIO<BS2UserBlob[]>(null, err);
            }

            // A device with no users gives an empty array, not null.
            if (numUser == 0)
            {
                return new ResultBIO<BS2UserBlob[]>(new BS2UserBlob[] { }, err);

            }

            IntPtr pTmpUserIDs = pTmpBlob;
            List<BS2UserBlob> userBlobs = new List<BS2UserBlob>();
            Log.Trace($"{Terminal.IP} | Number of users : ({numUser}).");
            for (int i = 0; i < numUser;)
            {
                // Example: 2500 users are fetched as 1024, 1024 and 452.
                uint query = (uint)(numUser - i);
                if (query > numLimit)
                {
                    query = numLimit;
                }



                BS2UserBlob[] lote = new BS2UserBlob[query];
                err = (BS2ErrorCode)API.BS2_GetUserDatas(this.sdkContext, this.deviceID, pTmpUserIDs, query, lote, 0xFFFF);
                userBlobs.AddRange(lote);

                if (err == BS2ErrorCode.BS_SDK_SUCCESS)
                {

                    i += (int)query;

                    // The ID list holds 32 bytes per user, so the ID pointer moves 32 × query
                    // bytes per batch.
                    pTmpUserIDs += (int)query * 32;

                }
                else
                {
                    Log.Warn($"{Terminal.IP} | Got error({err}).");
                    break;
                }
            }

            // The ID list is released after the batches. On success, the card, finger and face
            // buffers inside the returned blobs are left to the caller.
            API.BS2_ReleaseObject(pTmpBlob);

            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                // On failure, the nested buffers of the blobs collected so far are released before
                // null is returned.
                for (int i = 0; i < userBlobs.Count; i++)
                {
                    if (userBlobs[i].cardObjs != IntPtr.Zero) API.BS2_ReleaseObject(userBlobs[i].cardObjs);
                    if (userBlobs[i].fingerObjs != IntPtr.Zero) API.BS2_ReleaseObject(userBlobs[i].fingerObjs);
                    if (userBlobs[i].faceObjs != IntPtr.Zero) API.BS2_ReleaseObject(userBlobs[i].faceObjs);
                }

                return new ResultBIO<BS2UserBlob[]>(null, err);
            }

            return new ResultBIO<BS2UserBlob[]>(userBlobs.ToArray(), err);
        }



        /// <summary>
        /// Enrols a blob the caller has already built. Afterwards its card, finger and face
        /// pointers are freed here with FreeHGlobal whatever the result, so they must come from
        /// AllocHGlobal, as CastToBS2UserBlob allocates them.
        /// </summary>
        public ResultBIO<bool> UserToDevice(ref BS2UserBlob userBlob)
        {
            // The user ID bytes are decoded as UTF-8 for the log line.
            Log.Trace($"{this.Terminal.IP} | Trying to enroll user: " + System.Text.Encoding.UTF8.GetString(userBlob.user.userID));



            BS2UserBlob[] receiveUser = Util.AllocateStructureArray<BS2UserBlob>(1);
            receiveUser[0] = userBlob;
            BS2ErrorCode err = (BS2ErrorCode)API.BS2_EnrollUser(this.sdkContext, this.deviceID, receiveUser, 1, 1);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Log.Warn($"{Terminal.IP} | Got error({err}).");
            }
            Log.Trace($"{Terminal.IP} | BS2_EnrollUser ({err}).");

            if (receiveUser[0].cardObjs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(receiveUser[0].cardObjs);
            }
            if (receiveUser[0].fingerObjs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(receiveUser[0].fingerObjs);
            }
            if (receiveUser[0].faceObjs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(receiveUser[0].faceObjs);
            }
            return new ResultBIO<bool>(err == BS2ErrorCode.BS_SDK_SUCCESS, err);
        }






        /// <summary>
        /// Registers RealtimeLogReceived for records the device pushes. A failure is only logged.
        /// </summary>
        private void monitoringLog(IntPtr sdkContext, uint deviceID)
        {
            // https://docs.supremainc.com/realstar/sdk/section5/mlog.html#Monitoring_Log
            API.OnLogReceived onLogReceived = RealtimeLogReceived;

            Log.Warn($"{Terminal.IP} | Trying to activate log monitoring.");

            BS2ErrorCode err = (BS2ErrorCode)API.BS2_StartMonitoringLog(sdkContext, deviceID, onLogReceived);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Log.Warn($"{Terminal.IP} | Got error({err}).");
            }

        }
        /// <summary>
        /// In ApenasRefeicoes mode, an access by ID or by card-and-ID removes the user's groups on
        /// the device at once: the user is read back, its 16 group slots are zeroed and it is
        /// enrolled again. Other records are only printed.
        /// </summary>
        private void RealtimeLogReceived(uint deviceID, IntPtr log)
        {
            if (log == IntPtr.Zero) return;

            BS2Event evento = (BS2Event)Marshal.PtrToStructure(log, typeof(BS2Event));

            BS2EventCodeEnum codigo = (BS2EventCodeEnum)(evento.code & 0xFF00);

            if ((this.Terminal.Modo == CanCardModes.ApenasRefeicoes) &&
                (codigo == BS2EventCodeEnum.AP_AUTH_OPENED_BY_ID || codigo == BS2EventCodeEnum.AP_AUTH_OPENED_BY_CARD_ID))
            {

                // The SDK takes a 32-byte zero-padded ID buffer. The event's userID is copied into
                // its start.
                byte[] id = new byte[32];
                Array.Clear(id, 0, 32);
                IntPtr idUser = Marshal.AllocHGlobal(id.Length);
                byte[] idTmp = evento.userID;
                Array.Copy(idTmp, id, idTmp.Length);

                Marshal.Copy(id, 0, idUser, id.Length);

                BS2UserBlob[] utt = new BS2UserBlob[1];

                var err = (BS2ErrorCode)API.BS2_GetUserInfos(this.sdkContext, deviceID, idUser, 1, utt);
                Array.Clear(utt[0].accessGroupId, 0, 16);

                err = (BS2ErrorCode)API.BS2_EnrollUser(sdkContext, deviceID, utt, 1, 1);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    Log.Warn($"{Terminal.IP} | Got error({err}).");
                }

                // The nested buffers of the read-back user are freed with FreeHGlobal after the
                // enrol.
                if (utt[0].cardObjs != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(utt[0].cardObjs);
                }
                if (utt[0].fingerObjs != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(utt[0].fingerObjs);
                }
                if (utt[0].faceObjs != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(utt[0].faceObjs);
                }

            }

            // Every record is printed to the console, whether it matched or not.
            Console.WriteLine(Util.GetLogMsg(evento));
        }


        /// <summary>
        /// Reads the auth config and writes it back only when server matching is off, so an already
        /// enabled device gets no write. Errors are logged and end the method.
        /// </summary>
        public void ServerMatching(IntPtr sdkContext, uint deviceID)
        {
            Log.Debug($"{Terminal.IP} | Getting auth config.");

            BS2AuthConfig authConfig;
            BS2ErrorCode err = (BS2ErrorCode)API.BS2_GetAuthConfig(sdkContext, deviceID, out authConfig);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Log.Warn($"{Terminal.IP} | Got error({err}).");
                return;
            }

            if (authConfig.useServerMatching == 0)
            {
                authConfig.useServerMatching = 1;

                Log.Debug($"{Terminal.IP} | Trying to activate server matching.");

                err = (BS2ErrorCode)API.BS2_SetAuthConfig(sdkContext, deviceID, ref authConfig);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    Log.Warn($"{Terminal.IP} | Got error({err}).");
                    return;
                }
            }
        }

        /// <summary>
        /// Answers a verification request from the device. seq must be the sequence number of that
        /// request and handleResult the verdict, and the user's blob goes with the answer. The
        /// buffers built by CastToBS2UserBlob are freed afterwards, whatever the result.
        /// </summary>
        public void ResponseServerMatching(int handleResult, UserBlob user, ushort seq)
        {


            BS2UserBlob utt = Util.AllocateStructure<BS2UserBlob>();

            CastToBS2UserBlob(user, ref utt);


            BS2ErrorCode err = (BS2ErrorCode)API.BS2_VerifyUser(this.sdkContext, deviceID, seq, handleResult, ref utt);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
            {

                Log.Warn($"{Terminal.IP} | Got error({err}).");
            }
            if (utt.cardObjs != IntPtr.Zero) Marshal.FreeHGlobal(utt.cardObjs);
            if (utt.fingerObjs != IntPtr.Zero) Marshal.FreeHGlobal(utt.fingerObjs);
            if (utt.faceObjs != IntPtr.Zero) Marshal.FreeHGlobal(utt.faceObjs);
        }

        /// <summary>
        /// Stops both timers before dropping the link, so no tick tries to reconnect behind it.
        /// Exceptions from the native call are logged, not rethrown.
        /// </summary>
        public void Disconnect()
        {
            timerPooling?.Stop();
            timerReconnect.Stop();
            try
            {
                if (this.deviceID != 0)
                    API.BS2_DisconnectDevice(this.sdkContext, this.deviceID);
            }
            catch (Exception ex)
            {
                Log.Error(ex, Terminal.IP ?? "");
            }
        }

        /// <summary>
        /// Disposal only disconnects; sdkContext is left to its owner.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Read-modify-write of the auth config, so every setting other than useFullAccess keeps
        /// the device's value. Exceptions come back as a failed result carrying the message.
        /// </summary>
        private ResultBIO<bool> SetAuthConfig()
        {
            try
            {
                BS2AuthConfig authConfig;
                BS2ErrorCode err = (BS2ErrorCode)API.BS2_GetAuthConfig(sdkContext, this.deviceID, out authConfig);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                // Convert.ToByte(bool) gives 1 in ControloAcceso mode and 0 in every other mode.
                authConfig.useFullAccess = Convert.ToByte(Terminal.Modo == CanCardModes.ControloAcceso);

                err = (BS2ErrorCode)API.BS2_SetAuthConfig(sdkContext, this.deviceID, ref authConfig);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);

            }
        }

        public ResultBIO<bool> GetDeviceInfo()
        {
            // Writes straight into the deviceInfo field, which the capability properties read.
            BS2ErrorCode err = (BS2ErrorCode)API.BS2_GetDeviceInfo(sdkContext, this.deviceID, out this.deviceInfo);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                return new ResultBIO<bool>(false, err);

            return new ResultBIO<bool>(true, err);
        }

        private void SetTime()
        {
            Log.Trace($"{Terminal.IP} | Trying to set device time");

            // Sends the host's local clock, converted by Util to a Unix timestamp.
            UInt32 now = Convert.ToUInt32(Util.ConvertToUnixTimestamp(DateTime.Now));
            BS2ErrorCode err = (BS2ErrorCode)API.BS2_SetDeviceTime(this.sdkContext, this.deviceID, now);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                Log.Warn($"{Terminal.IP} | Got error({err}).");
            }
            else
                Log.Trace($"{Terminal.IP} | Set device time successfully");

        }

        public ResultBIO<bool> GetFaceConfig()
        {
            // Writes straight into faceConfig.
            BS2ErrorCode err = (BS2ErrorCode)API.BS2_GetFaceConfig(sdkContext, deviceID, out faceConfig);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                return new ResultBIO<bool>(false, err);

            return new ResultBIO<bool>(true, err);
        }


        /// <summary>
        /// Define a porta do terminal, caso ainda nao exista nenhuma
        /// </summary>
        public ResultBIO<bool> SetDoor()
        {
            try
            {
                BS2ErrorCode err;

                int nSize = 0;
                IntPtr pDoors = IntPtr.Zero;
                uint NumberOfRecords;
                uint iFirstDoor = 1;

                err = (BS2ErrorCode)API.BS2_GetAllDoor(sdkContext, deviceID, out pDoors, out NumberOfRecords);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                // When a door already exists, the device is left unchanged and the result is
                // success, after the SDK buffer is released.
                if (NumberOfRecords != 0)
                {
                    API.BS2_ReleaseObject(pDoors);
                    return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);
                }

                List<BS2Door> list = new List<BS2Door>();

                // Door 1 uses this device for entry, exit and the relay on port 0.
                BS2Door door = Util.AllocateStructure<BS2Door>();
                door.doorID = iFirstDoor;
                door.entryDeviceID = deviceID;
                door.exitDeviceID = deviceID;
                door.autoLockTimeout = 3;
                door.heldOpenTimeout = 3;
                door.instantLock = 0;
                door.lockFlags = 0;
                door.unlockFlags = 0;
                door.relay.deviceID = deviceID;
                door.relay.port = 0;
                for (int j = 0; j < 5;
                    j++) door.forcedOpenAlarm[j].type = 0;
                for (int k = 0; k < 5;
                    k++)
                    door.heldOpenAlarm[k].type = 0;
                door.unconditionalLock = 0;
                door.dualAuthDevice = 0;
                door.dualAuthScheduleID = 0;
                door.dualAuthTimeout = 0;
                door.dualAuthApprovalType = 0;
                door.numDualAuthApprovalGroups = 0;

                list.Add(door);

                // Structures are written back to back into one unmanaged block with a stride of
                // SizeOf(BS2Door), which is how the native call reads them. The block is freed
                // right after the call.
                nSize = Marshal.SizeOf(typeof(BS2Door));
                IntPtr pTmpList = Marshal.AllocHGlobal(nSize * list.Count);
                IntPtr i = pTmpList;
                foreach (BS2Door o in list)
                {
                    Marshal.StructureToPtr(o, i, false);
                    i = (IntPtr)((long)i + nSize);
                }

                err = (BS2ErrorCode)API.BS2_SetDoor(sdkContext, deviceID, pTmpList, (uint)list.Count);

                Marshal.FreeHGlobal(pTmpList);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }

        }


        public ResultBIO<bool> RemoveDoor()
        {
            try
            {
                // Removes every door. After this, SetAccessLevel fails until a door is defined
                // again.
                BS2ErrorCode err = (BS2ErrorCode)API.BS2_RemoveAllDoor(this.sdkContext, this.deviceID);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }

        /// <summary>
        /// Define os parametros do elevador do terminal
        /// </summary>
        /// <returns></returns>
        public ResultBIO<bool> SetLift()
        {
            try
            {
                IntPtr pSlaves = IntPtr.Zero;
                uint numSlaves = 0;
                uint numLifts = 0;
                int nSize = 0;



                BS2ErrorCode err = (BS2ErrorCode)API.BS2_GetSlaveDevice(sdkContext, deviceID, out pSlaves, out numSlaves);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    return new ResultBIO<bool>(false, err);
                }

                // No slave devices: success, and no lift is defined.
                if (numSlaves == 0)
                {
                    return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);
                }


                List<BS2Rs485SlaveDevice> list = new List<BS2Rs485SlaveDevice>();
                IntPtr pTmpSlave = pSlaves;
                nSize = Marshal.SizeOf(typeof(BS2Rs485SlaveDevice));
                for (int i = 0; i < numSlaves; i++)
                {
                    BS2Rs485SlaveDevice slave = (BS2Rs485SlaveDevice)Marshal.PtrToStructure(pTmpSlave, typeof(BS2Rs485SlaveDevice));
                    // OSDP is switched on inside the SDK's own buffer and written back in place,
                    // so the unchanged pSlaves pointer sent next carries the change.
                    if (slave.enableOSDP != 1)
                    {
                        slave.enableOSDP = 1;
                        Marshal.StructureToPtr(slave, pTmpSlave, false);
                    }
                    pTmpSlave = (IntPtr)((long)pTmpSlave + nSize);
                    list.Add(slave);
                }

                err = (BS2ErrorCode)API.BS2_SetSlaveDevice(sdkContext, deviceID, pSlaves, numSlaves);

                // The SDK buffer is released after the set call, whatever its result.
                API.BS2_ReleaseObject(pSlaves);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);



                numLifts = list[0].deviceID;

                List<BS2Lift> liftList = new List<BS2Lift>();

                BS2Lift lift = Util.AllocateStructure<BS2Lift>();
                Array.Clear(lift.deviceID, 0, 4);
                Array.Clear(lift.floor, 0, 255);
                Array.Clear(lift.dualAuthApprovalGroupID, 0,
                    16);
                // The lift ID is the terminal's ID and its name is the IP in UTF-8. A name longer
                // than 144 bytes makes Array.Copy throw, and the catch reports failure.
                lift.liftID = (uint)Terminal.ID;
                string s = Terminal.IP;
                byte[] name = Encoding.UTF8.GetBytes(s);
                Array.Clear(lift.name, 0, 144);
                Array.Copy(name, 0, lift.name, 0, name.Length);

                // Only device slot 0 is set, to this terminal.
                lift.deviceID[0] = this.deviceID;
                lift.activateTimeout = 5;
                lift.dualAuthTimeout = 10;
                lift.numDualAuthApprovalGroups = 0;
                lift.dualAuthApprovalType = 1;
                lift.tamperOn = 0;

                lift.dualAuthRequired[0] = 0;
                lift.dualAuthRequired[1] = 0;
                lift.dualAuthRequired[2] = 0;
                lift.dualAuthRequired[3] = 0;

                lift.dualAuthScheduleID = 1;
                lift.alarmFlags = 0;

                liftList.Add(lift);
                nSize = Marshal.SizeOf(typeof(BS2Lift));
                // Same back-to-back packing as the doors, freed right after the call.
                IntPtr pTmpList = Marshal.AllocHGlobal(nSize * liftList.Count);
                IntPtr pTmpLift = pTmpList;
                foreach (BS2Lift auxLift in liftList)
                {
                    Marshal.StructureToPtr(auxLift, pTmpLift, false);
                    pTmpLift = (IntPtr)((long)pTmpLift + nSize);
                }

                err = (BS2ErrorCode)API.BS2_SetLift(sdkContext, deviceID, pTmpList, (uint)liftList.Count);
                Marshal.FreeHGlobal(pTmpList);

                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);


            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }


        public ResultBIO<bool> RemoveLift()
        {
            try
            {
                // Removes every lift on the device.
                BS2ErrorCode err = (BS2ErrorCode)API.BS2_RemoveAllLift(this.sdkContext, this.deviceID);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }

        /// <summary>
        /// Define os niveis de acesso
        /// </summary>
        /// <param name="accessLevels"></param>
        public ResultBIO<bool> SetAccessLevel(List<AccessLevel> accessLevels)
        {
            try
            {

                BS2ErrorCode err;

                List<BS2AccessLevel> list = new List<BS2AccessLevel>();

                int nSize;

                IntPtr pTmpDoor = IntPtr.Zero;
                uint numRecords = 0;

                UInt32 doorID = 1;
                err = BS2ErrorCode.BS_SDK_SUCCESS;

                // Needs at least one door on the device; with none the method returns a failure
                // message.
                err = (BS2ErrorCode)API.BS2_GetAllDoor(sdkContext, this.deviceID, out pTmpDoor, out numRecords);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                if (numRecords == 0)
                    return new ResultBIO<bool>(false, "No door is configured in the terminal.", false);

                IntPtr pDoorIDs = pTmpDoor;

                nSize = Marshal.SizeOf(typeof(BS2Door));
                // The loop leaves doorID at the last door read, and every level's schedules use
                // that single door. Example: with doors 1 and 3, all schedules target door 3.
                for (int i = 0; i < numRecords; i++)
                {
                    doorID = ((BS2Door)Marshal.PtrToStructure(pDoorIDs, typeof(BS2Door))).doorID;
                    pDoorIDs = (IntPtr)((long)pDoorIDs + nSize);
                }
                API.BS2_ReleaseObject(pTmpDoor);



                foreach (AccessLevel level in accessLevels)
                {
                    BS2AccessLevel accesLevel = Util.AllocateStructure<BS2AccessLevel>();

                    accesLevel.id = level.id;

                    // A name longer than 144 bytes throws in Array.Copy, and the catch reports
                    // failure.
                    if (!string.IsNullOrEmpty(level.name))
                    {
                        byte[] b = Encoding.UTF8.GetBytes(level.name);
                        Array.Clear(accesLevel.name, 0, 144);
                        Array.Copy(b, accesLevel.name, b.Length);
                    }


                    byte ix = 0;
                    foreach (var at in level.doorSchedules)
                    {
                        // ix counts the schedules written, and numDoorSchedules records that
                        // count.
                        accesLevel.doorSchedules[ix].doorID = doorID;
                        accesLevel.doorSchedules[ix].scheduleID = at;
                        ix++;
                    }

                    accesLevel.numDoorSchedules = (byte)ix;

                    list.Add(accesLevel);
                }

                // An empty input sends nothing and still returns success.
                if (list.Count == 0)
                {
                    return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);
                }

                // Packed back to back with a stride of SizeOf(BS2AccessLevel), then freed after
                // the call.
                nSize = Marshal.SizeOf(typeof(BS2AccessLevel));
                IntPtr pLevels = Marshal.AllocHGlobal(nSize * list.Count);
                IntPtr pTmpLevel = pLevels;
                foreach (BS2AccessLevel outLevel in list)
                {
                    Marshal.StructureToPtr(outLevel, pTmpLevel, false);
                    pTmpLevel = (IntPtr)((long)pTmpLevel + nSize);
                }

                err = (BS2ErrorCode)API.BS2_SetAccessLevel(sdkContext, this.deviceID, pLevels,(uint)list.Count);
                Marshal.FreeHGlobal(pLevels);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);


            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }

        public ResultBIO<bool> RemoveAccessLevel()
        {
            try
            {
                // Removes every access level on the device.
                BS2ErrorCode err = (BS2ErrorCode)API.BS2_RemoveAllAccessLevel(this.sdkContext, this.deviceID);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }

        public ResultBIO<bool> SetFloorLevel(List<FloorLevel> floorLevels)
        {
            try
            {



                // Same packing as SetAccessLevel, but no door lookup is needed: each floor
                // schedule carries its own lift, floor index and schedule.
                List<BS2FloorLevel> list = new List<BS2FloorLevel>();



                foreach (FloorLevel level in floorLevels)
                {
                    BS2FloorLevel floorLevel = Util.AllocateStructure<BS2FloorLevel>();

                    floorLevel.id = level.id;

                    if (!string.IsNullOrEmpty(level.name))
                    {
                        byte[] b = Encoding.UTF8.GetBytes(level.name);
                        Array.Clear(floorLevel.name, 0, 144);
                        Array.Copy(b, floorLevel.name, b.Length);
                    }

                    // i counts the floor schedules, and numFloorSchedules records that count.
                    byte i = 0;
                    foreach (var at in level.floorSchedules)
                    {
                        floorLevel.floorSchedules[i].liftID = at.liftID;
                        floorLevel.floorSchedules[i].floorIndex = at.floorIndex;
                        floorLevel.floorSchedules[i].scheduleID = at.scheduleID;
                        i++;
                    }

                    floorLevel.numFloorSchedules = (byte)i;

                    list.Add(floorLevel);
                }

                // An empty input sends nothing and returns success.
                if (list.Count == 0) return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);

                int nSize = Marshal.SizeOf(typeof(BS2FloorLevel));
                IntPtr pLevels = Marshal.AllocHGlobal(nSize * list.Count);
                IntPtr pTmpLevel = pLevels;
                foreach (BS2FloorLevel outLevel in list)
                {
                    Marshal.StructureToPtr(outLevel, pTmpLevel, false);
                    pTmpLevel = (IntPtr)((long)pTmpLevel + nSize);
                }

                BS2ErrorCode err = (BS2ErrorCode)API.BS2_SetFloorLevel(sdkContext, this.deviceID, pLevels, (uint)list.Count);
                Marshal.FreeHGlobal(pLevels);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }

        /// <summary>
        /// Define os horarios da fabrica ou escola
        /// </summary>
        /// <param name="schedules"></param>
        public ResultBIO<bool> SetAccessSchedule(List<Schedule> schedules)
        {
            try
            {
                List<CSP_BS2Schedule> scheduleList = new List<CSP_BS2Schedule>();

                // More than 128 schedules are refused before any work; an empty list is a success
                // with nothing sent.
                if (schedules.Count > 128)
                    return new ResultBIO<bool>(false, "MAX ACCESS SCHEDULES ALLOWED", false);

                if (schedules.Count == 0)
                    return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);


                foreach (Schedule schedule in schedules)
                {
                    CSP_BS2Schedule accessSchedule = Util.AllocateStructure<CSP_BS2Schedule>();

                    accessSchedule.id = schedule.id;
                    // schedule.name must not be null, since Encoding.GetBytes throws on null and
                    // the catch then reports failure.
                    byte[] name = Encoding.UTF8.GetBytes(schedule.name);

                    Array.Clear(accessSchedule.name, 0, 144);
                    Array.Copy(name, accessSchedule.name, name.Length);

                    accessSchedule.isDaily = Convert.ToByte(schedule.isDaily);

                    // Daily schedules carry only the ID, the name and the flag; no periods are
                    // filled.
                    if (schedule.isDaily)
                    {

                    }
                    else
                    {

                        // Days 0 to 6 are looked up by their day field, and each one must exist.
                        // Find returns null for a missing day, the property read then throws, and
                        // the catch reports failure.
                        for (byte index = 0; index < 7; ++index)
                        {
                            DaySchedule daySchedule = schedule.scheduleUnion.weekly.Find(o => o.day == index);
                            if (daySchedule.schedules == null)
                            {
                                continue;
                            }

                            // circle counts the day's periods, and numPeriods records that count.
                            byte circle = 0;
                            foreach (var timePeriod in daySchedule.schedules)
                            {

                                accessSchedule.scheduleUnion.weekly.schedule[index].periods[circle].startTime = timePeriod.startTime;
                                accessSchedule.scheduleUnion.weekly.schedule[index].periods[circle].endTime = timePeriod.endTime;
                                ++circle;
                            }

                            accessSchedule.scheduleUnion.weekly.schedule[index].numPeriods = (byte)circle;
                        }
                    }

                    accessSchedule.numHolidaySchedules = 0;
                    scheduleList.Add(accessSchedule);
                }


                // This call takes the managed array directly, with no manual packing.
                BS2ErrorCode err = API.CSP_BS2_SetAccessSchedule(this.sdkContext, this.deviceID, scheduleList.ToArray(), (uint)scheduleList.Count);

                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }


        public ResultBIO<bool> RemoveAccessSchedule()
        {
            try
            {
                // Removes every access schedule on the device.
                BS2ErrorCode err = (BS2ErrorCode)API.BS2_RemoveAllAccessSchedule(this.sdkContext, this.deviceID);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }

        /// <summary>
        /// Define os grupos de acesso
        /// </summary>
        /// <param name="accessGroups"></param>
        public ResultBIO<bool> SetAccessGroup(List<AccessGroup> accessGroups)
        {
            try
            {
                int size;
                BS2ErrorCode err = BS2ErrorCode.BS_SDK_SUCCESS;
                List<BS2AccessGroup> list = new List<BS2AccessGroup>();
                // group.name must not be null, for the same GetBytes reason as in
                // SetAccessSchedule.
                foreach (AccessGroup group in accessGroups)
                {
                    BS2AccessGroup accessGroup = Util.AllocateStructure<BS2AccessGroup>();
                    accessGroup.id = group.id;
                    byte[] name = Encoding.UTF8.GetBytes(group.name);
                    Array.Clear(accessGroup.name, 0, 144);
                    Array.Copy(name, accessGroup.name, name.Length);

                    accessGroup.numOflevelUnion.numAccessLevels = 0;
                    accessGroup.numOflevelUnion.numFloorLevels = 0;
                    if (group.accessLevels != null)
                    {
                        foreach (var auxLevel in group.accessLevels)
                        {
                            accessGroup.levelUnion.accessLevels[accessGroup.numOflevelUnion.numAccessLevels++] = auxLevel;
                        }
                    }

                    if (group.floorLevels != null)
                    {
                        foreach (var auxFloor in group.floorLevels)
                        {
                            accessGroup.levelUnion.accessLevels[accessGroup.numOflevelUnion.numFloorLevels++] = auxFloor;
                        }
                    }

                    // A group with no levels of either kind is left out. When every group is left
                    // out, nothing is sent and the result is success.
                    if (accessGroup.numOflevelUnion.numAccessLevels == 0 &&
                        accessGroup.numOflevelUnion.numFloorLevels == 0)
                    {
                        continue;
                    }

                    list.Add(accessGroup);
                }

                if (list.Count == 0) return new ResultBIO<bool>(true, err);

                size = Marshal.SizeOf(typeof(BS2AccessGroup));
                IntPtr pAccessGroups = Marshal.AllocHGlobal(size * list.Count);
                IntPtr pTmpGroup = pAccessGroups;
                foreach (BS2AccessGroup outGroup in list)
                {
                    Marshal.StructureToPtr(outGroup, pTmpGroup, false);
                    pTmpGroup = (IntPtr)((long)pTmpGroup + size);
                }
                err = (BS2ErrorCode)API.BS2_SetAccessGroup(this.sdkContext, this.deviceID, pAccessGroups,(uint)list.Count);
                Marshal.FreeHGlobal(pAccessGroups);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }

        public ResultBIO<bool> RemoveAccessGroup()
        {
            try
            {
                // Removes every access group on the device.
                BS2ErrorCode err = (BS2ErrorCode)API.BS2_RemoveAllAccessGroup(this.sdkContext, this.deviceID);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }




        /// <summary>
        /// Converte um utilizador para o formato suprema BS2UserBlob
        /// </summary>
        /// <param name="ut"></param>
        /// <param name="userBlob"></param>
        /// <returns></returns>
        public bool CastToBS2UserBlob(UserBlob ut, ref BS2UserBlob userBlob)
        {
            // Fills the blob field by field from the service user. On any exception reaching the
            // outer catch, the native buffers allocated so far are freed and their pointers
            // zeroed, so a caller freeing them afterwards frees nothing twice; the method then
            // returns false.
            try
            {
                userBlob.user.version = 0;
                userBlob.user.flag = 0x01;  /*Definir entre reescrever os dados o adicionar a outros já presentes*/
                userBlob.user.formatVersion = 0;
                userBlob.user.faceChecksum = 0;
                userBlob.user.authGroupID = 0;

                userBlob.user.numCards = 0;
                userBlob.user.numFaces = 0;
                userBlob.user.numFingers = 0;


                // The ID is written as UTF-8 into a zeroed 32-byte field. An ID longer than 32
                // bytes throws and the method returns false.
                byte[] userID = Encoding.UTF8.GetBytes(ut.v2UserID);

                Array.Clear(userBlob.user.userID, 0, 32);
                Array.Copy(userID, userBlob.user.userID, userID.Length);

                // Pointers start at zero so that every later free can test for IntPtr.Zero.
                userBlob.cardObjs = IntPtr.Zero;
                userBlob.fingerObjs = IntPtr.Zero;
                userBlob.faceObjs = IntPtr.Zero;
                userBlob.photo.size = 0;
                Array.Clear(userBlob.photo.data, 0, 16384);

                // Dates not after the Unix epoch leave the setting as it was.
                if (ut.startTime > new DateTime(1970, 1, 1)) userBlob.setting.startTime = Convert.ToUInt32(Util.ConvertToUnixTimestamp(ut.startTime));
                if (ut.endTime > new DateTime(1970, 1, 1)) userBlob.setting.endTime = Convert.ToUInt32(Util.ConvertToUnixTimestamp(ut.endTime));
                // Each auth mode starts at 255. The switch below changes a mode only when the
                // device reports the capabilities it needs, so an unsupported choice keeps 255.
                userBlob.setting.cardAuthMode = 255;
                userBlob.setting.idAuthMode = 255;
                userBlob.setting.fingerAuthMode = 255;
                userBlob.setting.securityLevel = 3;  /*
3: If the security level of the terminal is higher than NORMAL, 1:N matching is allowed only when fingerprint matching is available.
2: If the security level of the terminal is higher than NORMAL, both 1:N and 1:1matching are possible.
1: Both 1:N and 1:1 matching are possible.
0: Only card matching is possible.
*/
                switch (ut.TipoBio)
                {
                    case BiometriaModoTipos.CartaoOuImpressaoDigital:
                        if (FingerSupported)
                            userBlob.setting.fingerAuthMode = 0;

                        if (FaceSupported)
                            userBlob.setting.fingerAuthMode = 0;
                        break;

                    case BiometriaModoTipos.ApenasCartao:
                        if (CardSupported)
                            userBlob.setting.cardAuthMode = 2;
                        break;


                    case BiometriaModoTipos.CartaoOuImpressaoDigital_Ou_IDPassword:
                        if (CardSupported && (PinSupported || FingerSupported || FaceSupported))
                        {
                            userBlob.setting.cardAuthMode = 5;
                        }
                        break;


                    case BiometriaModoTipos.ApenasPassword:
                        if (PinSupported && (FingerSupported || FaceSupported))
                        {
                            userBlob.setting.idAuthMode = 7;
                        }
                        break;


                    case BiometriaModoTipos.IDPasswordOuDigital:
                        if (PinSupported && (FingerSupported || FaceSupported))
                        {
                            userBlob.setting.idAuthMode = 9;
                        }
                        break;

                    case BiometriaModoTipos.CartaoOuImpressaoDigital_OU_IDPassword_OU_Digital:

                        if (CardSupported)
                            userBlob.setting.cardAuthMode = 2;

                        if (FingerSupported)
                            userBlob.setting.fingerAuthMode = 0;

                        if (FaceSupported)
                            userBlob.setting.fingerAuthMode = 0;

                        break;

                    // Default leaves all three modes at 255.
                    case BiometriaModoTipos.Default:
                        break;
                }

                // The name field is cleared in every case. It is filled only when the device
                // supports names, with accents stripped by RemoveCaracteres.
                Array.Clear(userBlob.name, 0, 192);
                if (this.UserNameSupported && !string.IsNullOrEmpty(ut.name))
                {
                    byte[] sname = Encoding.UTF8.GetBytes(RemoveCaracteres(ut.name));
                    Array.Copy(sname, userBlob.name, sname.Length);
                }

                //pin_size e constante = 32
                Array.Clear(userBlob.pin, 0, 32);
                // The PIN is turned into its 32-byte form by BS2_MakePinCode in a scratch native
                // buffer, then copied into the blob. The scratch buffer is freed straight away.
                if (Convert.ToBoolean(this.PinSupported) && !string.IsNullOrEmpty(ut.pin))
                {
                    IntPtr aux = Marshal.AllocHGlobal(32);
                    ResultBIO<bool> result = this.MakeEncriptedPin(ut.pin, aux);

                    Marshal.Copy(aux, userBlob.pin, 0, 32);
                    Marshal.FreeHGlobal(aux);
                }




                // Each card string is hex. Example: "1A2B" parses to 0x1A2B; GetBytes gives 8
                // little-endian bytes, the reverse turns them big-endian, and they are
                // right-aligned in data, so data ends with 0x1A, 0x2B.
                if (CardSupported && ut.cards != null && ut.cards.Count > 0)
                {
                    int size;

                    size = Marshal.SizeOf(typeof(BS2CSNCard));

                    userBlob.user.numCards = (byte)ut.cards.Count;

                    // One native block holds all cards back to back. The caller frees it after
                    // enrolling.
                    userBlob.cardObjs = Marshal.AllocHGlobal(size * userBlob.user.numCards);

                    try
                    {
                        IntPtr pCards = userBlob.cardObjs;

                        for (int i = 0; i < userBlob.user.numCards; i++)
                        {
                            BS2CSNCard card = Util.AllocateStructure<BS2CSNCard>();

                            IntPtr auxAllocCard = Marshal.AllocHGlobal(size);

                            card.type = 0x01; //BS2_CARD_TYPE_CSN
                            card.size = 32;

                            byte[] _card = BitConverter.GetBytes(UInt64.Parse(ut.cards[i], System.Globalization.NumberStyles.HexNumber));
                            Array.Reverse(_card); //BitConverter.IsLittleEndian

                            Array.Clear(card.data, 0, card.data.Length);
                            Array.Copy(_card, 0, card.data, card.data.Length - _card.Length,
                                _card.Length);

                            byte[] _mCard = new byte[size];
                            // Each card is written to a scratch buffer, copied out as bytes and
                            // placed at its slot in the block.
                            Marshal.StructureToPtr(card, auxAllocCard, true);
                            Marshal.Copy(auxAllocCard, _mCard, 0, size);
                            Marshal.Copy(_mCard, 0, pCards, size);

                            pCards = (IntPtr)((long)pCards + size);

                            Marshal.FreeHGlobal(auxAllocCard);
                        }
                    }
                    catch (Exception exc)
                    {
                        // A card string that is not hex or does not fit in 64 bits throws. All
                        // cards are then dropped from the blob, but the user is still built.
                        userBlob.user.numCards = 0;
                        userBlob.cardObjs = IntPtr.Zero;
                    }
                }

                if (FingerSupported && ut.fingerprints != null && ut.fingerprints.Count > 0)
                {
                    try
                    {
                        // Each fingerprint's index is its position in the list, and all of them
                        // share one native block.
                        userBlob.user.numFingers = (byte)ut.fingerprints.Count;
                        int nSize = Marshal.SizeOf(typeof(BS2Fingerprint));

                        userBlob.fingerObjs = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BS2Fingerprint)) * userBlob.user.numFingers);
                        IntPtr pTmpFinger = userBlob.fingerObjs;
                        for (byte f = 0; f < userBlob.user.numFingers; f++)
                        {
                            BS2Fingerprint fingerprint = Util.AllocateStructure<BS2Fingerprint>();
                            fingerprint.index = f;
                            fingerprint.flag = 0;
                            fingerprint.data = ut.fingerprints[f].data;
                            Marshal.StructureToPtr(fingerprint, pTmpFinger, false);
                            pTmpFinger = (IntPtr)((long)pTmpFinger + nSize);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while packing fingerprints drops all of them from the blob.
                        userBlob.user.numFingers = 0;
                        userBlob.fingerObjs = IntPtr.Zero;
                    }
                }


                if (FaceSupported && ut.faces != null && ut.faces.Count > 0)
                {
                    try
                    {
                        userBlob.user.numFaces = (byte)ut.faces.Count;

                        int nSize = Marshal.SizeOf(typeof(BS2Face));
                        userBlob.faceObjs = Marshal.AllocHGlobal(nSize * userBlob.user.numFaces);
                        IntPtr pTmpFinger = userBlob.faceObjs;
                        for (byte f = 0; f < userBlob.user.numFaces; f++)
                        {

                            // Image and template are copied at fixed lengths of 16384 and 90240
                            // bytes. A shorter source array throws, and the catch drops all faces
                            // from the blob.
                            byte[] imagem = new byte[16384];
                            byte[] template = new byte[90240];

                            Array.Copy(ut.faces[f].imageData, 0, imagem, 0, 16384);
                            Array.Copy(ut.faces[f].templateData, 0, template, 0, 90240);

                            BS2Face face = Util.AllocateStructure<BS2Face>();
                            face.faceIndex = ut.faces[f].faceIndex;
                            face.numOfTemplate = ut.faces[f].numOfTemplate;
                            face.flag = ut.faces[f].flag;
                            face.imageLen = ut.faces[f].imageLen;
                            face.imageData = imagem;
                            face.templateData = template;

                            Marshal.StructureToPtr(face, pTmpFinger, false);
                            pTmpFinger = (IntPtr)((long)pTmpFinger + nSize);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, Terminal.IP + " |");
                        userBlob.user.numFaces = 0;
                        userBlob.faceObjs = IntPtr.Zero;
                    }
                }


                // All 16 group slots are cleared first, so a null accessGroupId enrols the user
                // with no groups; meal access is revoked this way. More than 16 IDs throw and the
                // method returns false.
                Array.Clear(userBlob.accessGroupId, 0, 16);
                if (ut.accessGroupId != null)
                {
                    int i = 0;
                    foreach (uint at in ut.accessGroupId)
                    {
                        userBlob.accessGroupId[i] = at;
                        i++;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, Terminal.IP + " |");

                if (userBlob.cardObjs != IntPtr.Zero) Marshal.FreeHGlobal(userBlob.cardObjs);
                if (userBlob.fingerObjs != IntPtr.Zero) Marshal.FreeHGlobal(userBlob.fingerObjs);
                if (userBlob.faceObjs != IntPtr.Zero) Marshal.FreeHGlobal(userBlob.faceObjs);
                userBlob.cardObjs = userBlob.fingerObjs = userBlob.faceObjs = IntPtr.Zero;

                return false;
            }

        }





        /// <summary>
        /// Converts and enrols one user, overwriting the copy on the device. The native buffers are
        /// always freed in the finally block, whether the enrol succeeds or fails. In
        /// ControloPresenca mode, an error while reading the device's groups stops the enrol, and a
        /// user that can't be converted is not enrolled.
        /// </summary>
        public ResultBIO<bool> UserToEnroll(UserBlob ut)
        {
            // The native enrol call takes an array, so a one-element array is built for it.
            BS2UserBlob[] utt = Util.AllocateStructureArray<BS2UserBlob>(1);
            try
            {
                if (!CastToBS2UserBlob(ut, ref utt[0]))
                    return new ResultBIO<bool>(false, "CastToBS2UserBlob", false);


                // The user's groups are written again from slot 0, over the copy that
                // CastToBS2UserBlob already made.
                if (Terminal.Modo == CanCardModes.ControloPresenca)
                {
                    int i = 0;
                    List<Int64> lista = new List<Int64>();

                    var groups = GetAccessGroup();
                    if (!groups.Ok)
                        return new ResultBIO<bool>(false, groups.Retorno, false);



                    if (lista.Count > 16)
                        return new ResultBIO<bool>(false, "BS2_MAX_ACCESS_GROUP_PER_USER" + lista.Count, false);

                    if (ut.accessGroupId != null)
                    {

                        foreach (uint at in ut.accessGroupId)
                        {
                            utt[0].accessGroupId[i++] = at;
                        }
                    }

                }



                // In ApenasRefeicoes mode, meal grants and revocations reach this point as
                // accessGroupId set to group 1 or to null.
                if (Terminal.Modo == CanCardModes.ApenasRefeicoes)
                {

                    //Colocar os grupos de acesso no utilizador, ao vir da base de dados estes grupos sao "resolvidos"
                    if (ut.accessGroupId != null)
                    {
                        int i = 0;

                        foreach (uint at in ut.accessGroupId)
                        {
                            utt[0].accessGroupId[i++] = at;
                        }
                    }

                }


                BS2ErrorCode err = (BS2ErrorCode)API.BS2_EnrollUser(sdkContext, deviceID, utt, 1, 1);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                {

                    // A refused enrol is logged at Debug level with the user ID and error code,
                    // and returned as a failure.
                    Log.Debug("BS2_EnrolUser  - " + ut.v2UserID + " > " + err);

                    return new ResultBIO<bool>(false, err);
                }


                return new ResultBIO<bool>(true, BS2ErrorCode.BS_SDK_SUCCESS);

            }
            catch (Exception ex)
            {
                Log.Error(ex, Terminal.IP + " |");
                return new ResultBIO<bool>(false, ex.Message, false);
            }
            finally
            {
                if (utt[0].cardObjs != IntPtr.Zero) Marshal.FreeHGlobal(utt[0].cardObjs);
                if (utt[0].fingerObjs != IntPtr.Zero) Marshal.FreeHGlobal(utt[0].fingerObjs);
                if (utt[0].faceObjs != IntPtr.Zero) Marshal.FreeHGlobal(utt[0].faceObjs);
            }


        }

        private string RemoveCaracteres(string input)
        {
            // FormD splits an accented letter into its base letter plus a combining mark, and
            // dropping NonSpacingMark keeps only the base. Example: "João" becomes "Joao".
            string stFormD = input.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();
            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }
            return (sb.ToString());
        }

        /// <summary>
        /// pincode is passed to the SDK as an ANSI string. pinCode must be a native buffer the SDK
        /// can write into; CastToBS2UserBlob passes 32 bytes.
        /// </summary>
        public ResultBIO<Boolean> MakeEncriptedPin(String pincode, IntPtr pinCode)
        {
            BS2ErrorCode err;

            IntPtr szPinCode = Marshal.StringToHGlobalAnsi(pincode);
            err = (BS2ErrorCode)API.BS2_MakePinCode(sdkContext, szPinCode, pinCode);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
            {
                return new ResultBIO<bool>(false, err);
            }


            return new ResultBIO<bool>(true, err);

        }

        /// <summary>
        /// Only the first element is sent, since the count passed is 1. Its card, finger and face
        /// buffers remain the caller's to free.
        /// </summary>
        public BS2ErrorCode EnrollUserBEPlus(ref BS2UserBlob[] userBlobs)
        {
            BS2ErrorCode err = (BS2ErrorCode)API.BS2_EnrolUser(sdkContext, this.deviceID, userBlobs, 1, 1);


            return err;
        }

        /// <summary>
        /// Pedir todos os utilizadores BE PLUS
        /// </summary>
        /// <returns></returns>
        public ResultBIO<List<object>> GetAllUserInfoBEPlus()
        {
            try
            {



                // Same batching as UsersFromDevice: IDs first, then blob batches of at most 1024.
                uint numLimit = 1024;
                uint numUser = 0;
                IntPtr pTmpUserIDs = IntPtr.Zero;

                API.IsAcceptableUserID IsAcceptableUserIDHandle = null;


                List<object> list = new List<object>();
                BS2ErrorCode err = (BS2ErrorCode)API.BS2_GetUserList(sdkContext, deviceID, out pTmpUserIDs, out numUser, IsAcceptableUserIDHandle);


                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                {
                    return new ResultBIO<List<object>>(list, err);
                }

                if (numUser != 0)
                {
                    IntPtr pTmpUser = pTmpUserIDs;

                    // One 1024-element array is reused for every batch, and its entries are added
                    // to the list before the next batch overwrites them.
                    BS2UserBlob[] userBlobs = new BS2UserBlob[numLimit];
                    for (uint i = 0; i < numUser; )
                    {
                        uint query = (uint)(numUser - i);
                        if (query > numLimit)
                            query = numLimit;

                        err = (BS2ErrorCode)API.BS2_GetUserDatas(sdkContext, deviceID, pTmpUser, query, userBlobs, 0xFFFF);

                        if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                        {
                            // On a batch error, the users read so far are returned together with
                            // the error code.
                            return new ResultBIO<List<object>>(list, err);
                        }

                        for (uint j = 0; j < query; j++)
                            list.Add(userBlobs[j]);

                        i += query;
                        // The ID list holds 32 bytes per user, so the pointer moves 32 × query
                        // bytes per batch.
                        pTmpUser = (IntPtr)((long)query * 32 + (long)pTmpUser);
                    }
                    API.BS2_ReleaseObject(pTmpUserIDs);

                }

                return new ResultBIO<List<object>>(list, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<List<object>>(new List<object>(), ex.Message, false);

            }
        }


        /// <summary>
        /// Remover um utilizador
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public ResultBIO<bool> RemoveUser(uint ID)
        {
            try
            {

                // The numeric ID is written as its decimal text, zero-padded to 32 bytes. Example:
                // 42 becomes the bytes of "42" followed by 30 zeros.
                byte[] id = new byte[32];
                byte[] idTmp = Encoding.UTF8.GetBytes(ID.ToString());
                

                IntPtr pIp = Marshal.AllocHGlobal(32);
                Array.Clear(id, 0, 32);
                Array.Copy(idTmp, 0, id, 0, idTmp.Length);

                Marshal.Copy(id, 0, pIp, 32);

                BS2ErrorCode err = (BS2ErrorCode)API.BS2_RemoveUser(this.sdkContext, deviceID, pIp, 1);
                Marshal.FreeHGlobal(pIp);

                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }


        public ResultBIO<bool> RemoveAllUser()
        {
            try
            {
                // Removes every user on the device.
                BS2ErrorCode err = (BS2ErrorCode)API.BS2_RemoveAllUser(this.sdkContext, deviceID);
                if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                    return new ResultBIO<bool>(false, err);

                return new ResultBIO<bool>(true, err);

            }
            catch (Exception ex)
            {
                return new ResultBIO<bool>(false, ex.Message, false);
            }
        }


        /// <summary>
        /// Obter Grupos de acesso
        /// </summary>
        /// <returns></returns>
        public ResultBIO<List<Int64>> GetAccessGroup()
        {
            // Returns only the group IDs: null together with the error code when the read fails,
            // and an empty list when the device has no groups.
            IntPtr pAccGroup = IntPtr.Zero;
            uint nAcc = 0;
            BS2ErrorCode err = BS2ErrorCode.BS_SDK_SUCCESS;
            err = (BS2ErrorCode)API.BS2_GetAllAccessGroup(sdkContext, deviceID, out pAccGroup, out nAcc);
            if (err != BS2ErrorCode.BS_SDK_SUCCESS)
                return new ResultBIO<List<Int64>>(null, err);

            List<Int64> accessGroupID = new List<Int64>();

            if (nAcc != 0)
            {
                IntPtr pTmpGroupIDs = pAccGroup;
                int nSize = Marshal.SizeOf(typeof(BS2AccessGroup));
                for (int i = 0; i < nAcc; i++)
                {
                    BS2AccessGroup grupo = (BS2AccessGroup)Marshal.PtrToStructure(pTmpGroupIDs, typeof(BS2AccessGroup));
                    pTmpGroupIDs = (IntPtr)((long)pTmpGroupIDs + nSize);

                    accessGroupID.Add(grupo.id);
                }

                // The SDK buffer is released only when groups came back.
                API.BS2_ReleaseObject(pAccGroup);
            }

            return new ResultBIO<List<Int64>>(accessGroupID, err);
        }



        public ResultBIO<bool> DoorOperator(List<int> doorIDs, bool open)
        {
            // Door IDs are packed as 32-bit integers, 4 bytes each. open chooses unlock, otherwise
            // lock, and the buffer is freed after the call.
            IntPtr buf = Marshal.AllocHGlobal(4 *  doorIDs.Count);
            IntPtr tmp = buf;
            foreach (var v in doorIDs)
            {
                uint id = (uint)v;
                Marshal.WriteInt32(tmp, (int)id);
                tmp = (IntPtr)((long)tmp + 4);
            }

            byte repeat = 4;
            BS2ErrorCode err;
            if (open)
                err = (BS2ErrorCode)API.BS2_UnlockDoor(sdkContext, deviceID, repeat, buf, (uint)doorIDs.Count);
            else
                err = (BS2ErrorCode)API.BS2_LockDoor(sdkContext, deviceID, repeat, buf, (uint)doorIDs.Count);

            Marshal.FreeHGlobal(buf);

            return new ResultBIO<bool>(err == BS2ErrorCode.BS_SDK_SUCCESS, err);
        }


    }
}
