using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Which reader of a door controller, and which way, a command is for.
    /// </summary>
    public class TerminalInfo
    {
        public int Leitor { get; set; }
        public AcessoTipos Sentido { get; set; }
    }
}
