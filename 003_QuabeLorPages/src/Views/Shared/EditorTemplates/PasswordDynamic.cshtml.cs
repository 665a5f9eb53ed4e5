/*
 * Renders a password editor template: a k-textbox input built from ViewData "Name", "Id" and
 * "Value", then an inline script. On the input's change event, that script sets a "changed"
 * attribute on it.
 */
namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System.Web.Mvc.Html;

    /// <summary>
    /// Class PasswordDynamic_.
    /// Implements the <see cref="System.Web.Mvc.WebViewPage{Object}" />
    /// </summary>
    /// <seealso cref="System.Web.Mvc.WebViewPage{Object}" />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/PasswordDynamic.cshtml")]
    public class PasswordDynamic_ : System.Web.Mvc.WebViewPage<object>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordDynamic_"/> class.
        /// </summary>
        public PasswordDynamic_()
        {
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override void Execute()
        {



            // The attributes carry type "password" and the same id the script selects. Missing
            // "Name" becomes an empty string, but "Id" must be present.
            var attr = new { tabindex = 1, @class = "k-textbox width90", name = ViewData["Name"] == null ? "" : ViewData["Name"].ToString(), id = ViewData["Id"].ToString(), type = "password" };

            



WriteLiteral("\r\n   \r\n\r\n\r\n\r\n");


            
            #nullable restore
#line 15 "..\..\Views\Shared\EditorTemplates\PasswordDynamic.cshtml"
// Missing "Value" renders an empty input.
Write(Html.TextBox(@ViewData["Id"].ToString(), ViewData["Value"] == null ? "" : ViewData["Value"].ToString(), attr));

            
            #line default
            #line hidden
            
            #nullable disable
// The jQuery selector is "#" plus the id written next.
WriteLiteral("\r\n<script>\r\n    $(\"#");


            
            #nullable restore
#line 17 "..\..\Views\Shared\EditorTemplates\PasswordDynamic.cshtml"
     // This must match the id in attr, or the handler binds to no element.
     Write(ViewData["Id"].ToString());

            
            #line default
            #line hidden
            
            #nullable disable
WriteLiteral("\").change(function () {\r\n        $(\"#");


            
            #nullable restore
#line 18 "..\..\Views\Shared\EditorTemplates\PasswordDynamic.cshtml"
         Write(ViewData["Id"].ToString());

            
            #line default
            #line hidden
            
            #nullable disable
// Sets changed to true each time the change event fires.
WriteLiteral("\").attr(\"changed\", true);\r\n    })\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
