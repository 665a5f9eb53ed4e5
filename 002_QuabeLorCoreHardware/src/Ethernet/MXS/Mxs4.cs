/*
 * Parses access frames in one MXS wire format into a Command and builds its fixed-length answer.
 * The direction comes from the frame's last character and the serial from the characters after the
 * first. Hex converts an integer to two hexadecimal digits through a digit lookup.
 */
using QuabeLor.Core.Enums;
using System;

namespace QuabeLor.Core.Hardware.Ethernet.MXS
{
    class Mxs4 : IMxs
    {
        public Command AccessMessageFromString(string msg, bool serial)
        {
            var tipo = AcessoTipos.Invalido;
            // The final character carries the direction: character value 1 gives Entrada, 9 gives
            // Saida, and anything else gives Invalido.
            switch (msg[msg.Length - 1])
            {
                case (char)1:
                    tipo = AcessoTipos.Entrada;
                    break;
                case (char)9:
                    tipo = AcessoTipos.Saida;
                    break;
                default:
                    tipo = AcessoTipos.Invalido;
                    break;
            }


            var pis = "";


            if (serial)
            {
                // Copies characters from index 1 up to, but not including, the second-to-last; for
                // a 6-character msg that is indices 1 to 3.
                for (int i = 1; i < msg.Length - 2; i++)
                    pis += msg[i].ToString();
            }
            else
            {
                // Each character's low byte becomes a two-digit decimal group, so value 5 gives
                // "05" and 12 gives "12"; values above 99 give three digits.
                for (int i = 1; i < msg.Length - 2; i++)
                    pis += ((byte)msg[i]).ToString("00");
            }

            var c = new Command();
            c.Tipo = tipo;
            c.Serial = pis;
            c.NeedAnswer = true;


            return c;
        }

        /// <summary>
        /// Retorna a representação do valor b em hexadecimal.
        /// </summary>
        /// <param name="b">Valor a ser representado em hex.</param>
        /// <returns>String que representa o valor b em hexadecimal.</returns>
        internal static string Hex(int b)
        {
            int Br;
            int x;
            int y;

            // Splits b into its high and low nibble: 171 gives x = 10 and y = 11, so "AB". Only 0
            // to 255 give two digits, since HexL returns an empty string outside 0 to 15.
            Br = b;
            x = ((Br - Br % 16) / 16);
            y = (Br - x * 16);

            return (HexL(x) + HexL(y));
        }
        private static string HexL(int b)
        {
            switch (b)
            {
                case 0: return ("0");
                case 1: return ("1");
                case 2: return ("2");
                case 3: return ("3");
                case 4: return ("4");
                case 5: return ("5");
                case 6: return ("6");
                case 7: return ("7");
                case 8: return ("8");
                case 9: return ("9");
                case 10: return ("A");
                case 11: return ("B");
                case 12: return ("C");
                case 13: return ("D");
                case 14: return ("E");
                case 15: return ("F");
            }
            return ("");
        }

        public string AccessAnswer(Command msg)
        {
            // The answer is twelve characters: 'A', the permit flag as 1 or 0, then ten zeros.
            return "A" + (msg.Permit ? "1" : "0") + "0000000000";
        }
    }
}
