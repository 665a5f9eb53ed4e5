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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Widgets/Navigation.cshtml")]
    public class Navigation : System.Web.Mvc.WebViewPage<dynamic>
    {
        public Navigation()
        {
        }
        public override void Execute()
        {
            ViewBag.Title = "Navegação";
            var micro = Html.Micro();
            var menu = new MenuItemBuilder();
            var alunos = menu.AddItem("Alunos", "SemSeguranca", "Index", "Alunos", iconClass: "icone-alunos");
            alunos.AddChild("Novo aluno", "SemSeguranca", "Create", "Alunos");
            menu.AddItem("Ajuda", "SemSeguranca", javaScriptCall: "abrirAjuda()");
            var botoes = new QuabeLor.Pages.ViewModels.ButtonBuilder()
                .Add("nav-inicio", "/Widgets/Touch", "SemSeguranca", content: "Início")
                .Add("nav-ajuda", "", "SemSeguranca", clickHandler: "abrirAjuda", content: "Ajuda");

            Write(micro.ContextMenu("menu-contexto", menu));
            Write(micro.TopMenu("menu-topo", menu));
            Write(Html.Partial("_ModuleMenu"));
            Write(micro.BreadCrumb("migalhas", "/Widgets/Navigation"));
            Write(micro.SelectReceiver("destinatarios", new SelectReceiverViewModel { ParentViewModelPropertyName = "Destinatarios" }, "layout"));
            Write(micro.FullCalendar(p =>
            {
                p.ID = "calendario";
                p.DefaultDate = new DateTime(2024, 3, 4);
                p.Selectable = true;
                p.Events.Add(new CalendarEvents { id = 1, title = "Reunião", start = "2024-03-05", end = "2024-03-05", allDay = true });
                p.DisabledDates = new List<DateTime> { new DateTime(2024, 3, 8) };
                p.HiddenDays = new List<DayOfWeek> { DayOfWeek.Sunday };
                p.ClientSideEvents.DisabledSelected = "diaIndisponivel";
            }));
            Write(micro.ButtonList(botoes, parentClass: true));
            Write(micro.ButtonListForGrid("grelha", botoes));
            Write(micro.ButtonLinkList(botoes));
        }
    }
}
#pragma warning restore 1591
