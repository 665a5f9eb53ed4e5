/*
 * A top-level menu list that is itself a List<MenuItem>. AddItem appends and AddAtTop inserts at
 * index 0, each only after CommonServices.CanExecuteMethod approves the item's SecurityKey. Both
 * return the item whether or not it was added, so callers can keep configuring it (for example
 * with AddChild), while the list holds it only if it is permitted. OrderItensAlfabetic sorts the
 * list and one level of children by Text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc.Ajax;
using QuabeLor.Core;
using QuabeLor.Core.Types;

namespace QuabeLor.Pages.DynamicForms
{
    public class MenuItemBuilder : List<MenuItem>
    {
        public MenuItem AddItem(String text, String securityKey, String action = "", String controller = "", String javaScriptCall = "", Boolean ajaxRequest = false, AjaxOptions ajaxOptions = null, String iconClass = "", String iconUrl = "", String toolTip = "", Nullable<Boolean> itemCommand = false, JITRouterDescriptor jitRouterOptions = null, Dictionary<String, Object> htmlAtributesDictionary = null, Boolean restartBreadCrumb = false, Object routeValues = null, Boolean canShow = true)
        {
            MenuItem itemToAdd = new MenuItem();
            itemToAdd.Text = text;
            itemToAdd.ToolTip = toolTip;
            itemToAdd.Action = action;
            itemToAdd.IconClass = iconClass;
            itemToAdd.IconUrl = iconUrl;
            itemToAdd.Controller = controller;
            itemToAdd.JavaScriptCall = javaScriptCall;
            itemToAdd.AjaxRequest = ajaxRequest;
            itemToAdd.AjaxOptions = ajaxOptions;
            itemToAdd.SecurityKey = securityKey;
            itemToAdd.ItemCommand = itemCommand;

            itemToAdd.JITRouterOptions = jitRouterOptions;
            itemToAdd.HtmlAtributesDictionary = htmlAtributesDictionary;
            itemToAdd.RestartBreadCrumb = restartBreadCrumb;
            itemToAdd.RouteValues = routeValues;

            AddItem(itemToAdd, canShow);
            return itemToAdd;
        }
        public MenuItem AddItem(MenuItem itemToAdd, Boolean canShow = true)
        {
            // The single & evaluates CanExecuteMethod even when canShow is false. No key is exempt
            // here, "SemSeguranca" included, unlike MenuItem.AddChild.
            if (CommonServices.CanExecuteMethod(itemToAdd.SecurityKey) & canShow )
            {
                this.Add(itemToAdd);
            }
            return itemToAdd;
        }
        /// <summary>
        /// Like AddItem, but it inserts at index 0, has no canShow parameter and takes itemCommand
        /// as a plain Boolean. Calls made one after another therefore end up in reverse order:
        /// adding A and then B gives B, A.
        /// </summary>
        public MenuItem AddAtTop(String text, String securityKey, String action = "", String controller = "", String javaScriptCall = "", Boolean ajaxRequest = false, AjaxOptions ajaxOptions = null, String iconClass = "", String iconUrl = "", String toolTip = "", Boolean itemCommand = false, JITRouterDescriptor jitRouterOptions = null, Dictionary<String, Object> htmlAtributesDictionary = null, Boolean restartBreadCrumb = false, Object routeValues = null)
        {
            MenuItem itemToAdd = new MenuItem();
            itemToAdd.Text = text;
            itemToAdd.ToolTip = toolTip;
            itemToAdd.Action = action;
            itemToAdd.IconClass = iconClass;
            itemToAdd.IconUrl = iconUrl;
            itemToAdd.Controller = controller;
            itemToAdd.JavaScriptCall = javaScriptCall;
            itemToAdd.AjaxRequest = ajaxRequest;
            itemToAdd.AjaxOptions = ajaxOptions;
            itemToAdd.SecurityKey = securityKey;
            itemToAdd.ItemCommand = itemCommand;

            itemToAdd.JITRouterOptions = jitRouterOptions;
            itemToAdd.HtmlAtributesDictionary = htmlAtributesDictionary;
            itemToAdd.RestartBreadCrumb = restartBreadCrumb;
            itemToAdd.RouteValues = routeValues;

            AddAtTop(itemToAdd);
            return itemToAdd;
        }

        public MenuItem AddAtTop(MenuItem itemToAdd)
        {
            if (CommonServices.CanExecuteMethod(itemToAdd.SecurityKey))
            {
                this.Insert(0,itemToAdd);
            }
            return itemToAdd;
        }

        /// <summary>
        /// Sorts the direct Childrens of each top-level item but not deeper levels, then sorts the
        /// top level itself. Both sorts compare Text with string.CompareTo, which is
        /// culture-sensitive, and a null Text on the left item throws NullReferenceException.
        /// List.Sort is unstable, so items with equal Text may swap places.
        /// </summary>
        public void OrderItensAlfabetic()
        {
            var itens = this.Where(x => x.Childrens != null);
            foreach (var item in itens)
            {
                item.Childrens.Sort((c1, c2) =>
                        {
                            return c1.Text.CompareTo(c2.Text);
                        });
            }
            this.Sort((c1, c2) =>
                    {
                        return c1.Text.CompareTo(c2.Text);
                    });
        }
    }
}
