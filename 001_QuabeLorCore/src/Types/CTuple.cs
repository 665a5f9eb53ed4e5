/*
 * Mutable pair of two typed values, both starting at their type defaults.
 */
namespace QuabeLor.Core.Types
{
    public class CTuple<T1, T2>
    {
        public T1 Value1 { get; set; }

        public T2 Value2 { get; set; }
    }
}
