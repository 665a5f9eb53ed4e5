/*
 * Shape of a query result: list 0, single object 1, value 2.
 */
namespace QuabeLor.Core.Enums
{
    public enum QueryResultType
    {
        List = 0,
        SigleObject = 1,
        Value = 2,
    }
}
