/*
 * Menu entry that knows its parent and builds nested entries. AddSubChild attaches the new entry
 * under this one. AddChild attaches it to this entry's Parent and then records this entry as the
 * new item's Parent. Both mark this entry as a parent and build the entry with the inherited
 * AddSubItem. Neither attaches an entry whose Text is null, but both return it.
 */
using SIGE.Pages.Classes;
using System.Collections.Generic;

namespace QuabeLor.Pages.DynamicForms
{
    public class MenuItemDataChild: MenuItemData
    {
        public MenuItemData Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Hides the base method with new, so the type of the reference used decides which version
        /// is called.
        /// </summary>
        public new MenuItemDataChild AddSubChild(string text, string iconClass, string action, string controller, string securityKey, bool ajaxRequest = true, string updateTargetId = "", string onSuccess = "", bool jitrouter = false, object routeValues = null, Dictionary<string, object> htmlAtributesDictionary = null, Dictionary<string, object> linkHtmlAtributesDictionary = null, bool restartBreadCrumb = true)
        {
            // IsParent is set even when the new item ends up not attached.
            IsParent = true;
            MenuItemDataChild item = AddSubItem(text, iconClass, action, controller, securityKey, ajaxRequest, updateTargetId ,onSuccess, jitrouter, routeValues, htmlAtributesDictionary, linkHtmlAtributesDictionary, restartBreadCrumb);

            if (item.Text != null)
                ChildItems.Add(item);

            return item;
        }

        public override MenuItemDataChild AddChild(string text, string iconClass, string action, string controller, string securityKey, bool ajaxRequest = true, string updateTargetId = "", string onSuccess="", bool jitrouter = false, object routeValues = null, Dictionary<string, object> htmlAtributesDictionary = null, Dictionary<string, object> linkHtmlAtributesDictionary = null, bool restartBreadCrumb = true)
        {
            IsParent = true;
            MenuItemDataChild item = AddSubItem(text, iconClass, action, controller, securityKey, ajaxRequest, updateTargetId, onSuccess, jitrouter, routeValues, htmlAtributesDictionary, linkHtmlAtributesDictionary, restartBreadCrumb);

            // Parent must be set beforehand whenever the new item has Text, or this throws
            // NullReferenceException.
            if (item.Text != null)
                Parent.ChildItems.Add(item);

            item.Parent = this;

            return item;
        }
    }
}
