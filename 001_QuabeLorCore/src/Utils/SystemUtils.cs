/*
 * Returns the local computer's host name through the .NET DNS API.
 */
using System.Net;

namespace QuabeLor.Core.Utils
{
    public static class SystemUtils
    {
        public static string GetHostName()
        {
            return Dns.GetHostName();
        }
    }
}
