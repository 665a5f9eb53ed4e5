/*
 * Base for card readers that pair a transport of type T with parsing done by the subclass. The
 * constructor creates the transport, makes this reader its parser and subscribes to its frames, so
 * each frame it raises reaches RaiseNewCard and goes to NewCard subscribers with the
 * ContainsSerial flag. Start and Stop forward to the transport and turn any exception into a
 * logged error sent through LogErrorInServer instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuabeLor.Core.Hardware.CardReaders
{
    public abstract class CardReader<J, T> : IFrameParser<J>, IHardware where T : Transport<J>, new()
        where J : IEnumerable
    {
        private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        public CardReader()
        {
            Transport = new T();
            Transport.NewFrame += RaiseNewCard;
            Transport.Parser = this;
        }
        #region Interface

        [ServerMethod]
        public event Action<J, bool> NewCard;

        [ServerMethod]
        public event Action<string> LogErrorInServer;

        #endregion

        public virtual void Start()
        {
            try
            {
                // Failures are not rethrown, so callers learn of a failed start only through
                // LogErrorInServer and the log.
                Transport.Start();
                Log.Debug("CardReader Started", LogString());
            }
            catch (Exception ex)
            {
                RaiseError("Start:" + ex.Message);
            }
        }

        public virtual void Stop()
        {
            try
            {
                Transport.Stop();
            }
            catch (Exception ex)
            {
                RaiseError("Stop:" + ex.Message);
            }
        }

        public abstract J Parse(ref J data);

        protected virtual void RaiseNewCard(J card)
        {
            // With no subscriber, the card is neither logged nor delivered.
            if (NewCard != null)
            {
                Log.Debug("CardReader RaiseNewCard -> card=" + card.ToString() + ", ContainsSerial=" + ContainsSerial.ToString(), LogString());
                NewCard(card, ContainsSerial);
            }
        }

        protected void RaiseError(string val)
        {
            Log.Error(val);
            if (LogErrorInServer != null)
                LogErrorInServer(val);
        }

        protected T Transport { get; private set; }
        #region Properties

        public string PortName
        {
            get { return Transport.PortName; }
            set { Transport.PortName = value; }
        }

        public string CodigoAtivacao { get; set; }
        public string LogString()
        {
            return "Port" + PortName + ", Tipo=" + Tipo.ToString();
        }
        public abstract int Tipo { get; }

        /// <summary>
        /// Defaults to true; the value is sent as the second argument of NewCard for each card.
        /// </summary>
        public virtual bool ContainsSerial
        {
            get { return true; }
        }

        #endregion

        public long ID { get; set; }
    }
}
