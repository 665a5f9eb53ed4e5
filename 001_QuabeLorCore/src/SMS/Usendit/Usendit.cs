/*
 * Sends one SMS at a time through a remote service client. Init must run first: it forces TLS 1.2,
 * stores the credentials and sender, creates the client and authenticates it. SendSms wraps the
 * message in a one-item batch and turns the returned schedule status into a Result.
 */
using QuabeLor.Core.Types;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace QuabeLor.Core.SMS.Usendit
{
    public class Usendit : ISMSServico
    {
        private string _User;
        private string _Pass;
        private string _Sender;
        private QuabeLor.Core.Usendit.api.RemoteUsendit _sms;

        public void Init(string user, string pass, string sender)
        {
            // This replaces the process-wide protocol setting with TLS 1.2 alone, so it changes
            // every later ServicePointManager connection in the application, not only this client.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            _User = user;
            _Pass = pass;
            _Sender = sender;
            // The proxy takes its address from the settings.
            _sms = new QuabeLor.Core.Usendit.api.RemoteUsendit();
            _sms.AuthenticateUser(_User, _Pass);
        }

        /// <summary>
        /// Calling this before Init leaves _sms null and throws. The stored user and password are
        /// sent again with every message.
        /// </summary>
        public Result SendSms(string message, string phoneNumber, string extension = "+351")
        {
            var messages = new List<QuabeLor.Core.Usendit.api.Sms>();
            var sms = new QuabeLor.Core.Usendit.api.Sms()
            {
                PartnerMsgId = "GalmelioSIGE",
                Sender = _Sender,
                Msisdn = phoneNumber,
                MobileOperator = null,
                ExpirationDatetime = null,
                Priority = 0,
                MessageText = message,
                ScheduleDatetime = null,
                BeginTime = null,
                EndTime = null,
                WorkingDays = false,
                IsFlash = false,
            };
            messages.Add(sms);
            // The time zone is fixed and the third argument is always empty. The array holds only
            // the single message built above.
            var schedule = _sms.SendMessages(_User, _Pass, "", "Europe/Lisbon", messages.ToArray());
            // Any status other than SCHEDULE_OK becomes an error carrying the service's own
            // message. Success returns Ok with an empty string.
            if (schedule.ScheduleStatus == QuabeLor.Core.Usendit.api.ScheduleStatus.SCHEDULE_OK)
                return Result.NewOk("");
            else
                return Result.Error(schedule.ScheduleMessage);

        }
    }
}
