/*
 * Two send modes: SMS is 0 and Email is 1.
 */
namespace QuabeLor.Core.Enums
{
    public enum ModosEnvio
    {
        SMS = 0,
        Email = 1
    }
}
