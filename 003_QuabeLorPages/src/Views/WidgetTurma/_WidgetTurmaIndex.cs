#pragma warning disable 1591

namespace QuabeLor.Pages.Views.WidgetTurma
{
    #line 1 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Linq;
    
    #line 2 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Routing;
    
    #line 5 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
    using Kendo.Mvc.Extensions;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    
    #line 8 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
    using QuabeLor.Pages;
    
    #line default
    #line hidden
    using QuabeLor.Pages.Controls;
    using QuabeLor.Pages.Controls.Base;
    
    #line 9 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
    using QuabeLor.Pages.Models;
    
    #line default
    #line hidden
    using QuabeLor.Pages.Models.Base;
    using QuabeLor.Pages.Models.Interfaces;
    
    #line 10 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
    using QuabeLor.Pages.ViewModels;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WidgetTurma/_WidgetTurmaIndex.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class _WidgetTurmaIndex : System.Web.Mvc.WebViewPage<QuabeLor.Pages.Models.WidgetTurmaListView>
    {
        public _WidgetTurmaIndex()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
  
    ViewBag.Title = Model.Title;
    var currentDate = DateTime.Now.ToString("dd/MM/yyyy");

#line default
#line hidden
            WriteLiteral("\r\n<script");

            WriteLiteral(" type=\"text/x-kendo-tmpl\"");

            WriteLiteral(" id=\"template\"");

            WriteLiteral(">\r\n    <div class=\"user-item\"\r\n         data-id=\"#:UtilizadorID#\"\r\n         data" +
                "-nome=\"#:Nome#\"\r\n         data-marcadas=\"#:RefeicoesMarcadas#\"\r\n         data-c" +
                "onsumidas=\"#:RefeicoesConsumidas#\">\r\n        <div class=\"estado1\">#= getEstadoM" +
                "arcacao(RefeicoesMarcadas) #</div>\r\n        <div class=\"estado2\">#= getEstadoCons" +
                "umo(RefeicoesMarcadas, RefeicoesConsumidas) #</div>\r\n        <img src=\"");

#line 21 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
      Write(Url.Action("View", "Imagem"));

#line default
#line hidden
            WriteLiteral("/#:refImagem#\" alt=\"#:Nome# image\" />\r\n        <div class=\"nome\">#:Nome#</d" +
                "iv>\r\n        <h3>#:UtilizadorID#</h3>\r\n    </div>\r\n</script>\r\n\r\n<script>\r\n    fu" +
                "nction getUsers() {\r\n        var users = [];\r\n\r\n        $(\'div.k-state-selected\'" +
                ").each(function () {\r\n            var user = {\r\n                UtilizadorID: $(" +
                "this).data(\"id\"),\r\n                RefeicoesConsumidas: $(this).data(\"consumid" +
                "as\"),\r\n                RefeicoesMarcadas: $(this).data(\"marcadas\")\r\n            " +
                "}\r\n            users.push(user);\r\n        });\r\n\r\n        return users;\r\n    }\r" +
                "\n\r\n    function marcarRefeicoes() {\r\n        if ($(\'div.k-state-selected\').length" +
                " > 0) {\r\n            $.ajax({\r\n                url: \'");

#line 48 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
                  Write(Url.Action("ViewMarcarRefeicoes", "WidgetTurma"));

#line default
#line hidden
            WriteLiteral("\',\r\n                type: \"POST\",\r\n                data: {\r\n               " +
                "     refeitorioID: $(\"#refeitorios\").data(\"kendoDropDownList\").value(),\r\n           " +
                "         periodoID: $(\"#periodos\").data(\"kendoDropDownList\").value(),\r\n         " +
                "           targetDate: $(\"#datepicker\").data(\"kendoDatePicker\").value().toISOStrin" +
                "g()\r\n                }\r\n            }).done(function (data) {\r\n                " +
                "$(\"#window-instance\").data(\"kendoWindow\").center().content(data);\r\n               " +
                " $(\"#window-instance\").data(\"kendoWindow\").open();\r\n            });\r\n        }" +
                "\r\n    }\r\n\r\n    function desmarcarRefeicoes() {\r\n        if ($(\'div.k-state-sel" +
                "ected\').length > 0) {\r\n            $.ajax({\r\n                url: \'");

#line 78 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
                  Write(Url.Action("DesmarcarRefeicoes", "WidgetTurma"));

#line default
#line hidden
            WriteLiteral("\',\r\n                type: \"POST\",\r\n                data: {\r\n               " +
                "     refeitorioID: $(\"#refeitorios\").data(\"kendoDropDownList\").value(),\r\n           " +
                "         periodoID: $(\"#periodos\").data(\"kendoDropDownList\").value(),\r\n             " +
                "       periodoNome: $(\"#periodos\").data(\"kendoDropDownList\").text(),\r\n            " +
                "        data: $(\"#datepicker\").data(\"kendoDatePicker\").value().toISOString(),\r\n    " +
                "                users: getUsers()\r\n                }\r\n            }).done(fun" +
                "ction () {\r\n                refreshListView();\r\n            });\r\n        }\r\n    }" +
                "\r\n\r\n    function consumirRefeicoes() {\r\n        if ($(\'div.k-state-selected\').len" +
                "gth > 0) {\r\n            $.ajax({\r\n                url: \'");

#line 104 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
                  Write(Url.Action("ConsumirRefeicoes", "WidgetTurma"));

#line default
#line hidden
            WriteLiteral("\',\r\n                type: \"POST\",\r\n                data: {\r\n               " +
                "     refeitorioID: $(\"#refeitorios\").data(\"kendoDropDownList\").value(),\r\n           " +
                "         periodoID: $(\"#periodos\").data(\"kendoDropDownList\").value(),\r\n             " +
                "       periodoNome: $(\"#periodos\").data(\"kendoDropDownList\").text(),\r\n            " +
                "        data: $(\"#datepicker\").data(\"kendoDatePicker\").value().toISOString(),\r\n    " +
                "                users: getUsers()\r\n                }\r\n            }).done(fun" +
                "ction () {\r\n                refreshListView();\r\n            });\r\n        }\r\n    }" +
                "\r\n\r\n    function anularRefeicoes() {\r\n        if ($(\'div.k-state-selected\').leng" +
                "th > 0) {\r\n           \r\n            $.ajax({\r\n                url: \'");

#line 131 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
                  Write(Url.Action("AnularRefeicoes", "WidgetTurma"));

#line default
#line hidden
            WriteLiteral("\',\r\n                type: \"POST\",\r\n                data: {\r\n               " +
                "     refeitorioID: $(\"#refeitorios\").data(\"kendoDropDownList\").value(),\r\n           " +
                "         periodoID: $(\"#periodos\").data(\"kendoDropDownList\").value(),\r\n             " +
                "       periodoNome: $(\"#periodos\").data(\"kendoDropDownList\").text(),\r\n            " +
                "        data: $(\"#datepicker\").data(\"kendoDatePicker\").value().toISOString(),\r\n    " +
                "                users: getUsers()\r\n                }\r\n            }).done(fun" +
                "ction () {\r\n                refreshListView();\r\n            });\r\n        }\r\n    }" +
                "\r\n\r\n    function getEstadoMarcacao(RefeicoesMarcadas) {\r\n        var estado = Re" +
                "feicoesMarcadas > 0 ? \"Marcada\" : \"Não Marcada\";\r\n        return estado;\r\n    " +
                "}\r\n\r\n    function getEstadoConsumo(RefeicoesMarcadas, RefeicoesConsumidas) {\r\n " +
                "       if (RefeicoesMarcadas > 0) {\r\n            var estado = RefeicoesConsumidas" +
                " > 0 ? \"Consumida\" : \"Não Consumida\";\r\n            return estado;\r\n        }\r\n\r" +
                "\n        return \"\";\r\n    }\r\n\r\n    function selectAll() {\r\n        $(\'div.user-" +
                "item\').each(function () {\r\n            $(this).addClass(\"k-state-selected\");\r\n    " +
                "    });\r\n    }\r\n\r\n    function removeAll() {\r\n        $(\'div.user-item\').each(" +
                "function () {\r\n            $(this).removeClass(\"k-state-selected\");\r\n        });\r" +
                "\n    }\r\n\r\n    function getFilters() {\r\n        var turmaID = $(\"#turmas\").data(\"k" +
                "endoDropDownList\").value() !== \"\" ? $(\"#turmas\").data(\"kendoDropDownList\").value" +
                "() : 0;\r\n        var refeitorioID = $(\"#refeitorios\").data(\"kendoDropDownList\").v" +
                "alue();\r\n        var targetDate = $(\"#datepicker\").data(\"kendoDatePicker\").value" +
                "();\r\n        var periodoID = $(\"#periodos\").data(\"kendoDropDownList\").value();\r" +
                "\n        return { turmaID: turmaID, targetDate: targetDate, periodoID: periodoID, r" +
                "efeitorioID: refeitorioID }\r\n    }\r\n\r\n    function refreshListView() {\r\n       " +
                " $(\"#listView\").data(\"kendoListView\").dataSource.read();\r\n    }\r\n\r\n    function li" +
                "stView_dataBound() {\r\n        $(\".user-item\").on(\"click\", function () {\r\n         " +
                "   if ($(this).hasClass(\"disabled\"))\r\n                return;\r\n            $(this" +
                ").toggleClass(\"k-state-selected\");\r\n        });\r\n\r\n        var today = new Date();" +
                "\r\n        today.setHours(0, 0, 0, 0);\r\n        var date = new Date($(\"#datepicker" +
                "\").data(\"kendoDatePicker\").value());\r\n\r\n        if (date < today) {\r\n            " +
                "$(\'div.user-item\').each(function () {\r\n                $(this).addClass(\"disabled" +
                "\");\r\n            });\r\n        } else {\r\n            $(\'div.user-item\').each(fun" +
                "ction () {\r\n                $(this).removeClass(\"disabled\");\r\n            });\r\n  " +
                "      }\r\n    }\r\n</script>\r\n\r\n<div");

            WriteLiteral(" class=\"panel panel-default panel-container\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"panel-heading clearfix\"");

            WriteLiteral(">\r\n        <span");

            WriteLiteral(" class=\"bold pull-left\"");

            WriteLiteral(">");

#line 237 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
                              Write(ViewBag.Title);

#line default
#line hidden
            WriteLiteral("</span>\r\n    </div>\r\n\r\n    <div");

            WriteLiteral(" class=\"row no-margin headers\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"col-md-3 col-xs-3\"");

            WriteLiteral(">Escola</div>\r\n        <div");

            WriteLiteral(" class=\"col-md-2 col-xs-2\"");

            WriteLiteral(">Turma</div>\r\n        <div");

            WriteLiteral(" class=\"col-md-2 col-xs-2\"");

            WriteLiteral(">Refeitorio</div>\r\n        <div");

            WriteLiteral(" class=\"col-md-2 col-xs-2\"");

            WriteLiteral(">Periodo</div>\r\n        <div");

            WriteLiteral(" class=\"col-md-3 col-xs-3\"");

            WriteLiteral(">Data</div>\r\n    </div>\r\n\r\n    <div");

            WriteLiteral(" class=\"row no-margin filters\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"col-md-3 col-xs-3 padding\"");

            WriteLiteral(">\r\n");

            WriteLiteral("            ");

#line 253 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
       Write(Html.Kendo().DropDownList()
                .Name("estabelecimentos").DataSource(source => { source.Read(read => { read.Action("GetEstabelecimentos", "WidgetTurma"); }); })
                .DataValueField("ID").DataTextField("Name")
                .SelectedIndex(0).HtmlAttributes(new { style = "width: 100%" }));

#line default
#line hidden
            WriteLiteral("\r\n        </div>\r\n\r\n        <div");

            WriteLiteral(" class=\"col-md-2 col-xs-2 padding\"");

            WriteLiteral(">\r\n");

            WriteLiteral("            ");

#line 258 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
       Write(Html.Kendo().DropDownList()
                .Name("turmas").DataSource(source => { source.Read(read => { read.Action("GetTurmas", "WidgetTurma"); }); })
                .DataValueField("ID").DataTextField("Name")
                .CascadeFrom("estabelecimentos").CascadeFromField("refEstabelecimento").SelectedIndex(0).Events(ev => ev.Change("refreshListView").DataBound("refreshListView"))
                .HtmlAttributes(new { style = "width: 100%" }));

#line default
#line hidden
            WriteLiteral("\r\n        </div>\r\n\r\n        <div");

            WriteLiteral(" class=\"col-md-2 col-xs-2 padding\"");

            WriteLiteral(">\r\n");

            WriteLiteral("            ");

#line 264 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
       Write(Html.Kendo().DropDownList()
                .Name("refeitorios").DataSource(source => { source.Read(read => { read.Action("GetRefeitorios", "WidgetTurma"); }); })
                .DataValueField("ID").DataTextField("Name")
                .CascadeFrom("estabelecimentos").CascadeFromField("refEstabelecimento").SelectedIndex(0).Events(ev => ev.Change("refreshListView").DataBound("refreshListView"))
                .HtmlAttributes(new { style = "width: 100%" }));

#line default
#line hidden
            WriteLiteral("\r\n        </div>\r\n\r\n        <div");

            WriteLiteral(" class=\"col-md-2 col-xs-2 padding\"");

            WriteLiteral(">\r\n");

            WriteLiteral("            ");

#line 270 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
       Write(Html.Kendo().DropDownList()
                .Name("periodos").DataSource(source => { source.Read(read => { read.Action("GetPeriodos", "WidgetTurma"); }); })
                .DataValueField("ID").DataTextField("Name")
                .SelectedIndex(0).Events(ev => ev.Change("refreshListView"))
                .HtmlAttributes(new { style = "width: 100%" }));

#line default
#line hidden
            WriteLiteral("\r\n        </div>\r\n\r\n        <div");

            WriteLiteral(" class=\"col-md-3 col-xs-3 padding\"");

            WriteLiteral(">\r\n");

            WriteLiteral("            ");

#line 276 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
       Write(Html.Kendo().DatePicker()
                .Name("datepicker")
                .Value(currentDate)
                .Events(ev => ev.Change("refreshListView"))
                .HtmlAttributes(new { style = "width: 100%" }));

#line default
#line hidden
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    \r\n    <div");

            WriteLiteral(" class=\"row no-margin buttons\"");

            WriteLiteral(">\r\n");

            WriteLiteral("        ");

#line 283 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
   Write(Html.Kendo()
                .Button()
                .Name("select-all")
                .HtmlAttributes(new { type = "button", @class = "k-primary" } )
                .Content("Todos")
                .Events(e => e.Click("selectAll")));

#line default
#line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("        ");

#line 289 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
   Write(Html.Kendo()
                .Button()
                .Name("remove-all")
                .HtmlAttributes(new { type = "button", @class = "k-primary" } )
                .Content("Nenhum")
                .Events(e => e.Click("removeAll")));

#line default
#line hidden
            WriteLiteral("\r\n    </div>\r\n    \r\n    <div");

            WriteLiteral(" class=\"demo-section k-content\"");

            WriteLiteral(">\r\n");

            WriteLiteral("        ");

#line 295 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
   Write(Html.Kendo()
                    .ListView<lvUtilizadoresList>()
                    .Name("listView")
                    .TagName("div")
                    .ClientTemplateId("template")
                    .DataSource(Model.DataSourceConfigurator)
                    .Events(e => e.DataBound("listView_dataBound")));

#line default
#line hidden
            WriteLiteral("\r\n    </div>\r\n    \r\n    <div");

            WriteLiteral(" class=\"row no-margin buttons\"");

            WriteLiteral(">\r\n");

            WriteLiteral("        ");

#line 303 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
   Write(Html.Kendo()
                .Button()
                .Name(Model.btn1text)
                .HtmlAttributes(new { type = "button", @class = "k-primary" } )
                .Content(Model.btn1text)
                .Events(e => e.Click(Model.btn1click)));

#line default
#line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("        ");

#line 310 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
   Write(Html.Kendo()
                .Button()
                .Name(Model.btn2text)
                .HtmlAttributes(new { type = "button", @class = "k-primary" } )
                .Content(Model.btn2text)
                .Events(e => e.Click(Model.btn2click)));

#line default
#line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("        ");

#line 317 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
   Write(Html.Kendo()
                .Button()
                .Name("Consumir")
                .HtmlAttributes(new { type = "button", @class = "k-primary" } )
                .Content("Consumir")
                .Events(e => e.Click("consumirRefeicoes")));

#line default
#line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("        ");

#line 324 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
   Write(Html.Kendo()
                .Button()
                .Name("Anular")
                .HtmlAttributes(new { type = "button", @class = "k-primary" } )
                .Content("Anular")
                .Events(e => e.Click("anularRefeicoes")));

#line default
#line hidden
            WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n");

#line 330 "..\..\Views\WidgetTurma\_WidgetTurmaIndex.cshtml"
Write(Html.Kendo()
    .Window()
    .Name("window-instance")
    .Modal(true)
    .Width(630)
    .Height(400)
    .Visible(false)
    .Draggable()
    .Title("")
    .Animation(animation =>
    {
        animation.Open(open => open.Fade(FadeDirection.In).Duration(AnimationDuration.Fast));
        animation.Close(close => close.Reverse().Fade(FadeDirection.In).Duration(AnimationDuration.Fast));
    })
);

#line default
#line hidden
            WriteLiteral("\r\n\r\n<style>\r\n    .padding {\r\n        padding: 0 3px !important;\r\n    }\r\n\r\n  " +
                "  .no-margin {\r\n        margin: 0 !important;\r\n        padding-bottom: 10px;\r\n " +
                "   }\r\n\r\n    .headers {\r\n        font-weight: bold;\r\n        padding-top: 10px;" +
                "\r\n    }\r\n\r\n    .user-item {\r\n        -webkit-box-sizing: border-box;\r\n        " +
                "-moz-box-sizing: border-box;\r\n        box-sizing: border-box;\r\n        float: lef" +
                "t;\r\n        width: 20%;\r\n        height: 255px;\r\n        padding: 0;\r\n        " +
                "cursor: pointer;\r\n    }\r\n\r\n    .user-item img {\r\n        width: 120px;\r\n      " +
                "  height: 140px;\r\n        padding-top: 10px;\r\n    }\r\n\r\n    .user-item h3 {\r\n    " +
                "    margin: 0 auto;\r\n        padding-top: 10px;\r\n        font-size: .9em;\r\n      " +
                "  overflow: hidden;\r\n        max-width: 90%;\r\n        text-transform: uppercase;\r" +
                "\n    }\r\n\r\n    .user-item .nome {\r\n        overflow: hidden;\r\n        margin: 10p" +
                "x 5px 0;\r\n        font-size: .9em;\r\n        text-transform: uppercase;\r\n        he" +
                "ight: 27px;\r\n    }\r\n\r\n    .user-item .estado1 {\r\n        margin: 10px 5px 0;\r\n  " +
                "      height: 15px;\r\n        font-weight: bold;\r\n    }\r\n\r\n    .user-item .estado2" +
                " {\r\n        margin: 0 5px 0;\r\n        height: 15px;\r\n        font-weight: bold;\r" +
                "\n    }\r\n\r\n    .disabled {\r\n        opacity: 0.4;\r\n        cursor: not-allowed;\r\n  " +
                "  }\r\n\r\n    .demo-section .k-listview:after {\r\n        content: \".\";\r\n        dis" +
                "play: block;\r\n        height: 0;\r\n        clear: both;\r\n        visibility: hidden" +
                ";\r\n    }\r\n\r\n    .demo-section {\r\n        margin: 10px 0;\r\n    }\r\n</style>");

        }
    }
}
#pragma warning restore 1591
