using System;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Marks a method of a hardware part that the application's clients may call.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ClientMethodAttribute : Attribute
    {
    }
}
