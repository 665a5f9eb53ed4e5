/*
 * Parses data passed by ref, so implementations may replace the caller's variable.
 */
namespace QuabeLor.Core.Hardware
{
    public interface IFrameParser<T>
    {
        T Parse(ref T data);
    }
}
