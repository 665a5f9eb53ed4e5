/*
 * Builds one display line from three fields and hands the text to SendLinhaEvent. Campo1 sits on
 * the left and Campo3 on the right, with Campo2 between them. When Campo2 fits in the width left
 * over, it is aligned and sent once. When it does not fit, a 500 ms timer scrolls it one character
 * per tick through a window of that width, until processarLinha runs again or Stop is called. All
 * three fields must be non-null before processarLinha, because every step reads their lengths.
 */
using System;
using QuabeLor.Core.Enums;
using System.Xml.Serialization;
using System.Timers;

namespace QuabeLor.Core.Hardware.Displays
{
    public class DisplaySerialLinha : IDisposable
    {

        #region Properties

        Timer timerScroll;


        public int TamanhoLinha { get; set; }

        public string Campo1 { get; set; }

        public string Campo2 { get; set; }

        public string Campo3 { get; set; }

        public int AlinhamentoCampo2 { get; set; }

        /// <summary>
        /// Start index of the Campo2 window; processarLinha resets it and each scroll step moves it
        /// forward by one.
        /// </summary>
        private int _posicaoActual = 0;

        #endregion


        public DisplaySerialLinha(int tamanhoLinha)
        {
            this.TamanhoLinha = tamanhoLinha;

            // Created stopped; processarLinha starts it only for a Campo2 too long to fit.
            timerScroll = new Timer(500);
            timerScroll.Elapsed += new ElapsedEventHandler(timerScroll_Elapsed);
        }


        /// <summary>
        /// Evento rios vai dsparar quando pretender enviar a linha formatada
        /// </summary>
        public event System.Action<string> SendLinhaEvent;

        /// <summary>
        /// True while the timer drives Campo2; alinhamento then pads the window on the right
        /// instead of applying the chosen alignment.
        /// </summary>
        private bool campo2isScrolling = false;

        /// <summary>
        /// Processa a linha, preenchendo a linha com a informacao dos campos 1, 2 e 3 
        /// </summary>
        public void processarLinha()
        {
            // Resetting state and stopping the timer first means new text always starts from its
            // first character and any earlier scroll ends.
            _posicaoActual = 0;
            campo2isScrolling = false;
            timerScroll.Stop();

            // Example: with width 20, Campo1 "2x" and an empty Campo3, the capacity is 17, so an
            // 18-character Campo2 scrolls.
            if (this.Campo2.Length > this.CapacidadeCampo2)
            {
                campo2isScrolling = true;
                // This branch sends nothing right away; the first scrolled frame appears after 500
                // ms.
                timerScroll.Start();
            }
            else
            {
                builAndSendString();
            }
        }

        private void timerScroll_Elapsed(object sender, ElapsedEventArgs e)
        {
            builAndSendString();
        }

        private void builAndSendString()
        {
            if (Campo1.Length == 0 && Campo2.Length == 0 && Campo3.Length == 0)
            {
                // All fields empty: a full line of spaces blanks the display line.
                string aux = "".PadLeft(this.TamanhoLinha);
                if (SendLinhaEvent != null)
                    SendLinhaEvent(aux);
            }
            else
            {
                string camp2 = alinhamento(scrollCampo2());

                string linha = "";
                // Fields are joined by single spaces, which CapacidadeCampo2 already subtracts, so
                // a padded Campo2 makes the line exactly TamanhoLinha long.
                if (Campo1.Length == 0)
                    linha = camp2;
                else
                    linha = Campo1 + " " + camp2;

                if (Campo3.Length > 0)
                    linha = linha + " " + Campo3;

                if (SendLinhaEvent != null)
                    SendLinhaEvent(linha);

            }
        }


        /// <summary>
        /// Width left for Campo2 after the other fields and one space for each non-empty one.
        /// Example: width 20, Campo1 "2x" and Campo3 "1.50" give 20 - 2 - 4 - 2 = 12.
        /// </summary>
        private int CapacidadeCampo2
        {
            get
            {
                if (this.Campo1.Length == 0 && this.Campo3.Length == 0)
                {
                    return this.TamanhoLinha;
                }
                else if (this.Campo1.Length == 0 || this.Campo3.Length == 0)
                {
                    return this.TamanhoLinha - this.Campo1.Length - this.Campo3.Length - 1;
                }
                else
                    return this.TamanhoLinha - this.Campo1.Length - this.Campo3.Length - 2;
            }
        }


        /// <summary>
        /// Returns up to CapacidadeCampo2 characters starting at _posicaoActual, then moves one
        /// step forward. Example: "ABCDEFGH" with capacity 5 gives ABCDE, BCDEF, CDEFG, DEFGH,
        /// EFGH, FGH, GH, H and an empty window, then restarts at ABCDE.
        /// </summary>
        private string scrollCampo2()
        {
            string scrollString = "";

            int restanteString = this.Campo2.Length - _posicaoActual;
            if (restanteString > CapacidadeCampo2)
            {
                scrollString = this.Campo2.Substring(_posicaoActual, CapacidadeCampo2);
            }
            else
            {
                scrollString = this.Campo2.Substring(_posicaoActual, restanteString);
            }

            // The reset happens on the call that returns the empty window, so one blank frame
            // separates each pass.
            if (_posicaoActual >= this.Campo2.Length)
            {
                _posicaoActual = 0;
            }
            else
            {
                _posicaoActual++;
            }
            return scrollString;
        }

        /// <summary>
        /// Obtem o alinhamento escolhido
        /// </summary>
        /// <param name="resultScroll"></param>
        /// <returns></returns>
        private string alinhamento(string resultScroll)
        {
            // Alignment applies only to non-scrolling text shorter than the capacity; an
            // AlinhamentoCampo2 value outside the three cases leaves it unpadded.
            if (resultScroll.Length < CapacidadeCampo2 && !campo2isScrolling)
            {
                switch ((AlignTipos)AlinhamentoCampo2)
                {
                    case AlignTipos.ESQUERDA:
                        return resultScroll.PadRight(CapacidadeCampo2);
                    case AlignTipos.CENTRADO:
                        // Centering: with capacity 20 and "ABCD", PadLeft(12) puts 8 spaces in
                        // front, then PadRight(20) adds 8 after.
                        return resultScroll.PadLeft((CapacidadeCampo2 + resultScroll.Length) / 2).PadRight(CapacidadeCampo2);
                    case AlignTipos.DIREITA:
                        return resultScroll.PadLeft(CapacidadeCampo2);
                    default:
                        return resultScroll;
                }
            }
            if (campo2isScrolling)
            {
                // Scrolling frames shrink toward the end of a pass, so they are right-padded to
                // keep the line the same length.
                return resultScroll.PadRight(CapacidadeCampo2);
            }
            else
            {
                return resultScroll;
            }
        }

        /// <summary>
        /// Stops scrolling only; the last frame stays on the display and the fields are kept.
        /// </summary>
        public void Stop()
        {
            if (timerScroll != null)
                timerScroll.Stop();
        }

        public void Dispose()
        {
            if (timerScroll != null)
                timerScroll.Stop();
        }
    }
}
