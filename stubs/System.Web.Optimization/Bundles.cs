// Stand-in for System.Web.Optimization (package not served): only the bundle-transform types that
// QuabeLor.Pages.MVC.VersionTransform uses.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    /// <summary>A transform applied to a bundle's response.</summary>
    public interface IBundleTransform
    {
        void Process(BundleContext context, BundleResponse response);
    }

    /// <summary>The context a bundle is built in.</summary>
    public class BundleContext
    {
    }

    /// <summary>The files a bundle is made of.</summary>
    public class BundleResponse
    {
        public BundleResponse(IEnumerable<BundleFile> files)
        {
            Files = files;
        }

        public IEnumerable<BundleFile> Files { get; set; }
    }

    /// <summary>One file of a bundle, by the virtual path it was included with.</summary>
    public class BundleFile
    {
        public BundleFile(string includedVirtualPath)
        {
            IncludedVirtualPath = includedVirtualPath;
        }

        public string IncludedVirtualPath { get; set; }
    }
}
