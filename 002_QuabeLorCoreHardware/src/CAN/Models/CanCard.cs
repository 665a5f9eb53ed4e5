/*
 * Base for one CAN board behind a converter: callers queue outgoing frames, the bus side feeds
 * received frames in, and two threads started by Start poll both lists every 10 ms. The send
 * thread takes the head frame and either sends and drops it, or sends it and blocks until a reply
 * of the same command type arrives or the timeout passes. The receive thread hands each other
 * typed frame to the subclass and drops untyped ones, leaving a pending reply alone through the
 * shared waiting flags. Subclasses supply typing, the wait decision and the handlers; Create picks
 * one by board type.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using QuabeLor.Core.Extensions;
using QuabeLor.Core.Enums;
using System.Collections.Generic;
using NLog;
using QuabeLor.Core.Hardware.CAN.Results;
using System.Threading;
using QuabeLor.Core.Hardware.CAN.Placas;
using QuabeLor.Core.Hardware.CAN.Enums;
using System.Linq;
using QuabeLor.Core.Hardware.CAN.Constants;
using QuabeLor.Core.Utils;
using Newtonsoft.Json;

namespace QuabeLor.Core.Hardware.CAN.Models
{
    public abstract class CanCard : IDisposable, ICanFrameToSend
    {
        protected NLog.Logger Log = LogManager.GetCurrentClassLogger();

        private bool threadListenFramesToSendRunnig = false; // run while true
        /// <summary>
        /// Outgoing queue shared by AddCommandToSend and the send thread, only touched through
        /// Locked; index 0 is both where frames are inserted and where the send thread reads, so
        /// the newest frame added is the next one sent.
        /// </summary>
        private List<CanFrame> FramesToSend;
        private bool threadListenFramesToReceiveRunnig = false; // run while true
        /// <summary>
        /// Incoming frames, newest at index 0 because FrameReceived inserts there; read by the
        /// receive thread, IsResponseReceived and WaitCommandResponse, always through Locked.
        /// </summary>
        private List<CanFrame> FramesReceived;

        private Thread ThreadListenFramesToSend;
        private Thread ThreadListenFramesToReceive;

        /// <summary>
        /// Must return Unknown for frames it cannot type, because the receive loop drops those; for
        /// a reply it must return the same value GetSendFrameType gives its request, or
        /// IsResponseReceived never matches and the wait runs to the timeout.
        /// </summary>
        protected abstract CommandTypes GetReceivedFrameType(CanFrame frame);

        protected abstract CommandTypes GetSendFrameType(CanFrame frame);

        /// <summary>
        /// When this returns true the send thread stays blocked in WaitCommandResponse, up to the
        /// timeout, before it looks at the next queued frame.
        /// </summary>
        protected abstract bool ShouldWaitResponse(CanFrame frameToSend, CommandTypes tipoComando); // dependendo do comando saber se é para esperar pela resposta

        /// <summary>
        /// Runs on the receive thread, outside the FramesReceived lock, once for each frame the
        /// receive loop takes out of the list.
        /// </summary>
        protected abstract void HandleMessageReceivedFromCard(CanFrame frameReceived, CommandTypes tipoFrameReceived); //usar o raise para comunicar

        /// <summary>
        /// Runs on the send thread after the request and its reply have been removed from both
        /// lists, while IsWaitingResponse is still true.
        /// </summary>
        protected abstract void HandleResponseReceived(CanFrame ResponseReceived, CommandTypes tipoFrameReceived);

        /// <summary>
        /// Runs on the send thread after the timeout, when both lists have already been emptied.
        /// </summary>
        protected abstract void HandleNoResponse(CanFrame frameSent);

        private object key = new object();

        /// <summary>
        /// Guards the two waiting fields below, written by the send thread and read by the receive
        /// thread on each pass.
        /// </summary>
        private object waitingResponseLock = new object();
        private bool _isWaitingResponse = false;
        private QuabeLor.Core.Hardware.CAN.Enums.CommandTypes _waitingResponseType = QuabeLor.Core.Hardware.CAN.Enums.CommandTypes.Unknown;
        private CanCard()
        {

        }

        /// <summary>
        /// Only stores the settings and creates the two lists, so frames can be queued or received
        /// before Start, but nothing is sent or handled until the threads run.
        /// </summary>
        public CanCard(CANConvComm canconvcomm, long dbid, int cardid, CanCardModes mode, TipoLeituraCartoes tlc, AcessoTipos sentido, CanCardTypes tipoCanCard, long pontoAcessoId, long refeitorioId) : this()
        {
            ID = dbid;
            CanConv = canconvcomm;
            CardID = cardid;
            Mode = mode;
            Tlc = tlc;
            ForcedSentido = sentido;
            TipoCanCard = tipoCanCard;
            PontoAcessID = pontoAcessoId;
            RefeitorioID = refeitorioId;

            FramesToSend = new List<CanFrame>();
            FramesReceived = new List<CanFrame>();
        }
        /// <summary>
        /// The tipo argument only chooses the subclass, while tipoCanCard is what the instance
        /// stores and logs; a board type without a case gives null, which the caller must check.
        /// </summary>
        public static CanCard Create(
            CANConvComm canconvcomm,
            long bdid, int cardid,
            CanCardTypes tipo,
            CanCardModes modo,
            TipoLeituraCartoes tlc,
            AcessoTipos sentido,
            CanCardTypes tipoCanCard,
            long pontoAcessoId,
            long refeitorioId
        )
        {
            switch (tipo)
            {
                case CanCardTypes.MXS_IP_V1:
                    return new CanCardMxs_V(canconvcomm, bdid, cardid, modo, tlc, sentido, tipoCanCard, pontoAcessoId, refeitorioId);
                case CanCardTypes.MXS_IP_V2: //  MXS_IP_3 com modelo 1B18
                    return new CanCardMxs3_1B18(canconvcomm, bdid, cardid, modo, tlc, sentido, tipoCanCard, pontoAcessoId, refeitorioId);
                case CanCardTypes.MXS_IP_K:
                    return new CanCardMxs_K(canconvcomm, bdid, cardid, modo, tlc, sentido, tipoCanCard, pontoAcessoId, refeitorioId);
                case CanCardTypes.MXS_IP_M20:
                    return new CanCardMxs_M20(canconvcomm, bdid, cardid, modo, tlc, sentido, tipoCanCard, pontoAcessoId, refeitorioId);
                default: return null;
            }
        }
        /// <summary>
        /// Each flag is set before its thread starts so the first loop check passes; every call
        /// creates and starts a new pair of threads over the same lists.
        /// </summary>
        public void Start()
        {
            Log.Debug($"{CanCardIdentification()}Starting");

            ThreadListenFramesToSend = new Thread(CheckMessageToSend);
            threadListenFramesToSendRunnig = true;
            ThreadListenFramesToSend.Start();
            ThreadListenFramesToReceive = new Thread(CheckMessageReceived);
            threadListenFramesToReceiveRunnig = true;
            ThreadListenFramesToReceive.Start();

            Log.Debug($"{CanCardIdentification()}Started");
        }

        /// <summary>
        /// Only clears the flags and does not join: each thread leaves after its current pass,
        /// which for the send thread can include a reply wait of up to WAIT_RESPONSE_TIMEOUT.
        /// Queued and received frames stay in their lists.
        /// </summary>
        public void Stop()
        {
            threadListenFramesToSendRunnig = false;
            threadListenFramesToReceiveRunnig = false;

            Log.Debug($"{CanCardIdentification()}Stopped");
        }

        /// <summary>
        /// Prefix for every log line of this board.
        /// </summary>
        protected string CanCardIdentification()
        {
            return $"CanCard with ID = {CardID.ToString()}({TipoCanCard.ToString()}): ";
        }
        public CANConvComm CanConv { get; private set; }

        public AcessoTipos ForcedSentido { get; private set; }

        public long ID { get; private set; }

        public int CardID { get; private set; }

        public long PontoAcessID { get; private set; }
        public long RefeitorioID { get; private set; }

        public CanCardModes Mode { get; private set; }

        public TipoLeituraCartoes Tlc { get; private set; }

        public CanCardTypes TipoCanCard { get; private set; }

        /// <summary>
        /// Pads day, month, hour and minute to two digits each and joins them, giving eight
        /// characters with no year or seconds.
        /// </summary>
        public string GetDTStr(DateTime dt)
        {
            var diaStr = dt.Day.ToString("00");
            var mesStr = dt.Month.ToString("00");
            var horaStr = dt.Hour.ToString("00");
            var minutoStr = dt.Minute.ToString("00");

            return diaStr + mesStr + horaStr + minutoStr;
        }

        /// <summary>
        /// Splits into high and low byte and hex-encodes each: 300 gives high 1 and low 44, so "01"
        /// + "2C" = "012C". Only 0 to 65535 gives four digits; parts outside 0 to 255 lose digits
        /// through HexL's empty default.
        /// </summary>
        public string HexW(int w)
        {
            var highByte = w / 256;
            var lowByte = w - (highByte * 256);

            return Hex(highByte) + Hex(lowByte);
        }

        /// <summary>
        /// Two upper-case hex digits for 0 to 255, e.g. 44 becomes 2 and 12, giving "2C"; from 256
        /// up the high digit exceeds 15 and HexL turns it into an empty string.
        /// </summary>
        public static string Hex(int b)
        {
            var i = b;

            var highDigit = i / 16;
            var lowDigit = i - highDigit * 16;

            return HexL(highDigit) + HexL(lowDigit);
        }

        /// <summary>
        /// Maps 0 to 15 to one upper-case hex digit; any other value yields an empty string rather
        /// than an error.
        /// </summary>
        private static string HexL(int b)
        {
            switch (b)
            {
                case 0: return "0";
                case 1: return "1";
                case 2: return "2";
                case 3: return "3";
                case 4: return "4";
                case 5: return "5";
                case 6: return "6";
                case 7: return "7";
                case 8: return "8";
                case 9: return "9";
                case 10: return "A";
                case 11: return "B";
                case 12: return "C";
                case 13: return "D";
                case 14: return "E";
                case 15: return "F";
                default: return "";
            }
        }

        #region Events

        public event Func<CanAccessRequest, Task<CanAccessRequestResult>> OnAccessRequest;

        /// <summary>
        /// Blocks the calling thread on the handler's task through .Result and returns null when
        /// nobody subscribed; with several subscribers only the last handler's task is waited on
        /// and returned.
        /// </summary>
        protected CanAccessRequestResult RaiseOnAccessRequest(CanAccessRequest accessRequest)
        {
            Log.Debug($"{CanCardIdentification()}RaiseOnAccessRequest");
            return OnAccessRequest?.Invoke(accessRequest).Result;
        }
        public event Func<CanAccessRequest, Task<CanAccessRequestResult>> OnRefeitorioRequest;

        /// <summary>
        /// Same blocking pattern as RaiseOnAccessRequest, for OnRefeitorioRequest.
        /// </summary>
        protected CanAccessRequestResult RaiseOnRefeitorioRequest(CanAccessRequest accessRequest)
        {
            Log.Debug($"{CanCardIdentification()}OnRefeitorioRequest");
            return OnRefeitorioRequest?.Invoke(accessRequest).Result;
        }
        public event Func<ModosPortas, CanCard, Task<bool>> OnDoorRequest;

        /// <summary>
        /// Fires without waiting: the returned task is dropped, so the calling thread goes on at
        /// once and the handler's bool result is not used.
        /// </summary>
        protected void RaiseOnDoorRequest(ModosPortas doorTipo)
        {
            Log.Debug($"{CanCardIdentification()}RaiseOnDoorRequest");
            OnDoorRequest?.Invoke(doorTipo, this);
        }
        public event Func<CanCard, Task<bool>> OnRexRequest;

        /// <summary>
        /// Same fire-and-forget call as RaiseOnDoorRequest, passing this board.
        /// </summary>
        protected void RaiseOnRexRequest()
        {
            Log.Debug($"{CanCardIdentification()}RaiseOnRexRequest");
            OnRexRequest?.Invoke(this);
        }
        public event Func<CanCard, Task<bool>> OnMasterRequest;

        protected void RaiseOnMasterRequest()
        {
            Log.Debug($"{CanCardIdentification()}RaiseOnMasterRequest");
            OnMasterRequest?.Invoke(this);
        }
        public event Func<CanCard, string, Task<bool>> OnVersaoReceived;

        protected void RaiseOnVersaoReceived(string versao)
        {
            Log.Debug($"{CanCardIdentification()}RaiseOnVersaoReceived");
            OnVersaoReceived?.Invoke(this, versao);
        }

        public event Func<CanCard, string, Task<bool>> OnResetUCReceived;

        /// <summary>
        /// The string is passed to subscribers as given, with the task not awaited.
        /// </summary>
        protected void RaiseOnResetUCReceived(string versao)
        {
            Log.Debug($"{CanCardIdentification()}RaiseOnResetUCReceived");
            OnResetUCReceived?.Invoke(this, versao);
        }
        #endregion

        /// <summary>
        /// Sends from the front of the list only. The frame is removed after it is sent, or, when a
        /// reply is expected, after the reply arrives or the timeout passes. The frame is taken
        /// under the FramesToSend lock and sent after releasing it, so AddCommandToSend never waits
        /// for the reply.
        /// </summary>
        internal void CheckMessageToSend()
        {
            // The frame is only peeked here; it stays at the head until SendRequestNoResponse or
            // WaitCommandResponse removes it by reference, so a frame inserted meanwhile does not
            // cause the wrong one to be removed.
            while (threadListenFramesToSendRunnig)
            {
                CanFrame currentFrame = null;
                FramesToSend.Locked(list =>
                {
                    if (list.Count > 0)
                        currentFrame = list.ElementAt(0);
                });
                if (currentFrame != null)
                {
                    QuabeLor.Core.Hardware.CAN.Enums.CommandTypes tipoFrame = GetSendFrameType(currentFrame);
                    if (ShouldWaitResponse(currentFrame, tipoFrame))
                    {
                        SendRequestWaitResponse(currentFrame, tipoFrame);
                    }
                    else
                    {
                        SendRequestNoResponse(currentFrame);
                    }
                }

                // Paces the loop to one pass per 10 ms, busy or idle.
                Thread.Sleep(10);
            }
        }

        internal void CheckMessageReceived()
        {
            while (threadListenFramesToReceiveRunnig)
            {
                List<CanFrame> framesToHandle = new List<CanFrame>();
                FramesReceived.Locked(list =>
                {
                    // Walking backward lets list.Remove run inside the loop without shifting
                    // entries not yet visited, and since index 0 holds the newest frame, the
                    // oldest is looked at first.
                    for (int i = list.Count - 1; i >= 0; i--)  // Alterado de if para for para check dos comandos
                    {
                        CanFrame frameReceived = list.ElementAt(i);
                        QuabeLor.Core.Hardware.CAN.Enums.CommandTypes tipoFrameReceived = GetReceivedFrameType(frameReceived);
                        if (tipoFrameReceived != QuabeLor.Core.Hardware.CAN.Enums.CommandTypes.Unknown)
                        {
                            // A frame of the awaited type stays in the list for
                            // IsResponseReceived. Any other type is taken out and handled below,
                            // after releasing the lock, as an unsolicited message from the board.
                            if (!IsWaitingResponse || (IsWaitingResponse && tipoFrameReceived != WaitingResponseType))
                            {
                                framesToHandle.Add(frameReceived);
                                list.Remove(frameReceived);
                            }
                        }
                        else
                        {
                            Log.Debug($"{CanCardIdentification()}CheckMessageReceived - Frame Unknown");
                            list.Remove(frameReceived);
                        }
                    }

                });
                // Handlers run after the lock is released, so a slow handler does not block
                // FrameReceived; the type is computed again for the call.
                foreach (CanFrame frameReceived in framesToHandle)
                    HandleMessageReceivedFromCard(frameReceived, GetReceivedFrameType(frameReceived));

                Thread.Sleep(10);
            }
        }
        /// <summary>
        /// Puts the frame where the send loop reads, so it goes out before frames already waiting.
        /// </summary>
        protected void AddCommandToSend(CanFrame frame)
        {
            FramesToSend.Locked(list => {
                list.Insert(0, frame);
            });
        }

        /// <summary>
        /// Entry point for the bus side; the log line calls ToString on the frame, so a null frame
        /// throws here.
        /// </summary>
        internal void FrameReceived(CanFrame frameReceived)
        {
            Log.Debug($"{CanCardIdentification()}FrameReceived - frameReceived= {frameReceived.ToString()}");
            FramesReceived.Locked(list => {
                list.Insert(0, frameReceived);
            });
        }

        /// <summary>
        /// Runs on the send thread and keeps it blocked until the reply arrives or the timeout
        /// passes.
        /// </summary>
        private void SendRequestWaitResponse(CanFrame frameToSend, QuabeLor.Core.Hardware.CAN.Enums.CommandTypes tipoFrameSent)
        {
            Log.Debug($"{CanCardIdentification()}SendRequestWaitResponse - frameToSend= {frameToSend.ToString()}");
            IsWaitingResponse = true;
            WaitingResponseType = tipoFrameSent;
            CanConv.SendCmd(frameToSend);
            WaitCommandResponse(frameToSend, tipoFrameSent);
        }

        /// <summary>
        /// Removal is by reference and follows SendCmd with no retry or result check.
        /// </summary>
        private void SendRequestNoResponse(CanFrame frameToSend)
        {
            Log.Debug($"{CanCardIdentification()}SendRequestNoResponse - frameToSend= {frameToSend.ToString()}");
            CanConv.SendCmd(frameToSend);

            FramesToSend.Locked(list => { 
                list.Remove(frameToSend);
            });

        }


        /// <summary>
        /// Each get and set takes waitingResponseLock on its own, so the receive loop's check of
        /// this and WaitingResponseType is two separate reads.
        /// </summary>
        public bool IsWaitingResponse
        {
            get { lock (waitingResponseLock) { return _isWaitingResponse; } }
            set { lock (waitingResponseLock) { _isWaitingResponse = value; } }
        }

        public QuabeLor.Core.Hardware.CAN.Enums.CommandTypes WaitingResponseType
        {
            get { lock (waitingResponseLock) { return _waitingResponseType; } }
            set { lock (waitingResponseLock) { _waitingResponseType = value; } }
        }


        /// <summary>
        /// The flags, set before the frame was sent, make the receive loop hold back the matching
        /// reply. Polls every 10 ms, so 2000 / 10 gives 200 tries, about 2 s.
        /// </summary>
        public void WaitCommandResponse(CanFrame frameSent, CommandTypes tipoFrameSent)
        {
            Log.Debug($"{CanCardIdentification()}WaitCommandResponse - frameSent= {frameSent.ToString()}");

            int waitInterval = 10;
            // A WAIT_RESPONSE_TIMEOUT below 10 gives 0 tries, so the loop never runs and the
            // no-response branch follows at once.
            int nrTimeout = (Constantes.WAIT_RESPONSE_TIMEOUT / waitInterval);
            int i = 0;
            CanFrame ResponseReceived = null;

            while (i < nrTimeout)
            {
                ResponseReceived = IsResponseReceived(frameSent);
                if (ResponseReceived == null)
                {
                    Thread.Sleep(waitInterval);
                    i++;
                }
                else
                {
                    break;
                }
            }
            // On success only the request and its reply are removed; on timeout both lists are
            // cleared, dropping every queued command and every received frame not yet handled,
            // before HandleNoResponse runs.
            if (ResponseReceived != null)
            {
                FramesToSend.Locked(list => { 
                    list.Remove(frameSent);
                });
                FramesReceived.Locked(list =>
                {
                    list.Remove(ResponseReceived);
                });

                CommandTypes tipoFrameReceived = GetReceivedFrameType(ResponseReceived);
                HandleResponseReceived(ResponseReceived, tipoFrameReceived);
            }
            else
            {
                FramesToSend.Locked(list => {
                    list.Clear();
                });
                FramesReceived.Locked(list =>
                {
                    list.Clear();
                });
                HandleNoResponse(frameSent);
            }

            // Flags are reset only after the handler returns, so during HandleResponseReceived or
            // HandleNoResponse the receive loop still holds back frames of the awaited type.
            IsWaitingResponse = false;
            WaitingResponseType = QuabeLor.Core.Hardware.CAN.Enums.CommandTypes.Unknown;
        }

        /// <summary>
        /// A reply matches on board ID and on command type alone, so any frame of that type from
        /// the board counts. The list is read under its lock, as the bus side inserts into it.
        /// </summary>
        private CanFrame IsResponseReceived(CanFrame frameSent)
        {
            CanFrame found = null;
            FramesReceived.Locked(list =>
            {
                // Scans from index 0, the newest frame, so the most recent matching frame is
                // returned.
                foreach (CanFrame item in list)
                {
                    if (item.CanCardID == frameSent.CanCardID && GetReceivedFrameType(item) == GetSendFrameType(frameSent))
                    {
                        found = item; //just Response is Accepted
                        break;
                    }
                }
            });
            return found;
        }


        /// <summary>
        /// Disposing only clears the loop flags through Stop; the threads are not joined.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        #region Funções

        public abstract CanFrame VersaoFW();

        public abstract CanFrame ResetUC();

        public abstract CanFrame EscritaE2Prom(string endH, string endL, string value);

        public abstract CanFrame LeituraE2Prom(string endH, string endL, string qtd);

        public abstract CanFrame DebugMode(bool liga);

        #endregion


        public abstract void SendVersaoFWRequest();

        public abstract void SendResetUCRequest();

        public abstract void SendEscritaE2PromRequest(string endH, string endL, string value);

        public abstract void SendLeituraE2PromRequest(string endH, string endL, string qtd);

        public abstract void SendDebugModeRequest(bool liga);

        public abstract void SendEntradasResponse(CanAccessRequestResult result);

        public abstract void SendMasterResponse();

        public abstract void SendREXResponse(string pinoRecebido);

        public abstract void SendPortasResponse(string dataRecebido);
    }
}
