/*
 * Base for two-line serial customer displays. It owns the serial transport and two
 * DisplaySerialLinha buffers, whose formatted output goes to the abstract SendLinha1 and
 * SendLinha2 that each model implements. It also owns a 5-second timer that alternates standby
 * screens. Start opens the port and begins the standby cycle; NewLinha1ToDisplay and
 * NewLinha2ToDisplay stop the cycle before writing, and DisplayGoToStandbyMode resumes it. The
 * Send overloads route every write through one lock around the transport.
 */
using System;
using System.Threading;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Hardware.Displays
{
    /// <summary>
    /// Objecto que representa um display serie. Sendo uma classe abstracta, 
    /// nao sao possiveis instancia directamente desta classe
    /// </summary>
    public abstract class DisplaySerial : IHardware, IDisposable
    {

        private DisplaySerialLinha _dispLinha1;
        private DisplaySerialLinha _dispLinha2;

        /// <summary>
        /// Standby toggle period in milliseconds. It is read only when the timer is created, so
        /// changing it later has no effect.
        /// </summary>
        private int _standbyIntervalToggle = 5000;

        private DateTime _lastDateTimeReceived = new DateTime();

        private SerialTransport st;

        private System.Timers.Timer _standbyTimer;

        /// <summary>
        /// Picks the next standby screen: 1 shows ParametroMsg over LicencaMsg; any other value
        /// shows LicencaMsg over the date and time, after which it flips back to 1.
        /// </summary>
        private int stanbyToggleMsgType = 1;


        public DisplaySerial()
        {
            st = new SerialTransport();
            st.Port.RtsEnable = true;

            // TamanhoLinha is virtual and is read here, during base construction, so the derived
            // override sets the width (19 for CD5220_19). An override that depended on fields set
            // in the derived constructor would not see them yet.
            _dispLinha1 = new DisplaySerialLinha(this.TamanhoLinha);
            _dispLinha2 = new DisplaySerialLinha(this.TamanhoLinha);

            // Each buffer raises its formatted text through SendLinhaEvent, and the model's
            // SendLinha1 or SendLinha2 turns that text into port bytes. When a line scrolls, these
            // handlers run on a timer thread.
            _dispLinha1.SendLinhaEvent += new Action<string>(SendLinha1);
            _dispLinha2.SendLinhaEvent += new Action<string>(SendLinha2);

            // Starts in standby, so the first client write stops the timer before drawing.
            IsInStandbyMode = true;

            // Created stopped; Start or GoToStandby starts it. System.Timers.Timer repeats by
            // default, so every 5-second tick switches the screen.
            _standbyTimer = new System.Timers.Timer(_standbyIntervalToggle);
            _standbyTimer.Elapsed += new System.Timers.ElapsedEventHandler(_standbyTimer_Elapsed);
        }

        public virtual int TamanhoLinha
        {
            get
            {
                return 20;
            }
        }

        public virtual int Tipo
        {
            get
            {
                return (int)Core.Enums.HardwareTipos.CD5220_20;
            }
        }

        public long ID { get; set; }

        public string PortName
        {
            get { return st.PortName; }
            set { st.PortName = value; }
        }

        public string CodigoAtivacao { get; set; }

        /// <summary>
        /// Estabelece a ligação ao dispositivo
        /// </summary>
        public void Start()
        {
            // The port is opened before the timer starts, so standby screens written on a tick
            // have an open port.
            Open();
            _lastDateTimeReceived = DateTime.Now;


            // Default standby texts; they replace any values set before Start.
            ParametroMsg = "GalmelioSIGE";
            LicencaMsg = "Galmelio+ ";

            if (_standbyTimer != null)
            {
                _standbyTimer.Start();
            }
        }

        /// <summary>
        /// Termina a ligação um dispositivo em concreto
        /// </summary>
        public void Stop()
        {
            Close();
            if (_standbyTimer != null)
                _standbyTimer.Stop();
        }

        protected void WriteLine1(string campo1, string campo2, int alinhamentoTipoCampo2, string campo3)
        {
            // Nulls become empty strings because DisplaySerialLinha reads Length on every field.
            campo1 = campo1 != null ? campo1 : "";
            campo2 = campo2 != null ? campo2 : "";
            campo3 = campo3 != null ? campo3 : "";
            _dispLinha1.Campo1 = campo1;
            _dispLinha1.Campo2 = campo2;
            _dispLinha1.Campo3 = campo3;
            _dispLinha1.AlinhamentoCampo2 = alinhamentoTipoCampo2;
            // Runs only after all four values are assigned; it resets scrolling and either sends
            // at once or starts the scroll timer.
            _dispLinha1.processarLinha();
        }

        protected void WriteLine2(string campo1, string campo2, int alinhamentoTipoCampo2, string campo3)
        {
            campo1 = campo1 != null ? campo1 : "";
            campo2 = campo2 != null ? campo2 : "";
            campo3 = campo3 != null ? campo3 : "";
            _dispLinha2.Campo1 = campo1;
            _dispLinha2.Campo2 = campo2;
            _dispLinha2.Campo3 = campo3;
            _dispLinha2.AlinhamentoCampo2 = alinhamentoTipoCampo2;
            _dispLinha2.processarLinha();
        }

        public bool IsInStandbyMode { get; set; }
        public string ParametroMsg { get; set; }
        public string LicencaMsg { get; set; }

        private void GoToStandby(string parametroMsg, string licenca, DateTime now)
        {
            IsInStandbyMode = true;
            _lastDateTimeReceived = now;
            ParametroMsg = parametroMsg;
            LicencaMsg = licenca;

            if (_standbyTimer != null)
            {
                // The first screen is drawn right away on a pool thread instead of after the first
                // 5-second interval.
                ThreadPool.QueueUserWorkItem(obj => ToogleStandbyMessages());
                _standbyTimer.Start();
            }
        }

        private void ToogleStandbyMessages()
        {
            switch (stanbyToggleMsgType)
            {
                case 1:
                    WriteLine1("", ParametroMsg, 0, "");
                    WriteLine2("", LicencaMsg, 0, "");
                    stanbyToggleMsgType = 2;
                    break;
                default:
                    DateTime dTime = DateTime.Now;
                    WriteLine1("", LicencaMsg, 0, "");
                    // Date in Campo1 and time in Campo2 with alignment 2, both formatted from the
                    // same DateTime.
                    WriteLine2(FormatUtils.Date(dTime), FormatUtils.Time(dTime), 2, "");
                    stanbyToggleMsgType = 1;
                    break;
            }
        }

        void _standbyTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a timer thread at each interval and switches to the other standby screen.
            ToogleStandbyMessages();
        }

        private void leaveStandbyMode()
        {
            // Only stops the timer; the last standby screen stays on the display until the
            // caller's write replaces it.
            IsInStandbyMode = false;
            if (_standbyTimer != null)
                _standbyTimer.Stop();
        }

        [ClientMethod]
        public void NewLinha1ToDisplay(string campo1, string campo2, int alinhamentoTipoCampo2, string campo3)
        {
            // Stopping the timer first means later ticks do not overwrite this line.
            if (this.IsInStandbyMode)
                leaveStandbyMode();
            this.WriteLine1(campo1, campo2, alinhamentoTipoCampo2, campo3);
        }

        [ClientMethod]
        public void NewLinha2ToDisplay(string campo1, string campo2, int alinhamentoTipoCampo2, string campo3)
        {
            if (this.IsInStandbyMode)
                leaveStandbyMode();
            this.WriteLine2(campo1, campo2, alinhamentoTipoCampo2, campo3);
        }

        [ClientMethod]
        public void DisplayGoToStandbyMode(string parametroMsg, string licenca, DateTime now)
        {
            // The now argument is recorded, but the date shown on standby still comes from
            // DateTime.Now.
            this.GoToStandby(parametroMsg, licenca, now);
        }

        abstract protected void SendLinha1(string linha);

        abstract protected void SendLinha2(string linha);

        public void Send(byte data)
        {
            // Keeps each transport call whole when lines are sent from timer threads and client
            // calls at the same time.
            lock (sendLock)
                st.Send(data);
        }

        public void Send(int data)
        {
            lock (sendLock)
                st.Send(data);
        }

        public void Send(string data)
        {
            lock (sendLock)
                st.Send(data);
        }

        public void Open()
        {
            st.Start();
        }

        public void Close()
        {
            st.Stop();
        }

        /// <summary>
        /// Guards the transport for the three Send overloads; because it is private, derived
        /// classes cannot take this lock.
        /// </summary>
        private object sendLock = new object();

        /// <summary>
        /// Stops the transport, both lines' scroll timers and the standby timer, in that order.
        /// </summary>
        public void Dispose()
        {
            if (this.st != null)
                this.st.Stop();

            if (_dispLinha1 != null)
                _dispLinha1.Stop();
            if (_dispLinha2 != null)
                _dispLinha2.Stop();
            if (_standbyTimer != null)
                _standbyTimer.Stop();
        }
    }
}
