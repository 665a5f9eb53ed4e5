using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuabeLor.Core.Usendit.api
{
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Serializable()]
    [XmlTypeAttribute(Namespace = "http://api.usendit.pt/v2/")]
    public enum BuyCreditsStatus
    {
        /// <remarks/>
        SUCCESS = 0,

        /// <remarks/>
        USER_UNKNOWN = 1,

        /// <remarks/>
        PENDING_SMS_CONFIRMATION_CODE = 2,

        /// <remarks/>
        INVALID_PACK_ID = 3,

        /// <remarks/>
        ERROR_GENERATING_PAYMENT_REFERENCE = 4,

        /// <remarks/>
        CALLER_UNKNOWN = 5,

        /// <remarks/>
        MISSING_INVOICE_INFO = 6,

        /// <remarks/>
        GENERIC_ERROR = 7,
    }
}
