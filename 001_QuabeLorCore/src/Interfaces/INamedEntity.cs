/*
 * IEntitySige with one added Name property, readable and settable.
 */
namespace QuabeLor.Core.Interfaces
{
    public interface INamedEntity : IEntitySige
    {
        string Name { set; get; }
    }
}
