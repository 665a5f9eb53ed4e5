/*
 * Turns a callback name into data attributes that mark an element for JIT routing.
 */
using System;
using System.Web.Routing;

namespace QuabeLor.Pages.DynamicForms
{
    public class JITRouterDescriptor
    {
        public JITRouterDescriptor()
        {
            
        }
        public String Callback
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a fresh dictionary on each call; a null Callback is stored as the attribute
        /// value as is.
        /// </summary>
        public RouteValueDictionary GetDictionaryAttr()
        {
            RouteValueDictionary btnJITRouteAttr = new RouteValueDictionary();

            btnJITRouteAttr.Add("data-jitrouter", "true");
            btnJITRouteAttr.Add("data-jitrouter-callback", Callback);

            return btnJITRouteAttr;
        }
    }
}
