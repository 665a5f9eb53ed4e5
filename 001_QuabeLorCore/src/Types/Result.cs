/*
 * Result holds success or failure with a message, and Result<T> adds a value; static factories
 * build either. Result<T>.Error hides the base Error(string), so Result<int>.Error("x") stays
 * typed. FromResult and ToResult copy only Ok and Message across.
 */
using System;

namespace QuabeLor.Core.Types
{
    /// <summary>
    /// Outcome of an operation: Ok, or an error with its message.
    /// </summary>
    public class Result
    {
        public bool Ok { get; set; }

        public string Message { get; set; }

        public static Result NewOk(string message)
        {
            return new Result { Ok = true, Message = message };
        }

        public static Result<T> NewOk<T>(T value)
        {
            // Message is "" rather than null, so ToString prints just "Ok".
            return new Result<T> { Ok = true, Value = value, Message = "" };
        }

        public static Result Error(string message)
        {
            return new Result { Ok = false, Message = message };
        }

        public static Result Error(Exception ex)
        {
            // Only the exception's message is kept, not its type or stack.
            return Error(ex.Message);
        }

        public static Result<T> Error<T>(string message)
        {
            return new Result<T> { Ok = false, Message = message };
        }

        public static Result<T> Error<T>(T value, string message)
        {
            return new Result<T> { Ok = false, Value = value, Message = message };
        }

        public override string ToString()
        {
            // Example: Ok with "" gives "Ok"; a failure with "timeout" gives "Error: timeout".
            return (Ok ? "Ok" : "Error") + (string.IsNullOrEmpty(Message) ? "" : ": " + Message);
        }
    }

    /// <summary>
    /// Outcome of an operation that yields a value.
    /// </summary>
    public class Result<T> : Result
    {
        public T Value { get; set; }

        public static Result<T> NewOk(T value, string message)
        {
            return new Result<T> { Ok = true, Value = value, Message = message };
        }

        public new static Result<T> Error(string message)
        {
            return new Result<T> { Ok = false, Message = message };
        }

        public static Result<T> FromResult(Result result)
        {
            // Value is left at default(T), since a plain Result has none.
            return new Result<T> { Ok = result.Ok, Message = result.Message };
        }

        public Result ToResult()
        {
            return new Result { Ok = Ok, Message = Message };
        }
    }
}
