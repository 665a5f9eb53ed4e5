/*
 * Reads alert messages from a serial device at 115200 baud, 8 data bits, no parity and one stop
 * bit. Parse takes the text Parser.Frame returns for the '$' and '#' markers, removes carriage
 * returns and splits it on commas, and RaiseNewCard hands the result to NewAlert subscribers.
 */
using QuabeLor.Core.Utils;
using System;
using System.ComponentModel.Composition;
using System.IO.Ports;

namespace QuabeLor.Core.Hardware.Alerters
{
    [Export(typeof(IHardware))]
    public class Alerter : CardReaders.CardReader<string, SerialTransport>
    {
        public const char SOF = '$';
        public const char EOF = '#';

        [ServerMethod]
        public event Action<string> NewAlert;
        public Alerter()
        {
            Transport.Port.BaudRate = 115200;
            Transport.Port.DataBits = 8;
            Transport.Port.Parity = System.IO.Ports.Parity.None;
            Transport.Port.StopBits = System.IO.Ports.StopBits.One;
        }

        public override string Parse(ref string data)
        {
            var ret = Parser.Frame(SOF, EOF, ref data, true);
            ret = ret.Replace("\r", "");

            var strings = ret.Split(',');

            // Returns the third comma field, so 'A,B,C' yields 'C'; a frame with fewer than three
            // fields throws IndexOutOfRangeException.
            return strings[2];
        }

        protected override void RaiseNewCard(string card)
        {
            if (NewAlert != null)
                NewAlert(card);
        }

        public override int Tipo
        {
            get { return 9001; }
        }
    }
}
