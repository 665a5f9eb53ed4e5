using QuabeLor.Core.Enums;
using System;
using System.IO.Ports;
using System.Net.Sockets;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Connection and mode settings for one card terminal; LastEventLogID is null until an event
    /// log position is known.
    /// </summary>
    public class SupremaModel
    {
        public long ID { get; set; }
        public String IP { get; set; }
        public Int32 Porto { get; set; }
        public QuabeLor.Core.Enums.CanCardModes Modo { get; set; }
        public QuabeLor.Core.Enums.TipoLeituraCartoes TipoCartao { get; set; }
        /// <summary>
        /// References to the attendance and canteen records this terminal is linked to.
        /// </summary>
        public Int64 refAcessoPonto { get; set; }
        public Int64 refRefeitorio { get; set; }
        public AcessoTipos ForcedSentido { get; set; }
        public long? LastEventLogID { get; set; }
        /// <summary>
        /// Time of the last event forwarded from the terminal; the Unix epoch until one is known.
        /// </summary>
        public DateTime LastEventTime { get; set; } = new DateTime(1970, 1, 1);
        /// <summary>
        /// The terminal asks the server to validate each user (server matching) instead of deciding itself.
        /// </summary>
        public bool ValidacaoNoServidor { get; set; }
    }

    public class TerminalTransferResult
    {
        public long TerminalTransferID { get; set; }
        public bool Ok { get; set; }
        public long UtilizadorID { get; set; }
        public string Info { get; set; }
    }

    public class VendingStartSession
    {
        public long ID { get; set; }
        public decimal Saldo { get; set; }
        public long UtilizadorID { get; set; }
    }

    public class AccessResultModel
    {
        public AccessResultModel() { }
        public AccessResultModel(bool granted, DateTime accessDate)
        {
            this.Granted = granted;
            this.AccessDate = accessDate;
        }

        public bool Granted { get; set; }
        public DateTime AccessDate { get; set; }
    }
}
