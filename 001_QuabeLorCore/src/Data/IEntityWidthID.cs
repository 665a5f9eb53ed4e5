/*
 * Contract for objects exposing a readable and writable long ID.
 */
namespace QuabeLor.Core.Data
{
    public interface IEntityWidthID
    {
        long ID { get; set; }
    }
}
