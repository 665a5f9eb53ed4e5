namespace QuabeLor.Core.Enums
{
    public enum TipoLeituraCartoes
    {
        /// <summary>
        /// Seleccionar at -1000 marks "not chosen" apart from the real reading types numbered from
        /// 0.
        /// </summary>
        N_Cartao = 0,
        N_Codificado = 1,
        QRCode = 2,
        Seleccionar = -1000,

        /// <summary>
        /// Names the board drivers use: Cartao is the card number as sent; HID and Wiegand give the
        /// card's bytes in hex (the coded number); Invertida is the Mxs_K board's reversed reading.
        /// </summary>
        Cartao = N_Cartao,
        HID = N_Codificado,
        Wiegand = N_Codificado,
        Invertida = 3,
    }
}
