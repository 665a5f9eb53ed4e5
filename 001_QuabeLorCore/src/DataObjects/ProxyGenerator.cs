/*
 * Declares a public class with no members or state.
 */
using System.Reflection.Emit;


namespace QuabeLor.Core.DataObjects
{
    public class ProxyGenerator
    {
    }
}
