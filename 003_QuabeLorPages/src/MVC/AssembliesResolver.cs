/*
 * Extends Web API's default assembly discovery with assemblies loaded from the file paths given to
 * the constructor, so that controller search also covers those files. The paths are loaded on
 * every GetAssemblies call.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.Http.Dispatcher;
using System.Web.Http.Controllers;
using System.Web.Http.Services;



namespace QuabeLor.Pages.MVC {
	public class AssembliesResolver : DefaultAssembliesResolver {
        private List<string> Files;
		public AssembliesResolver(List<string> files) {
			Files = files;
		}
        public override ICollection<System.Reflection.Assembly> GetAssemblies() {
            ICollection<System.Reflection.Assembly> baseAssemblies = base.GetAssemblies();
            List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly>(baseAssemblies);
            
                Files.ForEach((f) => {
                    System.Reflection.Assembly controllerAsm = System.Reflection.Assembly.LoadFrom(f);
                    // Skips an assembly that is already in the list, such as one the base resolver
                    // found or a path given twice.
                    if (!assemblies.Contains(controllerAsm))
                        assemblies.Add(controllerAsm);
                });
            return assemblies;
        }
    }
}
