/*
 * Holds a controller type's short name, its namespace and a compiled factory that creates new
 * instances of it.
 */
using System;

namespace QuabeLor.Pages.MVC {
    public class ControllerInfo {
        public ControllerInfo(Type type) {
            // Drops the last ten characters, the length of "Controller", so HomeController gives
            // Home. A name shorter than ten characters throws.
            Name = type.Name.Substring(0, type.Name.Length - 10);
            NameSpace = type.Namespace;
            // Compiles a call to the public parameterless constructor once, so Maker can create
            // each new controller without further reflection.
            Maker = System.Linq.Expressions.Expression.Lambda<Func<System.Web.Mvc.IController>>(System.Linq.Expressions.Expression.New(type)).Compile();
        }

        public string Name { get; set; }
        public Func<System.Web.Mvc.IController> Maker { get; set; }
        public string NameSpace { get; set; }
    }
}
