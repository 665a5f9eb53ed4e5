namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Positive values are real entries and exits; negative values mark identification, toggles,
    /// missing passages or improper access.
    /// </summary>
    public enum AcessoTipos
    {
        Entrada = 1,
        Saida = 9,
        Indefinido = 0,
        Identificacao = -2,

        Touggle = -5,
        Nao_Entrou = -1,
        Nao_saiu = -9,
        Indevido = -10,

        /// <summary>
        /// Names the board drivers use. Entrar/EntrarForcado read the entry code and Sair the exit
        /// code; a direction the board does not give (or gives as an unknown code) is Indefinido;
        /// ValidaOffline is the -5 the Mxs3 board tests for ("take no direction from the board").
        /// </summary>
        Entrar = Entrada,
        EntrarForcado = Entrada,
        Sair = Saida,
        SentidoPadrao = Indefinido,
        NaoIdentificado = Indefinido,
        NaoInformado = Indefinido,
        Invalido = Indefinido,
        ValidaOffline = Touggle,
        /// <summary>
        /// The Mxs_K board's second exit code.
        /// </summary>
        SairParcial = 8
    }
}
