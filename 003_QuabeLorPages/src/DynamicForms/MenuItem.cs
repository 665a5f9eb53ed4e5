/*
 * A menu node that forms a tree through Childrens. AddChild builds or accepts a child and keeps it
 * only when it is permitted: its SecurityKey must be "SemSeguranca" or be approved by
 * CommonServices.CanExecuteMethod, and canShow must be true. AddChild returns the parent rather
 * than the child, so calls chain on one node. The link helpers fill the HTML-attribute
 * dictionaries lazily through MergeToDictionary, which creates a dictionary on first use.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Core;
using System.Web.Mvc.Ajax;
using QuabeLor.Core.Extensions;

namespace QuabeLor.Pages.DynamicForms
{
    public class MenuItem
    {
        /// <summary>
        /// Every string starts non-null and Childrens starts empty. AjaxOptions, RouteValues,
        /// JITRouterOptions, ItemCommand and both attribute dictionaries start null. The
        /// "SemSeguranca" key lets AddChild accept the item without a permission check.
        /// </summary>
        public MenuItem()
        {  
            Text = "NoText";
            ToolTip = "";
            IconClass = "";
            IconUrl = "";
            Action = "";
            Controller = "";
            AjaxOptions = null;
            JavaScriptCall = "";
            SecurityKey = "SemSeguranca";
            Childrens = new List<QuabeLor.Pages.DynamicForms.MenuItem>();
            IsParent = false;
        }


        #region me~Properties



        public string Text
        {
            get;
            set;
        }
    
        public string ToolTip
        {
            get;
            set;
        }

        public string IconUrl
        {
            get;
            set;
        }

        public string IconClass
        {
            get;
            set;
        }

        public String SecurityKey
        {
            get;
            set;
        }

        public string Action
        {
            get;
            set;
        }

        public string Controller
        {
            get;
            set;
        }

        public Boolean AjaxRequest
        {
            get;
            set;
        }

        public AjaxOptions AjaxOptions
        {
            get;
            set;
        }

        public string JavaScriptCall
        {
            get;
            set;
        }

        public List<MenuItem> Childrens
        {
            get;
            set;
        }

        public Nullable<Boolean> ItemCommand
        {
            get;
            set;
        }

        public Object RouteValues
        {
            get;
            set;
        }

        public JITRouterDescriptor JITRouterOptions
        {
            get;
            set;
        }
        public Dictionary<String, Object> HtmlAtributesDictionary
        {
            get;
            set;
        }
        public Dictionary<String, Object> LinkHtmlAtributesDictionary
        {
            get;
            set;
        }

        public Boolean RestartBreadCrumb
        {
            get;
            set;
        }
        /// <summary>
        /// Only the text-based AddChild sets this, and it does so before the enabled check, so it
        /// turns true even when no child is added; AddChild(MenuItem) leaves it unchanged.
        /// </summary>
        public bool IsParent { get;  set; }
        #endregion


        #region ~Methods
        /// <summary>
        /// When enabled is false, no child is built at all. When canShow is false, the child is
        /// built but the MenuItem overload drops it. Neither flag is stored on the child.
        /// </summary>
        public MenuItem AddChild(String text, String securityKey, String action = "", String controller = "", String javaScriptCall = "",  Boolean ajaxRequest = false, AjaxOptions ajaxOptions = null, String iconClass = "", String iconUrl = "", String toolTip = "", Nullable<Boolean> itemCommand = false, JITRouterDescriptor jitRouterOptions = null, Dictionary<String, Object> htmlAtributesDictionary = null, Boolean restartBreadCrumb = false, Object routeValues = null, Boolean enabled = true, Boolean canShow = true)
        {
            IsParent = true;
            if (enabled)
            {
                MenuItem itemToAdd = new MenuItem
                {
                    Text = text,
                    ToolTip = toolTip,
                    IconClass = iconClass,
                    IconUrl = iconUrl,
                    Action = action,
                    Controller = controller,
                    JavaScriptCall = javaScriptCall,
                    AjaxRequest = ajaxRequest,
                    AjaxOptions = ajaxOptions,
                    SecurityKey = securityKey,
                    ItemCommand = itemCommand,
                    JITRouterOptions = jitRouterOptions,
                    HtmlAtributesDictionary = htmlAtributesDictionary,
                    RestartBreadCrumb = restartBreadCrumb,
                    RouteValues = routeValues
                };
                AddChild(itemToAdd, canShow);
            }
            return this;
        }
        public MenuItem AddChild(MenuItem itemToAdd, Boolean canShow = true)
        {
            // The || stops at the first test, so AddChild("Save", "SemSeguranca") appends without
            // consulting CommonServices.
            if ((itemToAdd.SecurityKey == "SemSeguranca" || CommonServices.CanExecuteMethod(itemToAdd.SecurityKey)) && canShow )
            {
                Childrens.Add(itemToAdd);
            }
            return this;
        }
        /// <summary>
        /// A synonym for SetLinkBold, which writes "style" into HtmlAtributesDictionary (through
        /// AddHtmlAtributeToLink), not into LinkHtmlAtributesDictionary.
        /// </summary>
        public MenuItem SetLinkHighlight()
        {
            return this.SetLinkBold();
        }
        public MenuItem SetLinkBold()
        {
            AddHtmlAtributeToLink("style", "font-weight:bold;");
            return this;
        }
        public void AddLinkHtmlAtributeToLink(String att, Object attValue)
        {
            LinkHtmlAtributesDictionary = MergeToDictionary(LinkHtmlAtributesDictionary, att, attValue);
            
        }

        public void AddHtmlAtributeToLink(String att, Object attValue)
        {
            HtmlAtributesDictionary = MergeToDictionary(HtmlAtributesDictionary, att, attValue);
        }
        /// <summary>
        /// With no dictionary yet, the one-entry dictionary itself becomes the result; otherwise
        /// the value returned by MergeLeft replaces the stored one. A null key makes Dictionary.Add
        /// throw ArgumentNullException.
        /// </summary>
        private Dictionary<String, Object> MergeToDictionary(Dictionary<String, Object> dic, String key, Object value)
        {
            var dicToMerge = new Dictionary<String, Object>();
            dicToMerge.Add(key, value);
            if (dic == null) dic = dicToMerge; else dic = dic.MergeLeft(dicToMerge);
            return dic;
        }
        #endregion
    }
}
