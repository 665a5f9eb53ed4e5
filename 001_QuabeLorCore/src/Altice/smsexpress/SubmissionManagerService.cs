// Stand-in for the Altice SMS Express proxy (the operator's service description is not at hand): a
// SoapHttpClientProtocol with only the operation SMS/Altice/SMSExpress.cs calls (sendSmsSubmission),
// its data types, and the event-args Reference.cs names. The URL comes from Properties/Settings.
#pragma warning disable 1591

namespace QuabeLor.Core.Altice.smsexpress {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [DesignerCategory("code")]
    [WebServiceBinding(Name="SubmissionManagerServiceSoapBinding", Namespace=SubmissionManagerService.Ns)]
    public partial class SubmissionManagerService : SoapHttpClientProtocol {

        /// <summary>
        /// XML namespace shared by the binding, the request and response wrappers and every data
        /// type's XmlType, so all of them serialize with it; it must match the service's schema
        /// exactly, or the server will not recognise the elements.
        /// </summary>
        internal const string Ns = "http://webservices.smsexpress.altice-empresas.pt/";

        /// <remarks/>
        public SubmissionManagerService() {
            // The endpoint is read from application settings once, at construction; a caller can
            // still assign Url afterwards, before the first call, to reach a different endpoint.
            this.Url = global::QuabeLor.Core.Properties.Settings.Default.QuabeLor_Core_Altice_smsexpress_SubmissionManagerService;
        }

        /// <remarks/>
        [SoapDocumentMethod("", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public submissionResult sendSmsSubmission([XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] AuthenticationInfo authenticationInfo, [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] SmsSubmission smsSubmission) {
            // Invoke wraps the two arguments in a sendSmsSubmission element in Ns
            // (document/literal, wrapped), posts it with an empty SOAPAction and reads the reply
            // synchronously; a SOAP fault comes back as a SoapException thrown from here.
            object[] results = this.Invoke("sendSmsSubmission", new object[] {
                        authenticationInfo,
                        smsSubmission});
            // The response's single part, the unqualified "return" element, deserializes into
            // results[0]; a reply without it yields null here.
            return ((submissionResult)(results[0]));
        }
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(Namespace=SubmissionManagerService.Ns)]
    public partial class AuthenticationInfo {
        /// <summary>
        /// Unqualified form writes the child elements without a namespace, while their parent type
        /// sits in Ns; the same form is used for every member below.
        /// </summary>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password { get; set; }
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(Namespace=SubmissionManagerService.Ns)]
    public partial class SmsSubmission {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sender { get; set; }
        /// <summary>
        /// Each array item becomes its own repeated recipients element, with no wrapping element; a
        /// null array writes no recipients at all.
        /// </summary>
        [XmlElement("recipients", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] recipients { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string message { get; set; }
        /// <summary>
        /// As a value type this is always written, as "true" or "false", even when never set.
        /// </summary>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool useSubstitutions { get; set; }
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(Namespace=SubmissionManagerService.Ns)]
    public partial class submissionResult {
        /// <summary>
        /// Text that is not an integer in the response's status element makes deserialization, and
        /// so the call, throw.
        /// </summary>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int status { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string message { get; set; }
    }

    /// <remarks/>
    public partial class getSmsPullSubmissionResponsesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Each of these event-args classes hands only the error, the cancel flag and the user
        /// state to AsyncCompletedEventArgs; the results array is accepted but not kept, so none of
        /// them exposes a result.
        /// </summary>
        internal getSmsPullSubmissionResponsesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class getSubmissionDetailsCompletedEventArgs : AsyncCompletedEventArgs {
        internal getSubmissionDetailsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class getSubmissionStatusCompletedEventArgs : AsyncCompletedEventArgs {
        internal getSubmissionStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class sendMmsSubmissionCompletedEventArgs : AsyncCompletedEventArgs {
        internal sendMmsSubmissionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class sendSmsPullSubmissionCompletedEventArgs : AsyncCompletedEventArgs {
        internal sendSmsPullSubmissionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class sendSmsSubmissionCompletedEventArgs : AsyncCompletedEventArgs {
        internal sendSmsSubmissionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class sendWapPushSubmissionCompletedEventArgs : AsyncCompletedEventArgs {
        internal sendWapPushSubmissionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
}

#pragma warning restore 1591
