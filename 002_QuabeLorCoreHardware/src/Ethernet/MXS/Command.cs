/*
 * Holds one access event or request from an MXS controller: its reader location, direction,
 * serial, time and permit decision, filled by the parsers and read back when building answers.
 */
using System;
using System.Net.Sockets;
using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Hardware.Ethernet.MXS
{
    public class Command
    {
        public string Comando { get; set; }

        public AccessLocal Local { get; set; }

        public AcessoTipos Tipo { get; set; }


        public string Serial { get; set; }

        public string Data { get; set; }

        public bool NeedAnswer { get; set; }

        public DateTime Hora { get; set; }

        public bool Permit { get; set; }

        public bool IsMaster()
        {
            return Tipo.ToString().ToUpper() == "M";
        }
    }
}
