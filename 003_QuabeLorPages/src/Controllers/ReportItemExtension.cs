/*
 * Walks a report item tree depth first and prefixes the Uri of each sub-report's UriReportSource
 * with a folder, recursing into all nested items.
 */
using System;
using System.IO;
using Telerik.Reporting;
using Telerik.Reporting.Parameters;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.XmlSerialization;

namespace QuabeLor.Pages.Controllers
{
    public static class ReportItemExtension
    {
        public static void MapSubReportsPath(this ReportItemBase item, string folder)
        {
            foreach (var bItem in item.Items)
            {
                SubReport subReport = bItem as SubReport;
                if (subReport != null && subReport.ReportSource is UriReportSource)
                {
                    UriReportSource reportUri = subReport.ReportSource as UriReportSource;
                    // Example: folder "C:\Reports" and Uri "Detalhe.trdx" give
                    // "C:\Reports\Detalhe.trdx"; under Path.Combine a rooted Uri stays unchanged.
                    reportUri.Uri =  System.IO.Path.Combine(folder, reportUri.Uri);
                }
                MapSubReportsPath(bItem, folder);
            }
        }
    }
}
