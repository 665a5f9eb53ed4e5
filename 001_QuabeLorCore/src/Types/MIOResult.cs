using System.Collections.Generic;

namespace QuabeLor.Core.Types
{
    /// <summary>
    /// Result returned to the web widgets: a value when Ok, the message and the errors per field otherwise.
    /// </summary>
    public class MIOResult
    {
        public bool Ok { get; set; }

        public string Message { get; set; }

        public object Value { get; set; }

        public List<KeyValuePair<string, string>> Errors { get; set; }

        public static MIOResult NewOk(object value)
        {
            return new MIOResult { Ok = true, Value = value, Message = "" };
        }

        public static MIOResult Error(string message)
        {
            return new MIOResult { Ok = false, Message = message };
        }

        public static MIOResult Error(List<KeyValuePair<string, string>> errors)
        {
            return new MIOResult { Ok = false, Errors = errors, Message = string.Join("\n", errors.ConvertAll(e => e.Value)) };
        }
    }
}
