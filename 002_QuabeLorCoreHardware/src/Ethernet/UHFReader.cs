/*
 * Drives a TCP UHF tag reader through the UHFReaderApi calls. Connect opens a handle and starts a
 * background thread that polls tag codes, hands each new one to CardRecived and, on approval,
 * pulses output 0. The same loop sends a heartbeat every four seconds and, when that fails,
 * Reconnect replaces the handle in place. bReadCodeState is the shared flag that keeps the loop
 * running; CloseConn clears it, and Disconect aborts the thread before closing.
 */
using System;
using System.Linq;

using System.Threading;
using NLog;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;

namespace QuabeLor.Core.Hardware.Ethernet
{
    public class UHFReader : IDisposable
    {
        private string Address;
        private int Port;
        public bool bInit;

        public event Func<CardEventData,UHFReader,bool> CardRecived;
        public event Action<TipoLog, UHFReader> InfoTerminal;

        public bool InitOk { get; set; }

        private Logger Log = LogManager.GetCurrentClassLogger();
        private readonly object SyncRoot = new object();
        private readonly object ClientLock = new object();
        public bool bConnState = false;
        public IntPtr pHandle = IntPtr.Zero;
        Thread readThread = null;
        /// <summary>
        /// Loop flag for ReadCards: set before each read command and cleared by CloseConn.
        /// </summary>
        private bool bReadCodeState = false;
        /// <summary>
        /// Selects the read mode used by both CReadCode and CRevCodeMsg (0 is EPC, 1 TID, 2 6B
        /// UID), so the two always agree.
        /// </summary>
        private int SAAT_CODE_TYPE = 0;
        /// <summary>
        /// Filled by each receive call and passed back to the read command, so after the first tag
        /// it holds the last reporting antenna.
        /// </summary>
        private byte sAntenna = 0;
        private int SAAT_READ_TYPE = 1;

        CardDebouncer debouncer = new CardDebouncer(30000L);

        public UHFReader(long id, string address, int port, long refAcessoPonto, AcessoTipos forcedSentido)
        {
            Address = address;
            Port = port;
            this.refAcessoPonto = refAcessoPonto;
            ID = id;
            ForcedSentido = forcedSentido;
        }

        public long ID { get; set; }
        public long refAcessoPonto { get; set; }
        public AcessoTipos ForcedSentido { get; set; }


        public void Connect()
        {
            try
            {
                // ClientLock serialises Connect calls; Reconnect runs on the read thread and does
                // not take this lock.
                lock (ClientLock)
                {
                    InitOk = UHFReaderApi.SAAT_TCPInit(out pHandle, Address, (int)Port);
                    if (InitOk) InitOk = UHFReaderApi.SAAT_Open(pHandle);

                    if (InitOk)
                    {
                        Log.Debug("Address:" + Address + "  Ligado");

                        // Set before CReadCode and the thread start, so the new ReadCards loop
                        // does not exit at once.
                        bReadCodeState = true;

                        if (!CReadCode())
                        {
                            Log.Debug("Failed to send read command!");
                            CloseConn();
                            InitOk = false;
                            return;
                        }

                        readThread = new Thread(new ThreadStart(ReadCards));
                        readThread.Start();
                    }
                    else
                        Log.Debug("Address:" + Address + " Não Ligado");
                }
        }
            catch (Exception ex)
            {
                Log.ErrorException(nameof(Connect), ex);
            }
        }

        public void ReadCards()
        {
            int nRet = 0;
            RevMsgStruct revMsg;
            revMsg = new RevMsgStruct();

            int lastHeartBeat = Environment.TickCount;

            while (bReadCodeState)
            {
                // Returns 1 when a tag message was read; otherwise the loop goes straight to the
                // heartbeat check.
                nRet = CRevCodeMsg(ref revMsg);
                if (nRet == 1)
                {
                    if (debouncer.Check(revMsg.sCodeData)) {
                        // Only codes of at least 24 hex characters (12 bytes) are reported,
                        // trimmed to the first 24. With several handlers attached, the last one's
                        // result decides permit.
                        if (this.CardRecived!=null && revMsg.sCodeData.Length>=24)
                        {  

                            bool permit = this.CardRecived(new CardEventData() { IDLeitor=(int)this.ID, Serial= revMsg.sCodeData.Substring(0, Math.Min(revMsg.sCodeData.Length, 24)), SN=1}, this);
                            if (permit)
                            {
                                // An approved card sets output 0 to 1, and Execute.WaitAndExecute
                                // with 1000 sets it back to 0.
                                UHFReaderApi.SAAT_IOOperate(pHandle, 0, 1);
                                Types.Execute.WaitAndExecute(1000, () =>
                                {
                                    UHFReaderApi.SAAT_IOOperate(pHandle, 0, 0);
                                });
                            }
                        }
                    }
                }

                //Send heartbeat - to prevent socket timeout
                if (Environment.TickCount - lastHeartBeat > 4000)
                {
                    // The elapsed time uses int arithmetic on TickCount, so the difference stays
                    // correct across its wrap. A failed heartbeat blocks here until Reconnect
                    // succeeds.
                    if (!UHFReaderApi.SAAT_HeartSend(pHandle))
                    {
                       Reconnect();
                    }

                    // Reset after every attempt, whether the heartbeat succeeded or a reconnect
                    // ran, so the next heartbeat is due 4000 ms later.
                    lastHeartBeat = Environment.TickCount;
                }
            }
        }

