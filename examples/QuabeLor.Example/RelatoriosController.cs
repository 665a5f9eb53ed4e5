using System.IO;
using QuabeLor.Pages.Controllers;
using Telerik.Reporting.Services;

namespace QuabeLor.Example
{
    /// <summary>
    /// O serviço de relatórios (api/Relatorios/…) sobre os ficheiros .trdx da pasta Reports do plug-in.
    /// </summary>
    public class RelatoriosController : WebReportsController
    {
        public static string Pasta => Path.Combine(Path.GetDirectoryName(typeof(RelatoriosController).Assembly.Location), "Reports");

        protected override IReportResolver CreateReportResolver()
        {
            return new CustomReportResolver(Pasta);
        }
    }
}
