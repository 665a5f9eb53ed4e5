using QuabeLor.Core;
using QuabeLor.Core.Interfaces;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Enums;
using QuabeLor.Pages.HtmlHelpers;
using QuabeLor.Pages.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace QuabeLor.Example.Widgets
{
    /// <summary>
    /// As páginas dos controlos da fábrica de widgets (Html.Micro()), uma por grupo.
    /// </summary>
    [Export(typeof(IController))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class WidgetsController : Controller
    {
        static WidgetsController()
        {
            WidgetsApp.Init();
        }

        public ActionResult Touch() { return View(WidgetRow.Sample()); }

        public ActionResult BackOffice() { return View(WidgetRow.Sample()[1]); }

        public ActionResult Navigation() { return View(); }

        public ActionResult Forms() { return View(new WidgetForm { ID = 0, Nome = "Ana", Descricao = "Primeira", Resposta = YesOrNo.Sim, Activo = true, Telefone = "912345678" }); }

        public ActionResult GridColumns() { var rows = WidgetRow.Sample(); return View(new WidgetColumnsPage { Rows = rows, Primeiro = rows[0] }); }

        /// <summary>A lista de notificações do programa, com a ação de leitura e o evento escolhidos por quem a mostra.</summary>
        public ActionResult Notifications()
        {
            ViewBag.ReadAction = "Ler";
            ViewBag.ReadController = "Notificacoes";
            ViewBag.OnDataBound = "notificacoesCarregadas";
            return PartialView("~/Views/NotificationEditor/_IndexNotification.cshtml");
        }

        public ActionResult MissingOption(string control) { return View((object)control); }

        /// <summary>Uma partial desenhada em texto numa thread sem pedido (MvcUtils), devolvida como a página.</summary>
        public ActionResult RenderOutside()
        {
            var model = new UserPersonalDetailsViewModel { Nome = "Fora do pedido", ImageUrl = "~/Content/foto.png" };
            var html = Task.Run(() => MvcUtils.RenderViewToStringWithoutContext("~/Views/Widgets/_RenderedOutside.cshtml", model)).Result;
            return Content(html, "text/html");
        }
    }

    /// <summary>O que a aplicação liga no core para estas páginas: os relatórios de cada página (em MariaDB) e os textos dos enums.</summary>
    public static class WidgetsApp
    {
        public static void Init()
        {
            LojaContext.Registar();

            using (var db = CommonServices.GetObjectContext())
            {
                db.Execute(@"CREATE TABLE IF NOT EXISTS widgets_grupo_relatorio (ID BIGINT PRIMARY KEY, Nome VARCHAR(100) NOT NULL);
                             CREATE TABLE IF NOT EXISTS widgets_relatorio (ID BIGINT AUTO_INCREMENT PRIMARY KEY, SecurityKey VARCHAR(100) NOT NULL,
                               Location VARCHAR(200) NOT NULL, Description VARCHAR(200) NOT NULL, FileName VARCHAR(200) NOT NULL, refReportGroup BIGINT NOT NULL);");
            }

            // Um valor de enum mostra-se pela sua Description, ou pelo nome quando não a tem.
            CommonServices.EnumTranslator = (type, value) =>
            {
                var name = Enum.GetName(type, value);
                var description = type.GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
                return description != null ? description.Description : name;
            };
            CommonServices.GetReportsByLocation = location =>
            {
                using (var db = CommonServices.GetObjectContext())
                    return db.Read<WidgetRelatorio>("SELECT ID, SecurityKey, Location, Description, FileName, refReportGroup FROM widgets_relatorio WHERE Location = @location ORDER BY ID",
                        new { location }).Cast<IReport>().ToList();
            };
            CommonServices.GetNameReports = () =>
            {
                using (var db = CommonServices.GetObjectContext())
                    return db.Read<NamedItem>("SELECT ID, Nome AS Name FROM widgets_grupo_relatorio ORDER BY ID").ToList();
            };
        }
    }
}
