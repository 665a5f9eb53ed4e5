using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.DataObjects.MySQL;
using QuabeLor.Core.Interfaces;
using QuabeLor.Core.Types;
using QuabeLor.Tests.WidgetPages.Models;
using QuabeLor.Pages.Enums;
using QuabeLor.Pages.HtmlHelpers;
using QuabeLor.Pages.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace QuabeLor.Tests.WidgetPages.Controllers
{
    /// <summary>
    /// Pages showing the widget factory's controls, one page per group.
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

        public ActionResult MissingOption(string control) { return View((object)control); }

        /// <summary>A partial rendered to text on a thread with no request (MvcUtils), sent back as the page.</summary>
        public ActionResult RenderOutside()
        {
            var model = new UserPersonalDetailsViewModel { Nome = "Fora do pedido", ImageUrl = "~/Content/foto.png" };
            var html = Task.Run(() => MvcUtils.RenderViewToStringWithoutContext("~/Views/Widgets/_RenderedOutside.cshtml", model)).Result;
            return Content(html, "text/html");
        }
    }

    /// <summary>The example application's wiring of the core's hooks: its MariaDB context and the reports registered per page.</summary>
    public static class WidgetsApp
    {
        public static void Init()
        {
            if (CommonServices.GetObjectContext == null)
                CommonServices.GetObjectContext = () => new WidgetsContext();

            using (var db = CommonServices.GetObjectContext())
            {
                db.Execute(@"CREATE TABLE IF NOT EXISTS widgets_grupo_relatorio (ID BIGINT PRIMARY KEY, Nome VARCHAR(100) NOT NULL);
                             CREATE TABLE IF NOT EXISTS widgets_relatorio (ID BIGINT AUTO_INCREMENT PRIMARY KEY, SecurityKey VARCHAR(100) NOT NULL,
                               Location VARCHAR(200) NOT NULL, Description VARCHAR(200) NOT NULL, FileName VARCHAR(200) NOT NULL, refReportGroup BIGINT NOT NULL);");
            }

            // Enum values are shown by their Description, or by their name when they have none.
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

    /// <summary>The example's MariaDB context (connection string "QuabeLor").</summary>
    public class WidgetsContext : MySQLObjectContext
    {
        public WidgetsContext() : base(ConfigurationManager.ConnectionStrings["QuabeLor"].ConnectionString, DefaultLogger.Instance) { }

        protected override long GetUSR() { return 0; }

        protected override long GetPC() { return 0; }

        public override Result SoftDelete<T>(T item) { throw new NotSupportedException(); }

        public override Result SoftDelete<T>(long id) { throw new NotSupportedException(); }

        public override Result SoftDelete<T>(string where, object parameters = null) { throw new NotSupportedException(); }

        public override Result SoftDeleteRange<T>(IEnumerable<T> range) { throw new NotSupportedException(); }

        public override Result SoftDeleteRange<T>(List<long> ids) { throw new NotSupportedException(); }
    }
}
