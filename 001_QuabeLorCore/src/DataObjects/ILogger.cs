/*
 * Logging contract with separate methods for debug messages and errors.
 */
namespace QuabeLor.Core.DataObjects
{
    public interface ILogger
    {
        void LogDebug(string msg);

        void LogError(string error);
    }
}
