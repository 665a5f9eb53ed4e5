/*
 * Numbered from 1, so an unset value of 0 names nothing.
 */
namespace QuabeLor.Core.Enums
{
    public enum UnderlineMode
    {
        ONE_DOT_THICK = 1,
        TWO_DOT_THICK = 2
    }
}
