/*
 * SMS sender: Init takes user, password and sender; SendSms's extension defaults to +351.
 */
using QuabeLor.Core.Types;

namespace QuabeLor.Core.SMS
{
    public interface ISMSServico
    {
        void Init(string user, string pass, string sender);

        Result SendSms(string message, string phoneNumber, string extension = "+351");
    }
}
