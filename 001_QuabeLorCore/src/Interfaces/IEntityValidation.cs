using QuabeLor.Core.Types;

namespace QuabeLor.Core.Interfaces
{
    public interface IEntityValidation
    {
        /// <summary>
        /// Contrato que todas as entidades devem implementar para fazer a validação da estrutura dos dados
        /// </summary>
        /// <returns>Resultado da validação</returns>
        Result ValidateEntity();
    }
}
