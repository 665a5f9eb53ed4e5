/*
 * Sends SMS through a SOAP web service proxy. Init stores the credentials and sender and builds
 * the proxy, and SendSms must be called after it. Each call to SendSms sends one message to a
 * single recipient.
 */
using QuabeLor.Core.Types;
using QuabeLor.Core.Altice.smsexpress;

namespace QuabeLor.Core.SMS.Altice
{
    public class SMSExpress : ISMSServico
    {
        private string _User;
        private string _Pass;
        private string _Sender;

        private SubmissionManagerService _sms;

        public void Init(string user, string pass, string sender)
        {
            this._User = user;
            this._Pass = pass;
            this._Sender = sender;

            // The proxy takes its address from the settings.
            _sms = new SubmissionManagerService();
            _sms.Timeout = -1;
        }

        public Result SendSms(string message, string phoneNumber, string extension = "+351")
        {
            var auth = new AuthenticationInfo();
            auth.password = _Pass;
            auth.username = _User;

            var smsSend = new SmsSubmission();
            smsSend.message = message;
            smsSend.useSubstitutions = true;
            smsSend.recipients = new string[] { phoneNumber };
            smsSend.sender = _Sender;

            var res = _sms.sendSmsSubmission(auth, smsSend);
            // A reply status of zero becomes an OK result with empty text; any other status
            // becomes an error carrying the service's message.
            return res.status == 0 ? Result.NewOk("") : Result.Error(res.message);
        }
    }


}
