// Stand-in for RazorGenerator.Mvc's PrecompiledMvcEngine (package not served): a view engine over Razor views
// compiled into assemblies (classes with [PageVirtualPath]), also the IVirtualPathFactory WebPages asks for
// _ViewStart pages and layouts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.WebPages;

namespace RazorGenerator.Mvc
{
    public class PrecompiledMvcEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        private readonly Dictionary<string, Type> mappings = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public PrecompiledMvcEngine(params Assembly[] assemblies)
        {
            AreaViewLocationFormats = new[] { "~/Areas/{2}/Views/{1}/{0}.cshtml", "~/Areas/{2}/Views/Shared/{0}.cshtml" };
            AreaMasterLocationFormats = AreaViewLocationFormats;
            AreaPartialViewLocationFormats = AreaViewLocationFormats;
            ViewLocationFormats = new[] { "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml" };
            MasterLocationFormats = ViewLocationFormats;
            PartialViewLocationFormats = ViewLocationFormats;
            FileExtensions = new[] { "cshtml" };

            foreach (var assembly in assemblies)
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types.Where(t => typeof(WebPageRenderingBase).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    var attribute = type.GetCustomAttribute<PageVirtualPathAttribute>();
                    if (attribute != null)
                        mappings[attribute.VirtualPath] = type;
                }
            }
        }

        /// <summary>Virtual path → compiled view type.</summary>
        protected IDictionary<string, Type> Mappings => mappings;

        /// <summary>
        /// Only the compiled mappings are checked. This stub has no UsePhysicalViewsIfNewer or
        /// PreemptPhysicalFiles settings, so a .cshtml file on disk never takes the place of a
        /// compiled view, which the package's engine can allow when those settings are used.
        /// </summary>
        protected override bool FileExists(ControllerContext controllerContext, string virtualPath) => Exists(virtualPath);

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath) =>
            CreateView(partialPath, mappings[partialPath], null, false);

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath) =>
            CreateView(viewPath, mappings[viewPath], masterPath, true);

        protected virtual IView CreateView(string virtualPath, Type type, string masterPath, bool runViewStartPages) =>
            new PrecompiledMvcView(virtualPath, type, masterPath, runViewStartPages, FileExtensions, this);

        public bool Exists(string virtualPath) => mappings.ContainsKey(virtualPath);

        public object CreateInstance(string virtualPath)
        {
            Type type;
            return mappings.TryGetValue(virtualPath, out type) ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>A view of a precompiled type: runs its _ViewStart pages and its layout.</summary>
    public class PrecompiledMvcView : IView
    {
        private static readonly PropertyInfo overridenLayoutPath =
            typeof(WebViewPage).GetProperty("OverridenLayoutPath", BindingFlags.Instance | BindingFlags.NonPublic);

        private readonly Type type;
        private readonly string masterPath;
        private readonly bool runViewStartPages;
        private readonly IEnumerable<string> viewStartFileExtensions;
        private readonly IVirtualPathFactory virtualPathFactory;

        public PrecompiledMvcView(string virtualPath, Type type, string masterPath, bool runViewStartPages, IEnumerable<string> viewStartFileExtensions, IVirtualPathFactory virtualPathFactory)
        {
            VirtualPath = virtualPath;
            this.type = type;
            this.masterPath = masterPath;
            this.runViewStartPages = runViewStartPages;
            this.viewStartFileExtensions = viewStartFileExtensions;
            this.virtualPathFactory = virtualPathFactory;
        }

        public string VirtualPath { get; private set; }

        protected virtual WebViewPage CreatePage()
        {
            var page = Activator.CreateInstance(type) as WebViewPage;
            if (page == null)
                throw new InvalidOperationException("The view '" + VirtualPath + "' is not a WebViewPage.");
            return page;
        }

        public void Render(ViewContext viewContext, System.IO.TextWriter writer)
        {
            var page = CreatePage();
            if (!string.IsNullOrEmpty(masterPath))
                overridenLayoutPath.SetValue(page, masterPath);
            page.VirtualPath = VirtualPath;
            page.ViewContext = viewContext;
            page.ViewData = viewContext.ViewData;
            page.VirtualPathFactory = virtualPathFactory;
            page.InitHelpers();

            WebPageRenderingBase startPage = null;
            if (runViewStartPages)
                startPage = StartPage.GetStartPage(page, "_ViewStart", viewStartFileExtensions);
            page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, startPage);
        }
    }
}
