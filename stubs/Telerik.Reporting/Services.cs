// Stand-in for Telerik Reporting (not served): the report service pieces the web program uses — a file
// cache, the report file resolver, and the REST reports controller base with RegisterClient and
// GetParameters (the parameters of a resolved report, with the client's values applied).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web.Http;
using Newtonsoft.Json;
using Telerik.Reporting.Cache.Interfaces;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.XmlSerialization;

namespace Telerik.Reporting.Cache.Interfaces
{
    public interface ICache
    {
        bool HasValue(string key);
        byte[] GetValue(string key);
        void SetValue(string key, byte[] value);
    }
}

namespace Telerik.Reporting.Cache.File
{
    public static class CacheFactory
    {
        /// <summary>A cache kept as files in the temp folder, one file per key.</summary>
        public static ICache CreateFileCache()
        {
            return new FileCache(Path.Combine(Path.GetTempPath(), "TelerikReportingCache"));
        }

        private class FileCache : ICache
        {
            private readonly string folder;

            public FileCache(string folder)
            {
                this.folder = folder;
                Directory.CreateDirectory(folder);
            }

            private string PathOf(string key)
            {
                using (var sha = SHA1.Create())
                    return Path.Combine(folder, BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(key))).Replace("-", ""));
            }

            public bool HasValue(string key) { return System.IO.File.Exists(PathOf(key)); }

            public byte[] GetValue(string key) { return HasValue(key) ? System.IO.File.ReadAllBytes(PathOf(key)) : null; }

            public void SetValue(string key, byte[] value) { System.IO.File.WriteAllBytes(PathOf(key), value); }
        }
    }
}

namespace Telerik.Reporting.Services
{
    public interface IReportResolver
    {
        ReportSource Resolve(string report);
    }

    /// <summary>Resolves a report name to the .trdx file of that name in a folder.</summary>
    public class ReportFileResolver : IReportResolver
    {
        private readonly string folder;

        public ReportFileResolver(string folder)
        {
            this.folder = folder;
        }

        public ReportSource Resolve(string report)
        {
            return ResolveReport(report);
        }

        protected virtual ReportSource ResolveReport(string report)
        {
            var path = Path.Combine(folder, report);
            if (!System.IO.File.Exists(path))
                return null;
            using (var f = System.IO.File.OpenRead(path))
                return new InstanceReportSource { ReportDocument = (Report)new ReportXmlSerializer().Deserialize(f) };
        }
    }
}

namespace Telerik.Reporting.Services.Engine
{
    /// <summary>The report a client asks about, with the parameter values it has chosen.</summary>
    public class ClientReportSource
    {
        [JsonProperty("report")]
        public string Report { get; set; }

        [JsonProperty("parameterValues")]
        public IDictionary<string, object> ParameterValues { get; set; }
    }

    /// <summary>A report parameter as the service describes it to the client.</summary>
    public class Parameter
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("value")]
        public object Value { get; set; }

        [JsonProperty("isVisible")]
        public bool IsVisible { get; set; }
    }
}

namespace Telerik.Reporting.Services.WebApi
{
    /// <summary>
    /// The REST service a report viewer talks to. A subclass gives the cache and the resolver; a client
    /// registers first and then asks for a report's parameters with its id.
    /// </summary>
    public abstract class ReportsControllerBase : ApiController
    {
        private ICache cache;

        protected abstract ICache CreateCache();

        protected abstract IReportResolver CreateReportResolver();

        private ICache Cache
        {
            get { return cache ?? (cache = CreateCache()); }
        }

        [HttpPost]
        public HttpResponseMessage RegisterClient()
        {
            var clientId = Guid.NewGuid().ToString("N");
            Cache.SetValue("client/" + clientId, Encoding.UTF8.GetBytes(DateTime.UtcNow.ToString("o")));
            return JsonResponse(HttpStatusCode.OK, new { clientId });
        }

        [HttpPost]
        public HttpResponseMessage GetParameters(string clientID, [FromBody] ClientReportSource reportSource)
        {
            if (string.IsNullOrEmpty(clientID) || !Cache.HasValue("client/" + clientID))
                return JsonResponse(HttpStatusCode.Gone, new { message = "Client " + clientID + " is not registered." });
            if (reportSource == null || string.IsNullOrEmpty(reportSource.Report))
                return JsonResponse(HttpStatusCode.BadRequest, new { message = "No report given." });

            var report = Load(CreateReportResolver().Resolve(reportSource.Report));
            if (report == null)
                return JsonResponse(HttpStatusCode.NotFound, new { message = "Report " + reportSource.Report + " not found." });

            var values = reportSource.ParameterValues ?? new Dictionary<string, object>();
            var parameters = report.ReportParameters.Select(p => new Parameter
            {
                Name = p.Name,
                Text = p.Text ?? p.Name,
                Type = p.Type,
                Value = values.ContainsKey(p.Name) ? values[p.Name] : p.Value,
                IsVisible = p.Visible,
            }).ToList();
            return JsonResponse(HttpStatusCode.OK, parameters);
        }

        private static Report Load(ReportSource source)
        {
            var instance = source as InstanceReportSource;
            if (instance != null)
                return instance.ReportDocument;
            var uri = source as UriReportSource;
            if (uri != null && System.IO.File.Exists(uri.Uri))
                using (var f = System.IO.File.OpenRead(uri.Uri))
                    return (Report)new ReportXmlSerializer().Deserialize(f);
            return null;
        }

        private static HttpResponseMessage JsonResponse(HttpStatusCode status, object body)
        {
            return new HttpResponseMessage(status)
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            };
        }
    }
}
