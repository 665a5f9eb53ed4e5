#pragma warning disable 1591
namespace QuabeLor.Example.Widgets.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    using QuabeLor.Example.Widgets;
    using QuabeLor.Pages.DynamicForms;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.ViewModels;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Widgets/Touch.cshtml")]
    public class Touch : System.Web.Mvc.WebViewPage<List<WidgetRow>>
    {
        public Touch()
        {
        }
        public override void Execute()
        {
            ViewBag.Title = "Touch";
            var micro = Html.Micro();
            var buttons = new QuabeLor.Pages.ViewModels.ButtonBuilder()
                .Add("touch-novo", "/Widgets/Touch", "SemSeguranca", content: "Novo")
                .Add("touch-sair", "", "SemSeguranca", clickHandler: "sair", content: "Sair");

            Write(micro.TouchKeyboardQuiosque("Nome", "kb1", "onTeclado"));
            Write(micro.NumericKeypad(new NumericKeypadViewModel { ContainerId = "teclado-numerico", IsNumberWithDecimals = true, ComVirgula = true }));
            Write(micro.CurrencyKeypad(new CurrencyKeypadViewModel("teclado-moeda", "300px", 8, 2)));
            Write(micro.NumericUpDown("quantidade", "120px", 20, 1, 3));
            Write(micro.ListViewTouch<WidgetRow>(new ListPagerOptionsViewModel
            {
                ListId = "lista", ContainerId = "lista-container", Title = "Produtos", PageSize = 4, ModelId = "ID",
                ClientTemplateId = "lista-template", DrawInfo = true, ReadActionName = "Rows", ReadControllerName = "Widgets"
            }));
            Write(micro.ShoppingBasket<WidgetRow>(c => { c.Bound(r => r.Nome); c.Bound(r => r.Preco); }, new ShoppingBasketViewModel
            {
                GridId = "cesto-grid", ContainerId = "cesto-grid-container", BasketContainerId = "cesto", Width = "", Title = "Cesto", PageSize = 5
            }));
            Write(micro.GridTouch<WidgetRow>(c => c.Bound(r => r.Nome), new GridPagerOptionsViewModel
            {
                GridId = "grelha", ContainerId = "grelha-container", Width = "", Title = "Grelha", PageSize = 5, DrawInfo = true, DrawExtraButtons = true, GridSelectionMode = GridSelectionMode.Multiple
            }, buttons));
            Write(micro.ContainerOverFlowTouch(new ContainerOverflowViewModel { Id = "deslizar", HtmlContent = "<p>Conteúdo a deslizar</p>" }));
            Write(micro.SchedulerTouch<WidgetEvento>(new SchedulerPagerOptionViewModel
            {
                SchedulerId = "agenda", ContainerId = "agenda-container", Title = "Agenda", Date = new DateTime(2024, 3, 4), DrawInfo = true,
                ReadActionName = "Eventos", ReadControllerName = "Widgets"
            }));
            Write(micro.Scheduler<WidgetEvento>(new SchedulerPagerOptionViewModel
            {
                SchedulerId = "agenda-dia", ContainerId = "agenda-dia-container", Title = "", DayView = true, Height = 400, Date = new DateTime(2024, 3, 4)
            }));
            Write(micro.UserConsole("consola", "100%", new UserPersonalDetailsViewModel { Nome = "Ana Lima", Turma = "5A", Saldo = "12,50 €", ImageUrl = "~/Content/ana.png" },
                "<b>Cartão activo</b>", buttons));
            Write(micro.UserPersonalDetails());
            Write(micro.UserPersonalDetailsFullWidth(new UserPersonalDetailsFullWidthViewModel { Title = "Cantina", IconUrl = "/Content/icons/cantina.svg", Nome = "Rui Sousa", Turma = "7B", Saldo = "3,20 €" }));
            Write(micro.ProgressBar("progresso", "Progresso"));
        }
    }
}
#pragma warning restore 1591
