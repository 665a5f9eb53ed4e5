using QuabeLor.Core.NOS.smspro;
using QuabeLor.Core.Types;
using Newtonsoft.Json;

namespace QuabeLor.Core.SMS.NOS
{
    /// <summary>
    /// Sends text messages through the NOS SMS Pro web service; Init must run before SendSms, since
    /// the service proxy is only created there.
    /// </summary>
    public class SMSPro : ISMSServico
    {
        private string _User;
        private string _Pass;
        private string _Identifier;
        private string _Cliente;

        private WebServices _sms;

        public SMSPro(string cliente)
        {
            this._Cliente = cliente;
        }

        public void Init(string user, string pass, string sender)
        {
            this._User = user;
            this._Pass = pass;
            this._Identifier = sender;

            _sms = new WebServices();
            // The client name given to the constructor becomes a path segment of the service
            // address, so each client gets its own endpoint. A settings' address other than its
            // default (a local peer in runs and tests) gives the scheme, host and port.
            var address = new System.UriBuilder($"https://smspro.nos.pt/smspro/{_Cliente}/smsproservices.asmx?WSDL");
            var url = new System.Uri(_sms.Url);
            if (_sms.Url != (string)global::QuabeLor.Core.Properties.Settings.Default.Properties["QuabeLor_Core_Nos_smspro_WebServices"].DefaultValue)
            {
                address.Scheme = url.Scheme;
                address.Host = url.Host;
                address.Port = url.Port;
            }
            _sms.Url = address.Uri.ToString();
        }

        public Result SendSms(string message, string phoneNumber, string extension = "+351")
        {
            // The sender identifier is only asked for when one was supplied; the extension
            // argument is not used by this gateway.
            var res = _sms.SendSMSSelId(this._User, this._Pass, phoneNumber, message, this._Identifier, !string.IsNullOrEmpty(this._Identifier));
            // A zero return code means success; any other code is passed back as the error text.
            return res == 0 ? Result.NewOk("") : Result.Error(res.ToString());
        }
    }
}
