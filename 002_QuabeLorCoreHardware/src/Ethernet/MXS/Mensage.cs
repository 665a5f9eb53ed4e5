/*
 * Builds and parses messages made of an index character, a three-character type, a two-digit
 * length and a payload. ToString wraps them in % and ?, while FromString reads fields from the
 * very first character.
 */
using System;
using System.Linq;

using NLog;

namespace QuabeLor.Core.Hardware.Ethernet.MXS
{
    public class Mensage
    {
        #region Properties

        public string Index { get; set; }
        public string Tipo { get; set; }
        public string Len { get; set; }
        public string Msg { get; set; }
        public string Cmd { get; set; }

        #endregion

        #region Contructors

        public Mensage()
        {
            this.Tipo = "";
            this.Len = "";
            this.Msg = "";
            this.Cmd = "";
        }

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Example: "1MXS05hello" gives Index "1", Tipo "MXS", Len "05" and Msg "hello". Text
        /// shorter than six characters throws, and Cmd stays empty.
        /// </summary>
        public static Mensage FromString(string msg)
        {
            return new Mensage
            {
                Index = msg[0].ToString(),
                Tipo = msg.Substring(1, 3),
                Len = msg.Substring(4, 2),
                Msg = msg.Length > (6) ? msg.Substring(6, msg.Length - 6) : ""
            };
        }

        public bool IsResponseTo(Mensage msg)
        {
            // Matches on Index and Len only; Tipo and payload are ignored.
            return msg.Index == this.Index && msg.Len == this.Len;
        }

        public Mensage MakeAck()
        {
            // Keeps the original Len, so the ack's ToString writes that length even though Msg is
            // empty.
            return new Mensage { Index = this.Index, Tipo = "MXS", Msg = "", Len = this.Len };
        }

        #endregion

        #region Overriden Methods

        public override string ToString()
        {
            string retorno = "";

            retorno += "%";
            retorno += Index;
            retorno += this.Tipo;
            // An empty Len is computed from Msg alone and zero-padded to two digits; a 7-character
            // Msg gives "07". The length of Cmd is not counted.
            retorno += string.IsNullOrWhiteSpace(this.Len) ? this.Msg.Length.ToString().PadLeft(2, '0') : this.Len;
            retorno += Cmd;
            retorno += Msg;
            retorno += "?";

            return retorno;
        }

        #endregion

        #endregion
    }
}
