/*
 * Writes each of the two display lines as a serial command. Each command is a three-byte prefix
 * that picks the line, then the text converted to the display's character range and cut or padded
 * to the line width, then a closing byte. Both line methods share one lock and one timestamp, so
 * consecutive sends to either line are at least 120 ms apart. The static helpers fold accented
 * Latin letters to plain ones and turn any other unsupported character into a space.
 */
using System;
using QuabeLor.Core.Utils;
using System.Threading;
using System.ComponentModel.Composition;

namespace QuabeLor.Core.Hardware.Displays
{
    /// <summary>
    /// Codigo especifico para o modelo CD5220
    /// </summary>
    [Export(typeof(IHardware))]
    public class CD5220_20 : DisplaySerial
    {

        #region Variables

        /// <summary>
        /// Separate from the base class lock, which is private there. It is held around a whole
        /// command so two line sends from these methods do not interleave their bytes.
        /// </summary>
        private object sendLock = new object();
        /// <summary>
        /// Shared by both lines: it marks when the last line send finished, whichever line it was.
        /// </summary>
        private DateTime _lastTimeLinhaSend = new DateTime();

        #endregion


        #region Constructor

        public CD5220_20()
        {
            // Counting from construction, a line send within 120 ms of creating the object is
            // delayed as well.
            _lastTimeLinhaSend = DateTime.Now;
        }
        #endregion


        #region Properties

        public override int Tipo
        {
            get
            {
                return (int)Core.Enums.HardwareTipos.CD5220_20;
            }
        }

        public override int TamanhoLinha
        {
            get
            {
                return 20;
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Envia linha
        /// </summary>
        /// <param name="linha">Comando a enviar</param>
        protected override void SendLinha1(string linha)
        {
            lock (sendLock)
            {
                // Example: if the previous send finished 45 ms ago, the thread sleeps 75 ms before
                // writing; at 120 ms or more it writes at once.
                double time = (DateTime.Now - _lastTimeLinhaSend).TotalMilliseconds;
                 
                if (time < 120)
                {
                    Thread.Sleep((int)(120 - time));
                }
                this.Send((byte)27);// 0x1b);
                this.Send((byte)81);//0x51
                this.Send((byte)65);//0x41
                // Non-empty text is cut or padded to exactly TamanhoLinha characters, so a shorter
                // line overwrites what a longer previous one left behind.
                this.Send(MyPOSStringConvert(linha, this.TamanhoLinha));
                this.Send((byte)13);//0x0d
                // Stamped after the last Send call returns, so the 120 ms gap is measured from the
                // end of this command.
                _lastTimeLinhaSend = DateTime.Now;
            }
        }

        /// <summary>
        /// Envia linha
        /// </summary>
        /// <param name="linha">Comando a enviar</param>
        protected override void SendLinha2(string linha)
        {
            lock (sendLock)
            {
                double time = (DateTime.Now - _lastTimeLinhaSend).TotalMilliseconds;

                if (time < 120)
                {
                    Thread.Sleep((int)(120 - time));
                }
                this.Send((byte)27);// 0x1b);
                this.Send((byte)81);//0x51
                this.Send((byte)66);//0x42
                this.Send(MyPOSStringConvert(linha, this.TamanhoLinha));
                this.Send((byte)13);//0x0d
                _lastTimeLinhaSend = DateTime.Now;
            }
        }

        /// <summary>
        /// Truncates first, then converts one character at a time; each input character yields one
        /// output character, so the padded result is exactly tamanho long. Example: "Café ñ" with
        /// tamanho 8 becomes "Cafe n" plus two spaces. Null or empty input returns an empty string
        /// without padding.
        /// </summary>
        protected static string MyPOSStringConvert(string src, int tamanho)
        {
            if (string.IsNullOrEmpty(src))
                return "";
            else
            {
                string dst = "";
                char ch;
                int len = src.Length;
                if (tamanho < len)
                    len = tamanho;
                for (int i = 0; i < len; i++)
                {
                    ch = MyPosCharConv(src[i]);
                    if (ch > 0)
                        dst += ch.ToString();
                }
                return dst.PadRight(tamanho, ' ');
            }
        }

        protected static char MyPosCharConv(char ch)
        {
            // Printable ASCII from space to tilde passes unchanged. The euro sign, ç, ñ and the
            // listed accented vowels fold to a plain letter of the same case. Anything else,
            // control characters included, becomes a space.
            if (ch >= ' ' && ch <= '~')
                return ch;
            else if (ch == '€')
                return 'E';
            else if (ch == 'ç')
                return 'c';
            else if (ch == 'Ç')
                return 'C';
            else if (ch == 'ñ')
                return 'n';
            else if (ch == 'Ñ')
                return 'N';
            else if (IsIn(ch, "áàãâä"))
                return 'a';
            else if (IsIn(ch, "ÁÀÃÂÄ"))
                return 'A';
            else if (IsIn(ch, "éèêë"))
                return 'e';
            else if (IsIn(ch, "ÉÈÊË"))
                return 'E';
            else if (IsIn(ch, "íìîï"))
                return 'i';
            else if (IsIn(ch, "ÍÌÎÏ"))
                return 'I';
            else if (IsIn(ch, "óòôõö"))
                return 'o';
            else if (IsIn(ch, "ÓÒÕÔÖ"))
                return 'O';
            else if (IsIn(ch, "úùûü"))
                return 'u';
            else if (IsIn(ch, "ÚÙÛÜ"))
                return 'U';
            else
                return ' ';
        }

        /// <summary>
        /// Membership test: true when ch occurs anywhere in s.
        /// </summary>
        protected static bool IsIn(char ch, string s)
        {
            return s.IndexOf(ch) >= 0;
        }

        #endregion

    }
}
