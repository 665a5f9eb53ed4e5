/*
 * Loads report definitions from XML files in a folder and hands them to the reporting service.
 * ResolveReport, which the base file resolver calls, passes the stored Folder to the static
 * MakeReportSouce. That method checks both path parts, deserializes the file and hides the
 * parameters of top-level reports. It then rewrites sub-report URIs with MapSubReportsPath and
 * wraps the report in an InstanceReportSource.
 */
using QuabeLor.Pages.Reports;
using QuabeLor.Pages.Utils;
using System;
using System.Linq;
using System.Web;
using System.Xml;
using Telerik.Reporting;
using Telerik.Reporting.Parameters;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.XmlSerialization;

namespace QuabeLor.Pages.Controllers
{
    public class CustomReportResolver : ReportFileResolver
    {
        public string Folder { get; set; }

        public CustomReportResolver(string folder) : base(folder)
        {
            Folder = folder;
        }

        protected override ReportSource ResolveReport(string reportName)
        {
            return CustomReportResolver.MakeReportSouce(Folder, reportName);
        }

        public static ReportSource MakeReportSouce(string Folder, string reportName, bool subReport = false)
        {
            // A null folder, or one containing a "../" or "..\" segment, throws ArgumentException
            // before any file is opened.
            if (Folder == null || Folder.Contains("../") || Folder.Contains("..\\"))
            {
                throw new ArgumentException("Invalid file path");
            }
            // The report name must also be relative, because Path.Combine drops Folder when its
            // second argument is rooted.
            if (reportName == null || reportName.Contains("../") || reportName.Contains("..\\") || System.IO.Path.IsPathRooted(reportName))
            {
                throw new ArgumentException("Invalid file path");
            }

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.DtdProcessing = DtdProcessing.Ignore; //prevent DTD processing

            using (XmlReader reader = XmlReader.Create(System.IO.Path.Combine(Folder, reportName), settings))
            {

                ReportXmlSerializer xmlSerializer = new ReportXmlSerializer();
                Report report = (Telerik.Reporting.Report)xmlSerializer.Deserialize(reader);
                report.Error += new ErrorEventHandler(report_Error);

                // Sub-reports pass subReport true, so their parameters keep their declared
                // visibility; a top-level report has all of its parameters hidden.
                if (!subReport)
                {
                    foreach (ReportParameter param in report.ReportParameters)
                        param.Visible = false;
                }


                // Runs after deserialization so that relative sub-report URIs become paths under
                // Folder.
                report.MapSubReportsPath(Folder);
                var instanceReportSource = new InstanceReportSource();
                instanceReportSource.ReportDocument = report;


                // Returning inside the using block disposes the reader; the report object is
                // already built and no longer needs it.
                return instanceReportSource;
            }
        }

        private static void report_Error(object sender, ErrorEventArgs eventArgs)
        {
        }
    }
}
