namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Constantes para identificacao do modo de operacao do Cartao
    /// Estas constantes estão organizadas por forma a facilitar a validação
    /// </summary>
    public enum SerialConfigs
    {
        /// <summary>
        /// Constante utilizada apenas por interface para validação do usuario
        /// </summary>
        Seleccionar = -1000,
        /// <summary>
        /// Seleccionar at -1000 stands apart from real versions, so any positive value counts as a
        /// chosen configuration.
        /// </summary>
        V2 = 1,
        V3 = 2
    }
}
