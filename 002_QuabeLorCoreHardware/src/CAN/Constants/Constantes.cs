/*
 * Holds the shared reply timeout, in milliseconds, used by CanCard.WaitCommandResponse.
 */
namespace QuabeLor.Core.Hardware.CAN.Constants
{
    public class Constantes
    {
        public Constantes()
        {

        }
        public static int WAIT_RESPONSE_TIMEOUT = 2000;
    }
}
