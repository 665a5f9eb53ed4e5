/*
 * Joins IEntity and IValidable and adds nullable PC and USR ids and an UPD date.
 */
namespace QuabeLor.Core.Interfaces
{
    using QuabeLor.Core.DataObjects;
    using QuabeLor.Core.Validation;

    public interface IEntitySige : IEntity, IValidable
    {
        long? PC { set; get; }
        long? USR { set; get; }
        System.DateTime? UPD { set; get; }
    }
}
