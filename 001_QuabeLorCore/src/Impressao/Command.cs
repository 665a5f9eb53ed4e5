/*
 * Holds the ESC/POS bytes as char and string constants that are joined into printer strings. A
 * command is built as Esc_Scape or GS, then its letter string, then any parameter chars, so
 * Esc_Scape + Esc_At yields the two characters 27 and '@'.
 */
namespace QuabeLor.Core.Impressao
{
    /// <summary>
    /// ESC/POS bytes used by PrinterEscCommandsExtensions. ESC and GS are chars, so a command letter
    /// that follows them is a string (char + char would add up as numbers); the parameter bytes are chars.
    /// </summary>
    public static class Command
    {
        public const char Esc_Scape = (char)27;
        public const char GS = (char)29;

        public const string Esc_At = "@";
        public const string Esc_E = "E";
        public const string Esc_G = "G";
        public const string Esc_Sign = "-";
        public const string Esc_Ex = "!";
        public const string Esc_a = "a";
        public const string Esc_2 = "2";
        public const string Esc_3 = "3";
        public const string Esc_L = "L";
        public const string Esc_d = "d";
        public const string Esc_M = "M";
        public const string Esc_t = "t";
        public const string Esc_V = "V";
        public const string Esc_A = "A";
        public const string Esc_B = "B";
        public const string Esc_S = "S";
        public const string Esc_T = "T";
        public const string Esc_W = "W";
        public const string Esc_P = "P";
        public const string Esc_i = "i";
        public const string Esc_H = "H";
        public const string Esc_h = "h";
        public const string Esc_w = "w";
        public const string Esc_k = "k";

        public const char Esc_Space = ' ';
        public const char Esc_Tab = '\t';
        public const char New_Line = (char)10;
        public const char Carriage_Rtn = (char)13;
        public const char Formfeed = (char)12;

        /// <summary>
        /// Parameter values are chars so that they join a string as single bytes. Appending NumZero
        /// adds byte 0, whereas appending the int 0 would add the text character '0', which is 48.
        /// </summary>
        public const char NumZero = (char)0;
        public const char NumOne = (char)1;
        public const char NumQuatro = (char)4;
        /// <summary>
        /// Same value as New_Line: both are character 10.
        /// </summary>
        public const char NumLn10 = (char)10;
        public const char NumSeisDec = (char)16;
        public const char Dec32 = (char)32;
        /// <summary>
        /// Character 48, which is also the digit '0' as text.
        /// </summary>
        public const char NumQuatroOito = (char)48;
    }
}
