/*
 * Keeps one biometric terminal connected over TCP through the device SDK and polls it on a
 * one-shot timer that re-arms itself after each pass. Connect validates the IP, opens the socket,
 * reads and re-applies the device ID, sets the clock, and only then starts polling. Each poll
 * pushes pending users from the server, reads the event log, and runs any user download or
 * fingerprint enrollment that callers queued through flags. Server data flows in and results flow
 * out through the public Func/Action events, so subscribers must be attached before connecting.
 * Handle, DeviceID and DeviceType are shared by every Commands instance created here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Timers;


namespace QuabeLor.Core.Hardware.Suprema.SDKv1
{
   public class SupremaDeviceV1 : IDisposable
    {
        private SdkInstance sdk;
        NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Events already delivered to the server, keyed by Event.GetKey(); getLog uses it to drop
        /// repeats from the overlapping read window.
        /// </summary>
        public Dictionary<string, Event> LogEvents { get; internal set; } = new Dictionary<string, Event>();

        /// <summary>
        /// -1 marks no open socket; it is reset on every connection or read failure and on
        /// Disconnect.
        /// </summary>
        private int Handle = -1;
        private uint DeviceID = 0;
        private int DeviceType = 0;
        Timer timerReconnect = new Timer();

        Timer timerPooling = null;
        /// <summary>
        /// Serialises poll passes so that a pass triggered while another is still running waits
        /// instead of interleaving SDK calls on the same handle.
        /// </summary>
        private readonly object poolingLock = new object();

        int cicloRefeicoes = 0;
        int cicloEstado = 0;


        /// <summary>
        /// These request fields are written by RegistarBiometria and LoadAllUser on the caller's
        /// thread and consumed inside the poll pass, so device work always runs on the polling
        /// thread.
        /// </summary>
        private bool _readFingerprint = false;
        private long _utilizadorID = 0;
        private int _dedos = 0;
        private string _posto = "";
        private bool _lerUtilizadores = false;
        private List<UserFingerprint> _usersDataBase = new List<UserFingerprint>();

        public event Func<SupremaModel, bool, DateTime, long, bool, bool> OnAtualizaEstado;
        public event Func<SupremaModel, List<UserBlob>> OnGetUtilizadoresTodos;
        public event Func<SupremaModel, List<UserBlob>> OnGetUsers;
        public event Func<SupremaModel, List<TerminalTransferResult>, bool> OnGetUsersResult;
        public event Func<SupremaModel, string, Tuple<bool, UserBlob>> OnVerificaUtilizador;
        public event Func<SupremaModel, byte[], Tuple<bool, UserBlob>> OnIdentificaUtilizador;
        public event Func<SupremaModel, List<Event>, bool> OnEvento;
        public event Func<long, byte[], int, bool> OnSaveFingerPrint;
        public event Action<string, int, int> OnDedoLido;

        private uint lastEventId = 0;

        public SupremaDeviceV1(SupremaModel terminal)
        {
            sdk = SdkManager.Instance;
            this.Terminal = terminal;
            // One-shot 60 second retry; each failed attempt restarts it, so retries continue once
            // a minute until a connection succeeds.
            timerReconnect = new Timer(60 * 1000);
            timerReconnect.Elapsed += TimerReconnect_Elapsed;
            timerReconnect.AutoReset = false;
        }

        public SupremaModel Terminal { get; set; }

        /// <summary>
        /// Returns true even when the first attempt fails, because the retry timer then takes over.
        /// </summary>
        public bool Connect()
        {
            if (!ConnectViaIP())
                timerReconnect.Start();
            return true;
        }

        private bool ConnectViaIP()
        {
            Log.Info($"Suprema V1 | A ligar ao {this.Terminal.IP}");
            IPAddress ipad;
            if (!IPAddress.TryParse(this.Terminal.IP, out ipad))
            {
                Console.WriteLine("Invalid ip : " + Terminal.IP);
                return false;
            }
            // The port is cast to short, so a port above 32767 does not keep its value in this
            // call.
            BS_RET_CODE ret = (BS_RET_CODE)sdk.BS_OpenSocket(Terminal.IP, (short)Terminal.Porto, ref Handle);
            if (ret != BS_RET_CODE.BS_SUCCESS)
            {
                Handle = -1;
                Log.Warn($"Suprema V1 | Falha na ligação ao terminal {Terminal.IP} > {ret}");
                return false;
            }
            // The ID read from the device is written straight back with BS_SetDeviceID, which must
            // succeed before any Commands call is made.
            ret = (BS_RET_CODE)sdk.BS_GetDeviceID(Handle, ref DeviceID, ref DeviceType);
            if (ret != BS_RET_CODE.BS_SUCCESS)
            {
                Log.Warn($"Suprema V1 | Falha a obter DeviceID  {Terminal.IP} > {ret}");
                return false;
            }

            ret = (BS_RET_CODE)sdk.BS_SetDeviceID(Handle, DeviceID, DeviceType);
            if (ret != BS_RET_CODE.BS_SUCCESS)
            {
                Log.Warn($"Suprema V1 | Falha ao obter DeviceID do terminal {Terminal.IP} > {ret}");
                return false;
            }

            var c = new Commands(sdk, Handle, DeviceID, DeviceType);
            var rt = c.SetTime(DateTime.Now);
            if (!rt.Ok)
            {
                Log.Warn($"Suprema V1 | Falha a atualizar data/hora do terminal {Terminal.IP} > {rt.Retorno}");
                return false;
            }

            Log.Info($"Suprema V1 | Ligado ao {Terminal.IP}");

            // The polling timer is only created after every connection step succeeds; AutoReset
            // false plus the Start at the end of the handler gives one-second gaps between passes
            // rather than a fixed rate.
            timerPooling = new Timer(1000);
            timerPooling.Elapsed -= TimerPooling_Elapsed;
            timerPooling.Elapsed += TimerPooling_Elapsed;
            timerPooling.AutoReset = false;
            timerPooling.Start();

            return true;
        }

        private void TimerReconnect_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!ConnectViaIP())
                timerReconnect.Start();

        }

        private void TimerPooling_Elapsed(object sender, ElapsedEventArgs e)
        {
            Log.Trace($"Suprema V1 | Timmer Pooling do do terminal  {Terminal.IP}");
            lock (poolingLock)
            {
            try
            {
                // ***********************
                // Transferir utilizadores do servidor para o terminal
                // ***********************

                List<UserBlob> users = OnGetUsers(Terminal);
                Log.Debug($"{Terminal.IP} | Numero de utilizadores: {users.Count}");
                List<TerminalTransferResult> TerminalTransferResults = new List<TerminalTransferResult>();
                foreach (var user in users)
                {
                    var c = new Commands(sdk, Handle, DeviceID, DeviceType);
                    var rt = c.EnrollUser(user);
                    TerminalTransferResults.Add(new TerminalTransferResult { TerminalTransferID = user.bioTerminalTransferID, UtilizadorID = user.utilizadorID, Ok = rt.Ok, Info = rt.Retorno });
                }
                if (TerminalTransferResults.Count > 0)
                    OnGetUsersResult(Terminal, TerminalTransferResults);

                // ***********************
                // Ler Log do terminal
                // ***********************

                getLog();


                if (_lerUtilizadores)
                {
                    // Each flag is cleared only after its call returns, so an exception leaves the
                    // flag set and the same request runs again on the next pass.
                    GetAllUsers(_usersDataBase);
                    _lerUtilizadores = false;
                }


                if (_readFingerprint)
                {
                    RegistarFingerprints(_utilizadorID, _dedos, _posto);
                    _readFingerprint = false;
                }

            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            // Runs after the catch, so polling continues after errors, including after getLog has
            // dropped the handle and started the reconnect timer.
            timerPooling.Start();
            }
        }
        /// <summary>
        /// Returns how many events reached the server in this pass.
        /// </summary>
        private int getLog()
        {
            DateTime ultimaLeitura = Terminal.LastEventTime;

            var c = new Commands(sdk, Handle, DeviceID, DeviceType);
            // The read window starts 90 minutes before the last delivered event, so events that
            // arrive late on the device are still picked up; the overlap is removed below through
            // LogEvents.
            var rt = c.ReadEventLog(Terminal.LastEventTime.AddMinutes(-90), DateTime.Now);
            if (!rt.Ok)
            {
                Log.Warn($"Suprema V1 | Falha a obter eventos do terminal {Terminal.IP} > {rt.Retorno}");
                // A failed read is treated as a lost connection: the handle is dropped and a
                // reconnect attempt is scheduled.
                Handle = -1;
                timerReconnect.Start();
                return 0;
            }

            List<Event> events = rt.Dados;

            Log.Trace($"{Terminal.IP} | Quantidade de eventos lidos : {events.Count}");

            if (events.Count > 0)
            {
                events.RemoveAll(o => {
                    return LogEvents.ContainsKey(o.GetKey());
                });
                 events = events.OrderBy(o => o.Time).ToList();

                int loop = 0;
                // Passa para o Servidor em packets com o número máximo de 10 eventos
                while (events.Count > 0)
                {
                    int take = Math.Min(10, events.Count);
                    var eventsPollingTime = events.Take(take).ToList();

                    bool OK = OnEvento(Terminal, eventsPollingTime);
                    if (!OK)
                    {
                        // houve falha a comunicar com servidor... vamos voltar a ler
                        return loop;
                    }
                    // Se conseguiu comunicar com o servidior remove os packs que efectou
                    foreach (var log in eventsPollingTime.OrderBy(o => o.Time))
                    {

                        Log.Trace($"{Terminal.IP} |  {Newtonsoft.Json.JsonConvert.SerializeObject(log)}");
                        if (!LogEvents.ContainsKey(log.GetKey()))
                            LogEvents.Add(log.GetKey(), log);
                        // Events are ordered by time, so after the loop this holds the newest time
                        // in the batch.
                        ultimaLeitura = log.Time;
                    }

                    // LastEventTime moves forward only after the server accepts a batch, which
                    // keeps unsent events inside the next read window.
                    Terminal.LastEventTime = ultimaLeitura;
                    loop += take;
                    events.RemoveRange(0, take);

                }
                Log.Trace($"{Terminal.IP} | Quantidade de eventos comunicados ao servidor : {loop}");
                return loop;
            }
            return 0;
        }

        /// <summary>
        /// Compares the fingerprints stored on the device with userFingerprints and sends any that
        /// differ to OnSaveFingerPrint; the return value is always 0.
        /// </summary>
        private int GetAllUsers(List<UserFingerprint> userFingerprints)
        {
            var c = new Commands(sdk, Handle, DeviceID, DeviceType);
            var rt = c.GetAllUsers((UserBlobs) =>
            {
                Log.Trace($"{Terminal.IP} | Quantidade de utilizadores lidos : {UserBlobs.Count}");
                foreach (UserBlob item in UserBlobs)
                {
                    // Only users with one or two fingerprints are compared; any other count is
                    // skipped.
                    if (item.fingerprints == null || item.fingerprints.Count == 0 || item.fingerprints.Count > 2)
                        continue;

                    UserFingerprint utilizador = userFingerprints.Find(o => o.V1UserID == item.v1UserID);
                    // A match whose utilizadorID is 0 is treated as a user that is missing from
                    // the database.
                    if (utilizador.utilizadorID == 0)
                    {
                        Log.Trace($"{Terminal.IP} | Utilizador não existe na Base de dados UserID : {item.v1UserID}");
                        continue;
                    }

                    // verifica se tem a impressão digital correcta
                    if (utilizador.fingerprints != null && utilizador.fingerprints.Count == item.fingerprints.Count && utilizador.fingerprints[0].SequenceEqual(item.fingerprints[0].data))
                    {
                        if (utilizador.fingerprints.Count == 1 || utilizador.fingerprints[1].SequenceEqual(item.fingerprints[1].data))
                            // Utilizador tem impressão válida
                            continue;
                    }

                    // Atualizar a base de dados com a nova impressão digital
                    byte[] buffer = new byte[384 * item.fingerprints.Count * 2];
                    for (int ix = 0; ix < item.fingerprints.Count; ix++)
                    {
                        Buffer.BlockCopy(item.fingerprints[ix].data, 0, buffer, ix * 384 * 2, 384 * 2);
                    }

                    Log.Trace($"{Terminal.IP} | Atualizar a impressão digital do UtilizadorID : {utilizador.utilizadorID}");
                    OnSaveFingerPrint(utilizador.utilizadorID, buffer, item.fingerprints.Count);
                }
            });

            // On failure the connection is closed and the handle dropped; unlike getLog, no
            // reconnect is scheduled here.
            if (!rt.Ok)
            {
                c.DisConnect();
                Handle = -1;
                return 0;
            }

          
            return 0;




        }

        /// <summary>
        /// Enrolls a user by scanning each finger twice on the terminal, reporting progress steps 0
        /// to 4 through OnDedoLido, and saving the combined templates.
        /// </summary>
        private void RegistarFingerprints(long utilizadorID, int dedos, string posto)
        {
            // Layout of 384-byte templates: finger 1 at offsets 0 and 384, finger 2 at offsets 768
            // and 1152.
            byte[] buffer = new byte[768 * dedos];
            var c = new Commands(sdk, Handle, DeviceID, DeviceType);

            Log.Debug($"{Terminal.IP} | Registar impressão digital do utilizador: {utilizadorID} > dedo 1");
            OnDedoLido(posto, 0, 0);

            // Digital 1° vez do dedo 0
            var rt = ObterImpressaoDigital(posto);
            // Any scan that fails after its retries ends enrollment without saving, so a partial
            // buffer never reaches OnSaveFingerPrint.
            if (!rt.Ok)
                return;

            byte[] template = rt.Dados;
            Buffer.BlockCopy(template, 0, buffer, 0, 384);


            // Digital 2° vez do dedo 0
            Log.Debug($"{Terminal.IP} | Registar impressão digital do utilizador: {utilizadorID} > dedo 1 - segunda vez");
            OnDedoLido(posto, 1, 0);
            rt = ObterImpressaoDigital(posto);
            if (!rt.Ok)
                return;

            template = rt.Dados;

            Buffer.BlockCopy(template, 0, buffer, 384, 384);


            // Any value other than 1 takes the two-finger path.
            if (dedos == 1)
            {
                // registo do dedo 0 terminado OK
                OnDedoLido(posto, 2, 0);

                OnSaveFingerPrint(utilizadorID, buffer, dedos);
            }
            else
            {
                Log.Debug($"{Terminal.IP} | Registar impressão digital do utilizador: {utilizadorID} > dedo 2");
                OnDedoLido(posto, 2, 0);

                // Digital 1° vez do dedo 1
                rt = ObterImpressaoDigital(posto);
                if (!rt.Ok)
                    return;
                template = rt.Dados;
                Buffer.BlockCopy(template, 0, buffer, 768, 384);



                // Digital 2° vez do dedo 1
                Log.Debug($"{Terminal.IP} | Registar impressão digital do utilizador: {utilizadorID} > dedo 2 - segunda vez");
                OnDedoLido(posto, 3, 0);
                rt = ObterImpressaoDigital(posto);
                if (!rt.Ok)
                    return;
                template = rt.Dados;
                Buffer.BlockCopy(template, 0, buffer, 1152, 384);

                // registo do dedo 1 terminado OK
                OnDedoLido(posto, 4, 0);
                OnSaveFingerPrint(utilizadorID, buffer, dedos);
            }




        }

        /// <summary>
        /// Tries ScanTemplate up to three times, signalling code 21 before each retry and code 22
        /// after the final failure; it returns the last result either way.
        /// </summary>
        private ResultBIO<byte[]> ObterImpressaoDigital(string posto)
        {
            var c = new Commands(sdk, Handle, DeviceID, DeviceType);

            var read = c.ScanTemplate();
            if (read.Ok)
                return read;

            OnDedoLido(posto, 99, 21);
            read = c.ScanTemplate();
            if (read.Ok)
                return read;

            OnDedoLido(posto, 99, 21);
            read = c.ScanTemplate();
            if (!read.Ok)
            {
                Log.Warn($"{Terminal.IP} | Registar impressão digital: {read.Retorno}");
                OnDedoLido(posto, 99, 22);
                return read;
            }
            return read;
        }

        /// <summary>
        /// Only queues the request; the scans run during the next poll pass, and a second call
        /// before then overwrites the first.
        /// </summary>
        public void RegistarBiometria(long utilizadorID, int dedos, string posto)
        {
            _utilizadorID = utilizadorID;
            _dedos = dedos;
            _readFingerprint = true;
            _posto = posto;
        }

        /// <summary>
        /// Reads a card through the current handle, outside poolingLock; utilizadorID is not passed
        /// to the device.
        /// </summary>
        public ResultBIO<uint> ReadCardID(long utilizadorID)
        {
            var c = new Commands(sdk, Handle, DeviceID, DeviceType);
            return c.ReadCardID();
        }

        /// <summary>
        /// Keeps a reference to the list instead of a copy, and the comparison runs on the next
        /// poll pass.
        /// </summary>
        public void LoadAllUser(List<UserFingerprint> usersDataBase)
        {
            _usersDataBase = usersDataBase;
            _lerUtilizadores = true;
        }

        /// <summary>
        /// Same enrollment as the poll pass, but it runs synchronously on the caller's thread and
        /// does not take poolingLock.
        /// </summary>
        public List<TerminalTransferResult> UpdateUsers(List<UserBlob> users)
        {
            List<TerminalTransferResult> terminalTransfers = new List<TerminalTransferResult>();

            foreach (var user in users)
            {
                var c = new Commands(sdk, Handle, DeviceID, DeviceType);
                var rt = c.EnrollUser(user);
                terminalTransfers.Add(new TerminalTransferResult { TerminalTransferID = user.bioTerminalTransferID, UtilizadorID = user.utilizadorID, Ok = rt.Ok, Info = rt.Retorno });
            }
            return terminalTransfers;
        }


        /// <summary>
        /// Both timers are stopped before the socket is closed, so no retry or poll starts on the
        /// closed handle.
        /// </summary>
        public void Disconnect()
        {
            timerReconnect.Stop();
            timerPooling?.Stop();
            new Commands(sdk, Handle, DeviceID, DeviceType).DisConnect();
            Handle = -1;
        }


        #region IDisposable Support
        /// <summary>
        /// Calls Disconnect first so that both timers are stopped before they are disposed.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
            timerReconnect.Dispose();
            timerPooling?.Dispose();
        }
        #endregion
    }

}
