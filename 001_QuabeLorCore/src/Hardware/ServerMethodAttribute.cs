using System;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Marks an event of a hardware part that the application relays to its server side.
    /// </summary>
    [AttributeUsage(AttributeTargets.Event | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ServerMethodAttribute : Attribute
    {
    }
}
