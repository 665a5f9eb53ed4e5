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
        RelogioPontoSalas = 8,

        /// <summary>
        /// Names the board drivers use for the modes above.
        /// </summary>
        Rpnt = RelogioPonto,
        ControloPresenca = RelogioPonto,
        Access = Acessos,
        Acesso = Acessos,
        Normal = Acessos,
        ControloAcceso = Acessos,
        ApenasRefeicoes = Refeitorio,
        Multi = Refeitorio_Acessos,
        AcessoERefeitorio = Refeitorio_Acessos,

        /// <summary>
        /// Modes only some boards have.
        /// </summary>
        Autoatendimento = 9,
        AcessoSemLeitoraSaida = 10,
        RefeitorioCartao = 11,
        RpntCartao = 12,
        ControloPresenca_Refeicoes = 13,
        Input = 14,
        Output = 15
    }
}
