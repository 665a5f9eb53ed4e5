namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Modo operacion do cartao do leitor biometrico
    /// </summary>
    public enum CanCardModes
    {
        /// <summary>
        /// Operating mode of the biometric reader card; the numeric values are fixed, so members
        /// must not be renumbered.
        /// </summary>
        RelogioPonto = 0,
        Acessos = 1,
        Refeitorio = 2,
        Refeitorio_Acessos = 3,
        Vending = 4,
        AcessosCiclo = 5,
        AssiduidadeLocalDia = 6,
        AcessosSalas = 7,
        RelogioPontoSalas = 8
    }
}