        public int CRevCodeMsg(ref RevMsgStruct revMsg)
        {
            Byte sRevCodeLength = (Byte)255;
            byte[] sRevCodeData = new Byte[255];
            string TemStr = "";
            int nRet = 0;
            try
            {
                switch (SAAT_CODE_TYPE)
                {
                    case 0:
                        // Each case fills sRevCodeData and its length; an exception from the call
                        // is swallowed and leaves nRet at 0.
                        nRet = UHFReaderApi.SAAT_6CRevEPCMsg(pHandle, out sAntenna, sRevCodeData, out sRevCodeLength);
                        break;
                    case 1:
                        nRet = UHFReaderApi.SAAT_6CRevTIDMsg(pHandle, out sAntenna, sRevCodeData, out sRevCodeLength);
                        break;
                    case 2:
                        nRet = UHFReaderApi.SAAT_6BRevUIDMsg(pHandle, out sAntenna, sRevCodeData, out sRevCodeLength);
                        break;
                }
            }
            catch { }
            
            if (nRet == 1)
            {
                // 0xFF is the initial length value; if it comes back unchanged, revMsg keeps its
                // previous contents.
                if (sRevCodeLength != (byte)0xFF)
                {
                    revMsg.nAntenna = sAntenna;
                    for (int i = 0; i < sRevCodeLength; i++)
                    {
                        // Bytes become uppercase hex pairs, so {0xE2, 0x00} gives "E200", and 12
                        // bytes give the 24 characters that ReadCards needs.
                        TemStr += sRevCodeData[i].ToString("X2");
                    }
                    revMsg.sCodeData = TemStr;
                    revMsg.nRepeatTime = 1;
                    revMsg.tBeginTime = DateTime.Now;
                    revMsg.tLastTime = DateTime.Now;
                }
            }

            return nRet;
        }

        private bool CloseConn()
        {
            // With no handle there is nothing to close, so this returns true without touching
            // bReadCodeState.
            if (pHandle == IntPtr.Zero)
            {
                return true;
            }

            // Clearing the flag ends ReadCards after its current pass; the handle is zeroed only
            // if the close succeeds.
            bReadCodeState = false;
            bool io = UHFReaderApi.SAAT_Close(pHandle);
            if (io)
            {
                pHandle = IntPtr.Zero;
            }
            return io;
        }

        /// <summary>
        /// Retries without delay until Init, Open and the read command all succeed, then returns so
        /// the calling ReadCards loop carries on with the new handle.
        /// </summary>
        private void Reconnect()
        {
            while (true)
            {
                CloseConn();

                bInit = false;
                bInit = UHFReaderApi.SAAT_TCPInit(out pHandle, Address, (int)Port);
                if (!bInit)
                {
                    InitOk = false;
                    continue;
                }

                bConnState = UHFReaderApi.SAAT_Open(pHandle);
                if (!bConnState)
                {
                    InitOk = false;
                    continue;
                }
                
                bReadCodeState = true;
                if (!CReadCode())
                {
                    continue;
                }

                InitOk = true;
                // bReadCodeState is set, so the calling ReadCards loop keeps running after this
                // returns.
                break;

            }
        }

        public bool CReadCode()
        {
            // nNum 3 is passed to the 6C reads; the 6B read takes no such argument. An unknown
            // mode returns false.
            byte nNum = 3;

            switch (SAAT_CODE_TYPE)
            {
                case 0:
                    return UHFReaderApi.SAAT_6CReadEPCCode(pHandle, sAntenna, (byte)SAAT_READ_TYPE, nNum);
                case 1:
                    return UHFReaderApi.SAAT_6CReadTIDCode(pHandle, sAntenna, (byte)SAAT_READ_TYPE, nNum);
                case 2:
                    return UHFReaderApi.SAAT_6BReadUIDCode(pHandle, sAntenna, (byte)SAAT_READ_TYPE);
            }
            return false;
        }

      
        public void Disconect()
        {
            try
            {
                InitOk = false;

                // The thread is aborted and joined before CloseConn, so no read or heartbeat uses
                // the handle while it closes.
                if (readThread != null)
                {
                    if (readThread.IsAlive)
                    {
                        readThread.Abort();
                        readThread.Join();
                    }
                }

                CloseConn();
                bInit = false;
                bConnState = false;
                this.Raise(InfoTerminal, TipoLog.Disconnect);
            }
            catch (Exception ex)
            {
                Log.ErrorException(nameof(Disconect), ex);
            }
        }

        private void Raise<T>(Action<T, UHFReader> ev, T par)
        {
            // ev is the delegate captured at the call, so handlers added during the raise are not
            // called this time.
            if (ev != null) ev(par, this);
        }

        public void Dispose()
        {
            // Disposing is the same as Disconect: the read thread stops, the handle closes and
            // InfoTerminal reports Disconnect.
            Disconect();
        }
    }
}
