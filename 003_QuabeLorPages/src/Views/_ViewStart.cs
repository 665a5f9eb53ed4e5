namespace QuabeLor.Pages.Views
{
    #line 2 "..\..\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Security;
    using System.Web.Security.AntiXss;
    using System.Web.WebPages.Html;
    using System.Web.Helpers;
    using System.Security.Principal;
    using System.Web.UI;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Routing;
    using System.Web.Optimization;
    using QuabeLor.Pages;

    #line default
    #line hidden
    using System.Web.WebPages;
    using RazorGenerator.Mvc;
    
    [PageVirtualPath("~/Views/_ViewStart.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class _ViewStart : System.Web.Mvc.ViewStartPage
    {
        public override void Execute()
        {
            #line 1 "..\..\Views\_ViewStart.cshtml"
  
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
