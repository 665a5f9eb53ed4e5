/*
 * Declares how CAN frames are built and sent. The first five methods return a CanFrame for the
 * firmware version, reset, EEPROM write and read, and debug mode commands. The Send...Request
 * methods send those same commands, and the Send...Response methods reply to entry, master, REX
 * and door messages.
 */
using QuabeLor.Core.Hardware.CAN.Models;
using QuabeLor.Core.Hardware.CAN.Results;

namespace QuabeLor.Core.Hardware.CAN
{
    public interface ICanFrameToSend
    {
        CanFrame VersaoFW();
        CanFrame ResetUC();
        CanFrame EscritaE2Prom(string endH, string endL, string value);
        CanFrame LeituraE2Prom(string endH, string endL, string qtd);
        CanFrame DebugMode(bool liga);

        void SendVersaoFWRequest();
        void SendResetUCRequest();
        void SendEscritaE2PromRequest(string endH, string endL, string value);
        void SendLeituraE2PromRequest(string endH, string endL, string qtd);
        void SendDebugModeRequest(bool liga);

        void SendEntradasResponse(CanAccessRequestResult result);
        void SendMasterResponse();
        void SendREXResponse(string dataRecebido);
        void SendPortasResponse(string dataRecebido);
    }
}
