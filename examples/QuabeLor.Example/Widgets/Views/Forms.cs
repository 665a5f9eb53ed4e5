#pragma warning disable 1591
namespace QuabeLor.Example.Widgets.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Types;
    using QuabeLor.Example.Widgets;
    using QuabeLor.Pages.DynamicForms;
    using QuabeLor.Pages.Enums;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.HtmlHelpers.FullCalendar.Helper;
    using QuabeLor.Pages.ViewModels;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Widgets/Forms.cshtml")]
    public class Forms : System.Web.Mvc.WebViewPage<WidgetForm>
    {
        public Forms()
        {
        }
        public override void Execute()
        {
            ViewBag.Title = "Formulário";
            var micro = Html.Micro<WidgetForm>();
            var parametro = new QuabeLor.Core.Types.CKeyValue<System.Reflection.MemberInfo, object>(typeof(WidgetParametros).GetProperty("Codigo"), "A1");

            Write(micro.LabelAndEditor(m => m.Nome));
            Write(micro.LabelAndEditor(m => m.Activo));
            Write(micro.LinkAndEditor(typeof(string), "Extra", "texto", "Extra"));
            Write(micro.LinkAndEditor(parametro, "Código", "Index", "Widgets"));
            Write(micro.LabelAndDisplay(m => m.Nome));
            Write(micro.LabelAndDisplay("codigo", "Código"));
            Write(micro.LabelAndDisplayAndButton(m => m.Descricao, canShowButton: true, buttonClickEvent: "editar", buttonName: "editar-descricao"));
            Write(micro.LabelAndText(m => m.Descricao));
            Write(micro.LabelAndDropDown(m => m.Resposta));
            Write(micro.EntityListGrid<WidgetLinha>("linhas", "Widgets", c => c.Bound(l => l.Nome)));
            Write(micro.HiddenParentID(Model, 7, m => m.refGrupo));
            Write(micro.Uploader("Widgets", "Upload", onSuccess: "enviado", multipleFiles: true, filters: new List<string> { ".csv" }));
            Write(micro.RGPD("Ficha", "Widgets", "DadosPessoais", true, Model.ID));
        }
    }
}
#pragma warning restore 1591
