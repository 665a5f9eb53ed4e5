namespace QuabeLor.Core.Enums
{
    public enum TipoVerificacoes
    {
        /// <summary>
        /// Acessos is 0, so the default check is for access.
        /// </summary>
        Acessos = 0,
        Consumo = 1,
    }
}
