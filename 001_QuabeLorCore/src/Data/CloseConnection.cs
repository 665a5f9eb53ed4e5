/*
 * Says whether a connection stays open or closes on exit.
 */
using QuabeLor.Core.DataObjects;

namespace QuabeLor.Core.Data
{
    public enum CloseConnection
    {
        KeepOpen,
        CloseOnExit
    }
}
