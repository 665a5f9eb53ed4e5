#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared
{
    #line hidden
    using System;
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
    using QuabeLor;
    using QuabeLor.Core;
    using QuabeLor.Core.Services;
    using QuabeLor.Pages;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Pages.ViewModels;
    using Newtonsoft.Json;
    using Telerik.Reporting;
    using Telerik.Reporting.Processing;

    #line default
    #line hidden
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_UserPersonalDetailsFullWidth.cshtml")]
    public partial class _UserPersonalDetailsFullWidth : System.Web.Mvc.WebViewPage<UserPersonalDetailsFullWidthViewModel>
    {
        public _UserPersonalDetailsFullWidth()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"width100\"");

WriteLiteral(" style=\"height:14%\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"float-left\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"quabelor-extended-pager-title-icon-container\"");

WriteLiteral(">\r\n            <img");

WriteLiteral(" style=\"height:55px\"");

WriteLiteral(" class=\"float-left\"");

WriteAttribute("src", Tuple.Create(" src=\"", 268), Tuple.Create("\"", 288)
            
            #line 4 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
, Tuple.Create(Tuple.Create("", 274), Tuple.Create<System.Object, System.Int32>(Model.IconUrl
, 274), false)
);

WriteLiteral("><h1");

WriteLiteral(" class=\"float-left\"");

WriteLiteral(">");

            
            #line 4 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                               Write(MvcExtensions.Raw(Model.Title));

            
            #line default
            #line hidden
WriteLiteral("</h1>\r\n        </div>\r\n    </div>\r\n    \r\n    <div");

WriteLiteral(" class=\"user-personal-details-full-width float-right\"");

WriteLiteral(" style=\"border:2px solid \\\\#60781d;padding:5px\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 8 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
   Write(Html.Hidden("userid", null, new { data_bind = "value: userModel.userid" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 9 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
   Write(Html.Hidden("userrefimage", null, new { data_bind = "value: userModel.userrefimage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"k-block photo-container float-left\"");

WriteLiteral(">\r\n            <img");

WriteLiteral(" data-bind=\"attr: { src: userModel.imageSource, alt: userModel.imageAlt }\"");

WriteAttribute("src", Tuple.Create(" src=\"", 813), Tuple.Create("\"", 847)
            
            #line 11 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
, Tuple.Create(Tuple.Create("", 819), Tuple.Create<System.Object, System.Int32>(Url.Content(Model.ImageUrl)
, 819), false)
);

WriteLiteral(" height=\"80\"");

WriteLiteral(" />\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"info-container float-right\"");

WriteLiteral(" data-bind=\"visible: userModel.infocontainervisivel\"");

WriteLiteral(">\r\n            <table");

WriteLiteral(" class=\"info-container-table\"");

WriteLiteral(">\r\n                <tr>\r\n                    <td");

WriteLiteral(" class=\"\"");

WriteLiteral(">\r\n");

            
            #line 16 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                         if (Model.Nome != "") {

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(" data-bind=\"text: userModel.getnome, visible: userModel.nomevisivel\"");

WriteLiteral(">");

            
            #line 17 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                            Write(Model.Nome);

            
            #line default
            #line hidden
WriteLiteral("</span>");

            
            #line 17 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                                            
                         }

            
            #line default
            #line hidden
WriteLiteral("                    </td>\r\n                    <td");

WriteLiteral(" class=\"second-column\"");

WriteLiteral(">\r\n");

            
            #line 20 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                         if (Model.Turma != "") { 

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(" data-bind=\"text: userModel.getturma, visible: userModel.turmavisivel\"");

WriteLiteral(">");

            
            #line 21 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                             Write(Model.Turma);

            
            #line default
            #line hidden
WriteLiteral("</span>");

            
            #line 21 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                                             }

            
            #line default
            #line hidden
WriteLiteral("                    </td>\r\n                </tr>\r\n                <tr>\r\n" +
"                    <td");

WriteLiteral(" class=\"\"");

WriteLiteral(">\r\n");

            
            #line 25 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                         if (Model.Grupo != "") { 

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" data-bind=\"text: userModel.getgrupo, visible: userModel.grupovisivel\"");

WriteLiteral(">");

            
            #line 26 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                           Write(Model.Grupo);

            
            #line default
            #line hidden
WriteLiteral("</span>");

            
            #line 26 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                                           }

            
            #line default
            #line hidden
WriteLiteral("                    </td>\r\n                    <td");

WriteLiteral(" class=\"second-column\"");

WriteLiteral(">\r\n");

            
            #line 29 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                         if (Model.Escalao != "") { 

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" data-bind=\"text: userModel.getescalao, visible: userModel.escalaovisivel\"");

WriteLiteral(">");

            
            #line 30 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                               Write(Model.Escalao);

            
            #line default
            #line hidden
WriteLiteral("</span>");

            
            #line 30 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                                             }

            
            #line default
            #line hidden
WriteLiteral("                    </td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"last-line\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"\"");

WriteLiteral(">\r\n");

            
            #line 34 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                         if (Model.TipoDeConta != "") { 

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(" data-bind=\"visible: userModel.tipocontavisivel\"");

WriteLiteral(">");

            
            #line 35 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                                            Write(QuabeLorPages.Conta);

            
            #line default
            #line hidden
WriteLiteral(": </span> ");

WriteLiteral("<span");

WriteLiteral(" data-bind=\"text: userModel.gettipoconta, visible: userModel.tipocontavisivel\"");

WriteLiteral(">");

            
            #line 35 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                                                                                                      Write(Model.TipoDeConta);

            
            #line default
            #line hidden
WriteLiteral("</span>");

            
            #line 35 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                                                                              }

            
            #line default
            #line hidden
WriteLiteral("                    </td>\r\n                </tr>\r\n                <tr>\r\n");

WriteLiteral("                    <td");

WriteLiteral(" class=\"\"");

WriteLiteral(">\r\n");

            
            #line 39 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                         if (Model.Saldo != "") { 

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(" data-bind=\"visible: userModel.saldovisivel\"");

WriteLiteral(">");

            
            #line 40 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                    Write(QuabeLorPages.Saldo);

            
            #line default
            #line hidden
WriteLiteral(": </span> ");

WriteLiteral("<span");

WriteLiteral(" data-bind=\"text: userModel.getsaldo, visible: userModel.saldovisivel\"");

WriteLiteral(">");

            
            #line 40 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                                                                            Write(Model.Saldo);

            
            #line default
            #line hidden
WriteLiteral("</span>");

            
            #line 40 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                                                                                                                                  }

            
            #line default
            #line hidden
WriteLiteral("                    </td>\r\n                    <td");

WriteLiteral(" class=\"second-column\"");

WriteLiteral(">\r\n");

            
            #line 42 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                         if (Model.ShowButtons) { 

            
            #line default
            #line hidden
WriteLiteral("                            <img");

WriteAttribute("src", Tuple.Create(" src=\"", 3084), Tuple.Create("\"", 3135)
            
            #line 43 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
, Tuple.Create(Tuple.Create("", 3090), Tuple.Create<System.Object, System.Int32>(Url.Content( "~/Content/icons/mais_info.svg")
, 3090), false)
);

WriteLiteral(" height=\"20\"");

WriteLiteral(" />\r\n");

            
            #line 44 "..\..\Views\Shared\_UserPersonalDetailsFullWidth.cshtml"
                         }

            
            #line default
            #line hidden
WriteLiteral("                    </td>\r\n                </tr>\r\n            </table>\r\n       " +
"     <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n\r\n</div>");

        }
    }
}
#pragma warning restore 1591
