// Stand-in for the Usendit proxy (the operator's service description is not at hand): a
// SoapHttpClientProtocol with only the operations SMS/Usendit/Usendit.cs calls (AuthenticateUser,
// SendMessages), their data types, and the event-args UsenditAPI.cs names. The URL comes from
// Properties/Settings.
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace QuabeLor.Core.Usendit.api
{
    /// <remarks/>
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "RemoteUsenditSoap", Namespace = RemoteUsendit.Ns)]
    public partial class RemoteUsendit : SoapHttpClientProtocol
    {
        /// <summary>
        /// One XML namespace is shared by the SOAP actions (Ns plus the method name), the request
        /// and response wrappers, and every data type's XmlType, so all of them change together.
        /// </summary>
        internal const string Ns = "http://api.usendit.pt/v2/";

        /// <remarks/>
        public RemoteUsendit()
        {
            // The endpoint is read from application settings when each instance is built, so an
            // instance made after a settings change uses the new value.
            this.Url = global::QuabeLor.Core.Properties.Settings.Default.QuabeLor_Core_Usendit_api_RemoteUsendit;
        }

        /// <remarks/>
        [SoapDocumentMethod(Ns + "AuthenticateUser", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AuthenticateResult AuthenticateUser(string username, string password)
        {
            // Invoke sends the values in the order of the method's parameters; results[0] is the
            // deserialized return value, cast to the declared type.
            object[] results = this.Invoke("AuthenticateUser", new object[] { username, password });
            return ((AuthenticateResult)(results[0]));
        }

        /// <remarks/>
        [SoapDocumentMethod(Ns + "SendMessages", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ScheduleResult SendMessages(string username, string password, string partnerEventId, string timezone, Sms[] messages)
        {
            // The messages array goes in the same wrapped request as the credentials and event
            // fields, so a single call schedules the whole batch.
            object[] results = this.Invoke("SendMessages", new object[] { username, password, partnerEventId, timezone, messages });
            return ((ScheduleResult)(results[0]));
        }
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(Namespace = RemoteUsendit.Ns)]
    public partial class AuthenticateResult
    {
        public AuthenticateResultStatus Status { get; set; }
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(Namespace = RemoteUsendit.Ns)]
    public enum ScheduleStatus
    {
        /// <summary>
        /// XmlSerializer reads and writes enum members by name, so these names must match the
        /// service's text; the numbers matter only in code.
        /// </summary>
        SCHEDULE_OK = 0,
        USER_UNKNOWN = 1,
        GENERIC_ERROR = 2,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(Namespace = RemoteUsendit.Ns)]
    public partial class ScheduleResult
    {
        public ScheduleStatus ScheduleStatus { get; set; }
        public string ScheduleMessage { get; set; }
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(Namespace = RemoteUsendit.Ns)]
    public partial class Sms
    {
        public string PartnerMsgId { get; set; }
        public string Sender { get; set; }
        public string Msisdn { get; set; }
        public string MobileOperator { get; set; }
        /// <summary>
        /// With IsNullable, a null value is written as an element marked xsi:nil rather than left
        /// out; ScheduleDatetime is written the same way.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public DateTime? ExpirationDatetime { get; set; }
        public int Priority { get; set; }
        public string MessageText { get; set; }
        [XmlElement(IsNullable = true)]
        public DateTime? ScheduleDatetime { get; set; }
        public string BeginTime { get; set; }
        public string EndTime { get; set; }
        public bool WorkingDays { get; set; }
        public bool IsFlash { get; set; }
    }

    /// <remarks/>
    public partial class AuthenticateUserCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// The results array is not kept, so these carry only the exception, the cancel flag and
        /// the user state.
        /// </summary>
        internal AuthenticateUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks/>
    public partial class BuyCreditsCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal BuyCreditsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
        }
    }
}
