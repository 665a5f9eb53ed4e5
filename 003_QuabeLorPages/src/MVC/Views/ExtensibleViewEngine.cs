/*
 * Serves views precompiled into this assembly and into the plug-in assemblies, and wraps each view
 * so the page it draws stays reachable and, when it implements IExtensibleViewPage, gets the
 * engine that found it. Default builds one shared engine on first use, and CreateView ties every
 * view it returns back to its engine.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using QuabeLor.Core.Plugins;
using RazorGenerator.Mvc;

namespace QuabeLor.Pages.MVC.Views
{
    /// <summary>
    /// Motor de views sobre as views pré-compiladas do assembly QuabeLor.Pages e dos plug-ins.
    /// </summary>
    public class ExtensibleViewEngine : PrecompiledMvcEngine
    {
        /// <summary>
        /// Built at most once, thread-safely; this assembly comes first, then
        /// PluginEngine.Assemblies in their order.
        /// </summary>
        private static readonly Lazy<ExtensibleViewEngine> _default = new Lazy<ExtensibleViewEngine>(
            () => new ExtensibleViewEngine(new[] { typeof(ExtensibleViewEngine).Assembly }.Concat(PluginEngine.Assemblies).ToArray()), true);

        public static ExtensibleViewEngine Default => _default.Value;

        public ExtensibleViewEngine(params System.Reflection.Assembly[] assemblies) : base(assemblies)
        {
        }

        /// <summary>
        /// Número de views pré-compiladas.
        /// </summary>
        public int Count => Mappings.Count;

        protected override IView CreateView(string virtualPath, Type type, string masterPath, bool runViewStartPages) =>
            new ExtensibleView(this, virtualPath, type, masterPath, runViewStartPages, FileExtensions);
    }

    /// <summary>
    /// View pré-compilada; expõe a página que a desenha.
    /// </summary>
    public class ExtensibleView : PrecompiledMvcView
    {
        private readonly ExtensibleViewEngine engine;

        public ExtensibleView(ExtensibleViewEngine engine, string virtualPath, Type type, string masterPath, bool runViewStartPages, System.Collections.Generic.IEnumerable<string> viewStartFileExtensions)
            : base(virtualPath, type, masterPath, runViewStartPages, viewStartFileExtensions, engine)
        {
            this.engine = engine;
        }

        public WebViewPage Page { get; private set; }

        protected override WebViewPage CreatePage()
        {
            // Page is replaced on each call, so it holds the latest page this view created.
            Page = base.CreatePage();
            if (Page is IExtensibleViewPage)
                ((IExtensibleViewPage)Page).Engine = engine;
            return Page;
        }
    }
}
