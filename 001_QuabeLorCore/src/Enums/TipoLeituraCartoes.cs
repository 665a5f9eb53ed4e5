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
    }
}
