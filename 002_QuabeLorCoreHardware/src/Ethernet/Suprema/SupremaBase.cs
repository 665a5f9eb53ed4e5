/*
 * Converts Suprema BioStar 2 SDK data into this program's own types. GetLogMsg turns a raw
 * BS2Event into an Event, taking direction from the key and access from the event code.
 * EventToString formats such an Event as one log line. GetUser asks a device for one user's record
 * through the native SDK. The methods share no state.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware.Suprema;
using Suprema;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace QuabeLor.Core.Hardware.Ethernet.Suprema
{
    public class SupremaBase
    {
        /// <summary>
        /// A BioStar 2 log record as the server gets it. Keys F1/F3 mark an entry, F2/F4 an exit; access is
        /// allowed for the door-opened-by-authentication codes (their sub-code in the low byte).
        /// </summary>
        public static Event GetLogMsg(BS2Event evento)
        {
            var inOut = AcessoTipos.Indefinido;
            // Any key value other than 1 to 4 leaves the direction as Indefinido.
            if (evento.tnaKey == 1 || evento.tnaKey == 3) inOut = AcessoTipos.Entrada;
            if (evento.tnaKey == 2 || evento.tnaKey == 4) inOut = AcessoTipos.Saida;

            bool allowed = false;
            // Masking keeps only the high byte, so for example code 0x1234 is compared as 0x1200.
            // Any code not listed stays denied.
            switch ((BS2EventCodeEnum)(evento.code & 0xFF00))
            {
                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_ID:
                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_CARD:
                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_FINGERPRINT:
                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_CARD_ID:
                case BS2EventCodeEnum.AP_AUTH_OPENED_BY_CARD_FINGERPRINT:
                    allowed = true;
                    break;
            }

            return new Event
            {
                ID = evento.id,
                UserID = Encoding.ASCII.GetString(evento.userID).TrimEnd('\0'),
                DeviceID = evento.deviceID,
                Time = Util.ConvertFromUnixTimestamp(evento.dateTime),
                TnaKey = evento.tnaKey,
                Code = evento.code,
                InOut = inOut,
                AccessAllowed = allowed
            };
        }

        public static string EventToString(Event evento)
        {
            return $"{evento.Time:yyyy-MM-dd HH:mm:ss} terminal {evento.DeviceID} evento {evento.ID} utilizador [{evento.UserID}] código 0x{evento.Code:X4} tecla {evento.TnaKey} {evento.InOut} {(evento.AccessAllowed ? "permitido" : "negado")}";
        }

        public static bool GetUser(IntPtr sdkContext, uint deviceID, string userID, ref BS2UserBlob userBlob)
        {
            // The SDK takes the user ID as a 32-byte zero-padded field. An ID longer than 32 UTF-8
            // bytes makes Array.Copy throw.
            byte[] userBuffer = new byte[32];
            Array.Clear(userBuffer, 0, 32);
            IntPtr blobList = Marshal.AllocHGlobal(userBuffer.Length);
            var idBlob = Encoding.UTF8.GetBytes(userID);
            Array.Copy(idBlob, userBuffer, idBlob.Length);
            Marshal.Copy(userBuffer, 0, blobList, userBuffer.Length);

            BS2UserBlob[] userBlobs = new BS2UserBlob[1];    

            var resultcode = (BS2ErrorCode)API.BS2_GetUserInfos(sdkContext, deviceID, blobList, 1, userBlobs);
            // The unmanaged buffer is freed before the result is checked, so it is released on
            // success and on failure alike.
            Marshal.FreeHGlobal(blobList);
            // On failure, userBlob keeps whatever value the caller passed in.
            if (resultcode != BS2ErrorCode.BS_SDK_SUCCESS)
                return false;

            userBlob = userBlobs[0];

            return true;
        }
    }
}
