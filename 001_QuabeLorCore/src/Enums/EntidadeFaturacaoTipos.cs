namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Enum para os tipos de entidades de faturaçao
    /// </summary>
    public enum EntidadeFaturacaoTipos
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches no member.
        /// </summary>
        Utilizador = 1,
        Terceiro = 2,
        UtilizadorVendaDirecta = 3,
        ClienteFinal = 4
    }
}
