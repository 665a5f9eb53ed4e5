/*
 * Bundle transform that appends a versaoSige query parameter to every file path in the bundle
 * response; for example ~/js/app.js with version 7 becomes ~/js/app.js?versaoSige=7.
 */
using System.Linq;
using System.Web.Optimization;

namespace QuabeLor.Pages.MVC
{
    public class VersionTransform : IBundleTransform
    {
        string Version = "";

        public VersionTransform(string version)
        {
            Version = version;
        }

        public void Process(BundleContext context, BundleResponse response)
        {
            response.Files.ToList().ForEach(P =>
            {
                if (!P.IncludedVirtualPath.Contains("?"))
                    P.IncludedVirtualPath += "?";
                P.IncludedVirtualPath += "versaoSige=" + Version;
            });
        }
    }
}
