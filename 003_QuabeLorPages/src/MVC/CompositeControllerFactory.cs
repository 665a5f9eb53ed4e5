using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using QuabeLor.Pages.MVC;

namespace QuabeLor.Core.Plugins.MVC
{
    /// <summary>
    /// Fábrica de controllers: cria os controllers exportados (MEF) como IController pela aplicação e pelos
    /// plug-ins; os restantes ficam com a fábrica por omissão do MVC.
    /// </summary>
    public class CompositeControllerFactory : DefaultControllerFactory
    {
        private static readonly Lazy<Dictionary<Type, ControllerInfo>> types = new Lazy<Dictionary<Type, ControllerInfo>>(
            () => PluginEngine.GetPartTypes(typeof(IController)).ToDictionary(t => t, t => new ControllerInfo(t)), true);

        private static readonly Lazy<Dictionary<string, ControllerInfo>> controllers = new Lazy<Dictionary<string, ControllerInfo>>(() =>
        {
            var result = new Dictionary<string, ControllerInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (var info in types.Value.Values)
                result[info.Name] = info;
            return result;
        }, true);

        /// <summary>
        /// Controllers exportados, pelo nome (sem o sufixo "Controller").
        /// </summary>
        public static Dictionary<string, ControllerInfo> ControllerFactory => controllers.Value;

        /// <summary>
        /// Nome do controller cuja cadeia de bases contém CrudController&lt;entity&gt;.
        /// </summary>
        public static string GetCrudControllerName(Type entity)
        {
            return types.Value.Where(t => HasCrudBase(t.Key, entity)).Select(t => t.Value.Name).FirstOrDefault();
        }

        private static bool HasCrudBase(Type type, Type entity)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(CrudController<>) && t.GetGenericArguments()[0] == entity)
                    return true;
            return false;
        }

        public override IController CreateController(RequestContext requestContext, string controllerName)
        {
            ControllerInfo info;
            if (ControllerFactory.TryGetValue(controllerName, out info))
                return info.Maker();
            return base.CreateController(requestContext, controllerName);
        }
    }
}
