namespace QuabeLor.Core.Hardware.Enums
{
    /// <summary>
    /// Printer status values matched as whole numbers.
    /// </summary>
    public enum PrinterStatusTipo
    {
        Online = 0,
        /// <summary>
        /// PRINTER_STATUS_DOOR_OPEN
        /// </summary>
        TampaAberta = 0x00400080,
        /// <summary>
        /// PRINTER_STATUS_NOPAPER 
        /// </summary>
        SemPapel  = 0x00000090,
        /// <summary>
        /// PRINTER_STATUS_DOOR_OPEN_NO_PAPER
        /// </summary>
        TampaAbertaSemPapel = 0x00400090,
        /// <summary>
        /// PRINTER_STATUS_PRINTING
        /// </summary>
        Imprimindo = 0x00000400,
        /// <summary>
        /// PRINTER_STATUS_INITIALIZING
        /// </summary>
        Inicializando = 0x00008000,
        /// <summary>
        /// PRINTER_STATUS_MANUAL_FEED
        /// </summary>
        ManualFeed = 0x000000A0,
        /// <summary>
        /// PRINTER_STATUS_OFFLINE
        /// </summary>
        Offline = 0x00001000,
        /// <summary>
        /// PRINTER_STATUS_PROCESSING
        /// </summary>
        Processing = 0x00004000,
    }
}
