// Stand-in for the exception MilaLia.Core.Auth raises on invalid base64 (library not served), in the
// namespace the code names it by (QuabeLor.Core.Exceptions).
using System;

namespace QuabeLor.Core.Exceptions
{
    public class ErrorBase64 : Exception
    {
        public ErrorBase64(string message) : base(message) { }
        public ErrorBase64(string message, Exception inner) : base(message, inner) { }
    }
}
