// Stand-in for the exception MilaLia.Core.Auth raises on invalid base64 (library not served).
using System;

namespace MilaLia.Core.Exceptions
{
    public class ErrorBase64 : Exception
    {
        public ErrorBase64(string message) : base(message) { }
        public ErrorBase64(string message, Exception inner) : base(message, inner) { }
    }
}
