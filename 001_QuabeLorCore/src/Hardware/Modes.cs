/*
 * Declares a two-member enum that has no behavior of its own.
 */
namespace QuabeLor.Core.Hardware
{
    public enum Modes
    {
        /// <summary>
        /// Pool is listed first, so it has value 0 and is the enum's default.
        /// </summary>
        Pool,
        Burst
    }
}
