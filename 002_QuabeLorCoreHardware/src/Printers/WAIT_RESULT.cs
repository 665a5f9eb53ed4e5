/*
 * Wait result codes; WAIT_FAILED is -1, the int form of 0xFFFFFFFF.
 */
namespace QuabeLor.Core.Hardware.Printers {
    internal enum WAIT_RESULT
    {
        WAIT_OBJECT_0      = 0,
        WAIT_ABANDONED     = 0x80,
        WAIT_TIMEOUT       = 0x102,
        WAIT_FAILED        = -1
    }    

} // namespace
