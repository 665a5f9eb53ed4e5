/*
 * Builds a menu tree of items and their children. Every item is filled through Fill, which first
 * asks CommonServices.CanExecuteMethod about the security key and leaves all fields unset when it
 * refuses, so a refused item keeps a null Text. AddChild relies on that null Text to leave a
 * refused child out of ChildItems, but it still returns the child so calls can be chained on it.
 * AddItem fills or marks the item itself, AddSubItem builds a detached child, and AddSubChild
 * forwards to AddChild.
 */
using System.Collections.Generic;
using QuabeLor.Pages.DynamicForms;
using QuabeLor.Core;

namespace SIGE.Pages.Classes
{
    /// <summary>
    /// Um item de menu (CMenu) e os seus filhos. Um item cuja chave de segurança não é permitida
    /// (CommonServices.CanExecuteMethod) fica sem texto e não é listado.
    /// </summary>
    public class MenuItemData
    {
        public MenuItemData()
        {
            // Starts with an empty list so AddChild can append at once; ChildItems must not be set
            // to null before AddChild is called, or the Add throws.
            ChildItems = new List<MenuItemData>();
        }

        public string Text { get; set; }
        public string IconClass { get; set; }
        public string Action { get; set; }
        public string Controller { get; set; }
        /// <summary>
        /// Set only when CanExecuteMethod allowed the key; a refused item keeps null here, as in
        /// every other filled field.
        /// </summary>
        public string SecurityKey { get; set; }
        public bool AjaxRequest { get; set; }
        public string UpdateTargetId { get; set; }
        public string OnSuccess { get; set; }
        public bool JITRouter { get; set; }
        public object RouteValues { get; set; }
        public Dictionary<string, object> HtmlAtributesDictionary { get; set; }
        public Dictionary<string, object> LinkHtmlAtributesDictionary { get; set; }
        public bool RestartBreadCrumb { get; set; }
        public bool IsMenuItem { get; set; }
        /// <summary>
        /// Set by AddChild before the security check, so an item can be a parent with an empty
        /// ChildItems when every child was refused.
        /// </summary>
        public bool IsParent { get; set; }
        public List<MenuItemData> ChildItems { get; set; }

        /// <summary>
        /// Marca este item como item de menu.
        /// </summary>
        public MenuItemData AddItem(bool isMenuIten)
        {
            IsMenuItem = isMenuIten;
            return this;
        }

        /// <summary>
        /// Preenche este item de menu; fica sem texto quando a chave de segurança não é permitida.
        /// </summary>
        public MenuItemData AddItem(string text, string iconClass, string action, string controller, string securityKey, bool ajaxRequest = true, string updateTargetId = "", string onSuccess = "", bool jitrouter = false, object routeValues = null, Dictionary<string, object> htmlAtributesDictionary = null, Dictionary<string, object> linkHtmlAtributesDictionary = null)
        {
            // IsMenuItem is set even when Fill refuses the key, leaving a menu item with a null
            // Text.
            IsMenuItem = true;
            // Passes false for restartBreadCrumb, since this overload has no parameter for it,
            // while the child builders default to true.
            Fill(this, text, iconClass, action, controller, securityKey, ajaxRequest, updateTargetId, onSuccess, jitrouter, routeValues, htmlAtributesDictionary, linkHtmlAtributesDictionary, false);
            return this;
        }

        /// <summary>
        /// Cria um item filho (sem o juntar a nenhuma lista); fica sem texto quando a chave de segurança não é permitida.
        /// </summary>
        public MenuItemDataChild AddSubItem(string text, string iconClass, string action, string controller, string securityKey, bool ajaxRequest = true, string updateTargetId = "", string onSuccess = "", bool jitrouter = false, object routeValues = null, Dictionary<string, object> htmlAtributesDictionary = null, Dictionary<string, object> linkHtmlAtributesDictionary = null, bool restartBreadCrumb = true)
        {
            // The child gets the same security check; when it is refused, the returned child holds
            // only constructor defaults.
            var item = new MenuItemDataChild();
            Fill(item, text, iconClass, action, controller, securityKey, ajaxRequest, updateTargetId, onSuccess, jitrouter, routeValues, htmlAtributesDictionary, linkHtmlAtributesDictionary, restartBreadCrumb);
            return item;
        }

        /// <summary>
        /// Junta um filho a este item.
        /// </summary>
        public virtual MenuItemDataChild AddChild(string text, string iconClass, string action, string controller, string securityKey, bool ajaxRequest = true, string updateTargetId = "", string onSuccess = "", bool jitrouter = false, object routeValues = null, Dictionary<string, object> htmlAtributesDictionary = null, Dictionary<string, object> linkHtmlAtributesDictionary = null, bool restartBreadCrumb = true)
        {
            // Marked before the child is built, so this holds even if the child is refused and
            // never listed.
            IsParent = true;
            MenuItemDataChild item = AddSubItem(text, iconClass, action, controller, securityKey, ajaxRequest, updateTargetId, onSuccess, jitrouter, routeValues, htmlAtributesDictionary, linkHtmlAtributesDictionary, restartBreadCrumb);
            // Parent is set even on a refused child that is not added, so the returned item always
            // points back to this one.
            item.Parent = this;

            // Example: if CanExecuteMethod(key) is false, Fill returns early, Text stays null and
            // the child is returned but not listed; a null text argument on an allowed key has the
            // same result.
            if (item.Text != null)
                ChildItems.Add(item);

            return item;
        }

        /// <summary>
        /// Junta um filho a este item.
        /// </summary>
        public MenuItemDataChild AddSubChild(string text, string iconClass, string action, string controller, string securityKey, bool ajaxRequest = true, string updateTargetId = "", string onSuccess = "", bool jitrouter = false, object routeValues = null, Dictionary<string, object> htmlAtributesDictionary = null, Dictionary<string, object> linkHtmlAtributesDictionary = null, bool restartBreadCrumb = true)
        {
            // AddChild is virtual, so an override of it also changes what AddSubChild does.
            return AddChild(text, iconClass, action, controller, securityKey, ajaxRequest, updateTargetId, onSuccess, jitrouter, routeValues, htmlAtributesDictionary, linkHtmlAtributesDictionary, restartBreadCrumb);
        }

        /// <summary>
        /// Copies every argument onto item only when securityKey is allowed; otherwise item is left
        /// untouched, SecurityKey included.
        /// </summary>
        private static void Fill(MenuItemData item, string text, string iconClass, string action, string controller, string securityKey, bool ajaxRequest, string updateTargetId, string onSuccess, bool jitrouter, object routeValues, Dictionary<string, object> htmlAtributesDictionary, Dictionary<string, object> linkHtmlAtributesDictionary, bool restartBreadCrumb)
        {
            if (!CommonServices.CanExecuteMethod(securityKey))
                return;
            item.Text = text;
            item.IconClass = iconClass;
            item.Action = action;
            item.Controller = controller;
            item.SecurityKey = securityKey;
            item.AjaxRequest = ajaxRequest;
            item.UpdateTargetId = updateTargetId;
            item.OnSuccess = onSuccess;
            item.JITRouter = jitrouter;
            item.RouteValues = routeValues;
            item.HtmlAtributesDictionary = htmlAtributesDictionary;
            item.LinkHtmlAtributesDictionary = linkHtmlAtributesDictionary;
            item.RestartBreadCrumb = restartBreadCrumb;
        }
    }
}
