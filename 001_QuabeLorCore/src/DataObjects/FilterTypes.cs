/*
 * Filter kinds backed by int, with fixed values one to six.
 */
namespace QuabeLor.Core.DataObjects
{
    public enum FilterTypes : int
    {
       Admin=1,
       Agrupamento=2,
       Estabelecimento=3,
       Refeitorio=4,
       Fornecedor=5,
       GrupoUtilizadores=6
    }
}
