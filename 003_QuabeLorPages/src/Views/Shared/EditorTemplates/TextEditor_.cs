#pragma warning disable 1591
namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using QuabeLor.Pages.MVC.Extensions;
    using MioResources = QuabeLor.Pages.Resources.QuabeLorPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/TextEditor.cshtml")]
    public class TextEditor_ : System.Web.Mvc.WebViewPage<string>
    {
        public TextEditor_()
        {
        }
        public override void Execute()
        {

#line 30 "..\..\Views\Shared\EditorTemplates\TextEditor.cshtml"
    
    var canEdit = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && ((ViewData["ForceEnable"] == null) || ((bool)ViewData["ForceEnable"]) == true) ? true : false;

    IDictionary<string, object> htmlAttributes = new Dictionary<string, object> { { "style", "height:100%" } };

#line default
#line hidden
WriteLiteral("\r\n\r\n");

#line 35 "..\..\Views\Shared\EditorTemplates\TextEditor.cshtml"
 if (!canEdit)
{

#line default
#line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"k-editor-disabled\"");

WriteLiteral(">\r\n");
WriteLiteral("            ");

#line 38 "..\..\Views\Shared\EditorTemplates\TextEditor.cshtml"
       Write(Html.Raw(Model.Raw()));

#line default
#line hidden
WriteLiteral("\r\n        </div>   \r\n");

#line 40 "..\..\Views\Shared\EditorTemplates\TextEditor.cshtml"
}
else
{
    
#line default
#line hidden

#line 42 "..\..\Views\Shared\EditorTemplates\TextEditor.cshtml"
Write(Html.Kendo().EditorFor(model => model)
                .Encode(true)
                .Messages(msg =>
                {
                    msg.LinkOpenInNewWindow(MioResources.Abrir_numa_nova_janela);
                    msg.LinkText(MioResources.Descricao);
                    msg.LinkWebAddress(MioResources.Endereco);
                    msg.CreateTable(MioResources.Criar_tabela);
                    msg.ImageAltText(MioResources.Descricao);
                    msg.ImageWebAddress(MioResources.Endereco);
                })
                .ImageBrowser(imageBrowser => imageBrowser
                                .Image(Url.Content("~/ImagesUploaded/{0}"))
                                .Read("Read", "KendoImageBrowser")
                                .Create("Create", "KendoImageBrowser")
                                .Destroy("Destroy", "KendoImageBrowser")
                                .Upload("Upload", "KendoImageBrowser")
                                .Thumbnail("Thumbnail", "KendoImageBrowser")
                ).HtmlAttributes(htmlAttributes));

#line default
#line hidden

#line 57 "..\..\Views\Shared\EditorTemplates\TextEditor.cshtml"

}

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
