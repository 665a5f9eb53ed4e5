/*
 * Picks a SHA variant; values 0 to 3 follow increasing digest length.
 */
namespace QuabeLor.Core.Enums
{
    public enum SHA
    {
        SHA1 = 0,
        SHA256 = 1,
        SHA384 = 2,
        SHA512 = 3,
    }
}
