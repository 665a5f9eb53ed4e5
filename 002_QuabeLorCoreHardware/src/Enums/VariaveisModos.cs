/*
 * Variable scope selector: E2prom is 0x00 and Todas is 0x01.
 */
namespace QuabeLor.Core.Hardware.Enums
{
    public enum VariaveisModos
    {
        E2prom = 0x00,
        Todas = 0x01
    }
}
