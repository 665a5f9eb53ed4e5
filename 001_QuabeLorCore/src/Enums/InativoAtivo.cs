namespace QuabeLor.Core.Enums
{
    ///<summary>Tipo Enum para identificacao de item activo ou inativo</summary>
    public enum InativoAtivo
    {
        /// <summary>
        /// Inativo is 0, so a default-initialised value reads as inactive.
        /// </summary>
        Inativo = 0,
        Ativo = 1
    }
}
