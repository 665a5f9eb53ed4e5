/*
 * Reads a Telerik report definition from an XML file and exposes selected report parameters as
 * typed values. The constructor only stores the path. Load must run before any other property is
 * read, because all of them except FileName use the deserialized report. Missing parameters fall
 * back to defaults: an empty array or string, 1, or false. The Client type only carries a client
 * id string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using NLog;
using Telerik.Reporting;
using Telerik.Reporting.XmlSerialization;

namespace QuabeLor.Pages.Reports
{
    public class Client
    {
        public string clientId { get; set; }
    }
    public class ReportParser
    {
        static Logger log = LogManager.GetCurrentClassLogger();

        private string _FileName;

        private Report report;

        public ReportParser(string fileName)
        {
            this._FileName = fileName;
        }

        public void Load()
        {
            using (FileStream f = System.IO.File.OpenRead(_FileName))
            {
                try
                {
                    ReportXmlSerializer xmlSerializer = new ReportXmlSerializer();
                    // The result is cast with as, so a file whose root is not a Report leaves
                    // report null instead of throwing here.
                    report = xmlSerializer.Deserialize(f) as Report;
                }
                catch (Exception e)
                {
                    // The caught exception is only logged; callers get a new exception naming the
                    // file without its extension.
                    log.Error(e);
                    throw new Exception("Error parsing:" + FileName);
                }
            }
        }

        public string[] Locations
        {
            get
            {
                if (report.ReportParameters["Locations"] == null)
                    return new string[] { };
                if (report.ReportParameters["Locations"].Value == null)
                    return new string[] { };
                // The value is comma separated, and RemoveEmptyEntries drops blanks, so ",a,,b"
                // yields a and b.
                var strlist = ((string)report.ReportParameters["Locations"].Value).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Strips one leading and one trailing slash from each entry, so "/north/" becomes
                // "north" and a lone "/" becomes an empty string.
                strlist = strlist.ToList().Select(p =>
                {
                    if (p.StartsWith("/")) p = p.Remove(0, 1);
                    if (p.EndsWith("/")) p = p.Remove(p.Length - 1, 1);
                    return p;
                }).ToArray();

                return strlist;
            }
        }

        public string SecurityKey
        {
            get
            {
                if (report.ReportParameters["SecurityKey"] == null)
                    return "";
                return (string)report.ReportParameters["SecurityKey"].Value;
            }
        }

        public string Grupo
        {
            get
            {
                if (report.ReportParameters["Grupo"] == null)
                    return "";
                return (string)report.ReportParameters["Grupo"].Value;
            }
        }

        public string DisplayName
        {
            get { 
                return report.Name;
            }
        }

        public string FileName
        {
            get
            {
                FileInfo fi = new FileInfo(_FileName);
                // Drops the last five characters of the file name as its extension; a name shorter
                // than five characters makes Remove throw.
                return fi.Name.Remove(fi.Name.Length - 5, 5);
            }
        }

        public bool IsRGPD
        {
            get {
                // Only the presence of a parameter named RGPD counts; its value is never read.
                return report.ReportParameters.Any(x => x.Name == "RGPD");
            }
        }

        public int? TipoRelatorio
        {
            get
            {
                // A missing parameter and a value that does not parse as an integer both yield 1,
                // so this returns a number rather than null.
                if (report.ReportParameters["TipoRelatorio"] == null)
                    return 1;

                int result;
                if (Int32.TryParse(report.ReportParameters["TipoRelatorio"].Value.ToString(), out result))
                    return result;
                else
                    return 1;
            }
        }

        public string SYSID
        {
            get
            {
                if (report.ReportParameters["SYSID"] == null)
                    return string.Empty;

                return report.ReportParameters["SYSID"].Value.ToString();
            }
        }
    }
}
