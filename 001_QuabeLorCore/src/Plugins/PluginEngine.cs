using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.ReflectionModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace QuabeLor.Core.Plugins
{
    /// <summary>
    /// Composição MEF sobre os assemblies da aplicação (os que referenciam QuabeLor.Core, na pasta bin) e os
    /// plug-ins da pasta Plugins da aplicação.
    /// </summary>
    public static class PluginEngine
    {
        private static readonly Lazy<CompositionContainer> container = new Lazy<CompositionContainer>(CreateContainer, true);
        private static List<string> files;
        private static List<Assembly> assemblies;

        /// <summary>
        /// Pasta dos plug-ins (absoluta): a pasta Plugins da aplicação.
        /// </summary>
        private static string PluginsFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins");

        /// <summary>
        /// Ficheiros dos plug-ins carregados.
        /// </summary>
        public static List<string> Files
        {
            get { var c = container.Value; return files; }
        }

        /// <summary>
        /// Assemblies dos plug-ins carregados.
        /// </summary>
        public static List<Assembly> Assemblies
        {
            get { var c = container.Value; return assemblies; }
        }

        /// <summary>
        /// Preenche os imports do objeto com as partes exportadas.
        /// </summary>
        public static void Compose(object part)
        {
            container.Value.SatisfyImportsOnce(part);
        }

        /// <summary>
        /// Tipos das partes que exportam o contrato indicado.
        /// </summary>
        public static IEnumerable<Type> GetPartTypes(Type contract)
        {
            var name = AttributedModelServices.GetContractName(contract);
            return container.Value.Catalog.Parts
                .Where(p => p.ExportDefinitions.Any(e => e.ContractName == name))
                .Select(p => ReflectionModelServices.GetPartType(p).Value)
                .Distinct();
        }

        private static CompositionContainer CreateContainer()
        {
            var catalog = new AggregateCatalog();
            foreach (var assembly in ApplicationAssemblies())
                catalog.Catalogs.Add(new AssemblyCatalog(assembly));

            files = new List<string>();
            assemblies = new List<Assembly>();
            if (Directory.Exists(PluginsFolder))
            {
                foreach (var file in Directory.GetFiles(PluginsFolder, "*.dll"))
                {
                    // Cópias de assemblies que a aplicação já tem (QuabeLor.Core…) não são plug-ins.
                    if (File.Exists(Path.Combine(BinFolder, Path.GetFileName(file))))
                        continue;
                    var assembly = Assembly.LoadFrom(file);
                    files.Add(file);
                    assemblies.Add(assembly);
                    catalog.Catalogs.Add(new AssemblyCatalog(assembly));
                }
            }
            return new CompositionContainer(catalog, true);
        }

        private static string BinFolder =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (AppDomain.CurrentDomain.RelativeSearchPath ?? "").Split(';')[0]);

        private static IEnumerable<Assembly> ApplicationAssemblies()
        {
            var core = typeof(PluginEngine).Assembly;
            var result = new List<Assembly> { core };
            foreach (var file in Directory.GetFiles(BinFolder, "*.dll"))
            {
                try
                {
                    var assembly = Assembly.Load(AssemblyName.GetAssemblyName(file));
                    if (assembly != core && assembly.GetReferencedAssemblies().Any(r => r.Name == core.GetName().Name))
                        result.Add(assembly);
                }
                catch (BadImageFormatException) { }
                catch (FileLoadException) { }
            }
            return result;
        }
    }
}
