/* -*- Mode: csharp; c-file-style: "gnu" -*- */
using System;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Timers;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Utils;
using NLog;

namespace QuabeLor.Core.Hardware.CardReaders
{
    /// <summary>
    /// Leitor de cartão RD200 in Cash-Out
    /// </summary>
    [Export(typeof(IHardware))]
    public class RD200 : CardReader<string, SerialTransport>
    {
        /// <summary>
        /// Reads cards by polling a USB device through R200Api on a 100 ms timer instead of parsing
        /// serial data. Start and Stop switch the polling on and off. Each tick runs CheckCard,
        /// which connects to the device at Index, sends a four-byte command and reads up to 64
        /// bytes. A 16-byte reply becomes a hex card number, which RaiseNewCard gets only if the
        /// debouncer's Check returns true. The device is cleared and disconnected on every tick.
        /// </summary>
        MW_EasyPOD EasyPOD;
        uint dwResult;
        uint Index;



        CardDebouncer debouncer = new CardDebouncer(2000);

        private Logger Log = LogManager.GetCurrentClassLogger();

        #region Card In

        private Timer timerCheck = new System.Timers.Timer(100);
        /// <summary>
        /// Read in CheckCard's finally block, so a Stop that arrives during a poll keeps the timer
        /// from being restarted.
        /// </summary>
        bool Stopping = false;

        public RD200()
        {
            timerCheck.AutoReset = true;
            timerCheck.Elapsed += new ElapsedEventHandler(timerCheck_Elapsed);
        }

        

        void timerCheck_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            CheckCard();
        }

        public override void Start()
        {
            Stopping = false;
            timerCheck.Start();
        }

        public override void Stop()
        {
            Stopping = true;
            timerCheck.Stop();
        }

        /// <summary>
        /// Leitura não é feita via serial; o cartão é lido por CheckCard
        /// </summary>
        /// <param name="data">Dados recebidos da serial</param>
        /// <returns>Dados formatados</returns>
        public override string Parse(ref string data)
        {
            // Cards come from CheckCard, so serial data never produces a value here.
            return "";
        }

        public unsafe void CheckCard()
        {
            try
            {
                // The timer is halted for the duration of the poll and restarted in finally, so
                // the next poll begins only after this one ends.
                timerCheck.Stop();

                uint readResult;

                uint nReadLen;
                uint nWriteLen;
                uint nByteNums;

                byte[] chRead = new byte[64];
                byte[] chWrite = { 0x02, 0x02, 0x01, 0x01 };
                byte[] Version;

                Version = new byte[21];

                EasyPOD.VID = 0x0E62; //VID
                EasyPOD.PID = 0x0317; //PID
                Index = 1; //接第幾個POD，這方式可以用於接上多個POD
                nByteNums = 64;
                
                /**
                 * 聲明與DLL Function 聯繫的POD結構, 初始化POD
                 **/

                fixed (MW_EasyPOD* ptrEasyPOD = &EasyPOD)
                {
                    // The fixed block pins EasyPOD so the pointer stays valid across the native
                    // calls.
                    dwResult = R200Api.ConnectPOD(ptrEasyPOD, Index);  //如果成功返回0

                    if (dwResult == 0)
                    {
                        /**
                    * 設置POD1讀取超時與寫入超時時間
                    **/
                        EasyPOD.ReadTimeOut = 200;
                        EasyPOD.WriteTimeOut = 200;

                        dwResult = R200Api.WriteData(ptrEasyPOD, chWrite, 0x04, &nWriteLen);

                        /**
                         * 讀取數據
                         **/
                        readResult = R200Api.ReadData(ptrEasyPOD, chRead, nByteNums, &nReadLen);

                        if (nReadLen == 16)
                        {
                            // Skips the first 4 bytes and takes 12 of the following bytes as 24
                            // hex digits with the dashes removed, for example bytes 0A 1B 2C
                            // become "0A1B2C".
                            var dados = BitConverter.ToString(chRead, 4, (int)nReadLen).Replace("-", "").Substring(0, 24);

                            var t = "";
                            // Reverses the byte order two hex digits at a time: "0A1B2C" gives i=5
                            // "2C", i=3 "1B", i=1 "0A", so t is "2C1B0A".
                            for (var i = dados.Length - 1; i >= 0; i = i - 2)
                            {
                                t = t + dados[i - 1] + dados[i];
                            }

                            if(debouncer.Check(t))
                            {
                                RaiseNewCard(t);
                            }
                        }
                        /**
                        * 關閉POD1，清除POD1中的Buffer
                        **/
                        dwResult = R200Api.ClearPODBuffer(ptrEasyPOD);
                        // Disconnecting on every tick means the next tick must connect again
                        // through ConnectPOD.
                        dwResult = R200Api.DisconnectPOD(ptrEasyPOD);
                    }
                    else
                    {
                        Log.Debug("Not connected yet");
                    }
                }  
            }            
            finally
            {
                // Also runs when an API call throws, so one failed poll does not end polling.
                if (!Stopping)
                    timerCheck.Start();
            }
        }

        #endregion


        /// <summary>
        /// Método para retornar o tipo do hardware
        /// </summary>
        public override int Tipo
        {
            get { return 1014; }
        }
    }
}
