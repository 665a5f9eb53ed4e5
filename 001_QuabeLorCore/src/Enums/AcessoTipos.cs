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
        Indevido = -10
    }
}
