/*
 * Base Web API reports controller that keeps its cache in files and adds a ParametersDescription
 * action. That action registers a client with the inherited reporting service and requests the
 * parameters of the named report. It returns only the visible ones and blocks synchronously on
 * each response.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;
using QuabeLor.Pages.Reports;
using Newtonsoft.Json;
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;

namespace QuabeLor.Pages.Controllers
{
    public abstract class WebReportsController : ReportsControllerBase
    {
        public string ReportsPath
        {
            get
            {
                // Maps the application-relative Reports folder on every access, so it needs a
                // current HttpContext.
                return HttpContext.Current.Server.MapPath("~/Reports");
            }
        }

        protected override Telerik.Reporting.Cache.Interfaces.ICache CreateCache()
        {
            return CacheFactory.CreateFileCache();
        }

        [ActionName("ParametersDescription")]
        [HttpGet]
        public List<Parameter> GetParametersDescription(string reportName, Dictionary<string, object> values)
        {
            // A non-success status throws HttpRequestException, both here and after GetParameters.
            var clienteResp = RegisterClient();
            clienteResp.EnsureSuccessStatusCode();
            Client client = JsonConvert.DeserializeObject<Client>(clienteResp.Content.ReadAsStringAsync().Result);

            // The ".trdx" extension is appended, so reportName "Vendas" requests "Vendas.trdx".
            ClientReportSource rSource = new ClientReportSource()
            {
                Report = reportName + ".trdx"
            };
            if (values != null)
            {
                rSource.ParameterValues = values;
            }

            clienteResp = GetParameters(client.clientId, rSource);
            clienteResp.EnsureSuccessStatusCode();
            var str = clienteResp.Content.ReadAsStringAsync().Result;
            List<Parameter> lista = JsonConvert.DeserializeObject<List<Parameter>>(str);

            // Removes items in place; the returned list holds only parameters whose IsVisible is
            // true.
            lista.RemoveAll(p => !p.IsVisible);

            return lista;
        }
    }
}
