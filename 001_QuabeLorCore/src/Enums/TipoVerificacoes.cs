namespace QuabeLor.Core.Enums
{
    public enum TipoVerificacoes
    {
        /// <summary>
        /// Acessos is 0, so the default check is for access.
        /// </summary>
        Acessos = 0,
        Consumo = 1,

        /// <summary>
        /// Names the board drivers use: an access check or a meal (consumption) check, and the
        /// biometric card's own two checks.
        /// </summary>
        Acesso = Acessos,
        VerificaAcesso = Acessos,
        Refeitorio = Consumo,
        VerificaRefeicao = Consumo,
        BiometriaSomente = 2,
        Guiche = 3,
    }
}
