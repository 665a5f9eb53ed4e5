using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace QuabeLor.Core.Usendit.api
{
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AuthenticateUserCompletedEventHandler(object sender, AuthenticateUserCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void BuyCreditsCompletedEventHandler(object sender, BuyCreditsCompletedEventArgs e);
}
