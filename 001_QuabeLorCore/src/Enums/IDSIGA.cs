/*
 * Fixed numeric codes; the last three are not in numeric order.
 */
namespace QuabeLor.Core.Enums
{
    public enum IDSIGA
    {
        Normal = 2,
        A = 3,
        B = 4,
        POPH = 107,
        POPHA = 105,
        POPHB = 106
    }
}
