using System;
using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Hardware.Suprema
{
    /// <summary>
    /// One record of a terminal's event log, as forwarded to the server.
    /// </summary>
    public class Event
    {
        public long ID { get; set; }
        public string UserID { get; set; }
        public long DeviceID { get; set; }
        public DateTime Time { get; set; }
        public int TnaKey { get; set; }
        public int Code { get; set; }
        public AcessoTipos InOut { get; set; }
        public bool AccessAllowed { get; set; }

        /// <summary>
        /// Identifies the event: the same record read twice gives the same key.
        /// </summary>
        public string GetKey()
        {
            return string.Join("|", DeviceID, ID, Time.Ticks, UserID, Code, TnaKey);
        }
    }
}
