/*
 * Builds the server-side HTML for three navigation widgets on the partial MioWidgetFactory class:
 * a Kendo PanelBar context menu, a Kendo Menu top menu, and a breadcrumb bar. Both menu methods
 * walk the MenuItemBuilder tree and turn each MenuItem into an entry with data-* attributes, an
 * icon, an optional URL and optional link attributes for ajax or JITRouter navigation. After the
 * widget markup they append a small jQuery script that runs the code stored in an item's
 * data-onclick attribute. BreadCrumb writes its container plus an inline script that wires the
 * quabelorBreadCrumb plugin to JITRouterNavigate events raised on the body. All three methods
 * return unencoded MvcHtmlString markup, so every string they build is written to the page as raw
 * HTML and script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Routing;
using System.Web.Script.Serialization;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using System.Web.Mvc;
using QuabeLor.Core.Extensions;
using MioResources;

namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory
    {
        /// <summary>
        /// Renders the configured items as a Kendo PanelBar of up to three levels inside a
        /// "context-menu-container" div, followed by a script that runs each item's data-onclick
        /// code on click. A null itemsToRender still yields a valid panel with only the hidden
        /// placeholder item.
        /// </summary>
        public MvcHtmlString ContextMenu (string name, QuabeLor.Pages.DynamicForms.MenuItemBuilder itemsToRender)
        {
            // The outer div holds both the rendered PanelBar and its click script, so the two are
            // always emitted together as one block.
            TagBuilder result = new TagBuilder ("div");
            result.AddCssClass ("context-menu-container");

            // The event handlers are given as JavaScript function names, which the browser
            // resolves when the widget starts. ExpandMode Multiple lets several level-1 groups
            // stay open at the same time.
            var panelbar = Kendo.PanelBar ()
                                .Name (name)
                                .Events (evt => evt.Select ("quabelor.gestor.onSelectContextMenu")
                                                   .Expand ("quabelor.gestor.onExpandContextMenu")
                                                   .Collapse ("quabelor.gestor.onCollapseContextMenu"))
                                .ExpandMode (PanelBarExpandMode.Multiple)
                                .Items (level1 =>
                                {
                                    // The hidden placeholder is always added as the first entry,
                                    // even when itemsToRender is null, so the real items start
                                    // after it in the rendered list.
                                    level1.Add ().Text ("hidden item").HtmlAttributes (new
                                    {
                                        style = "display: none;"
                                    });
                                    // With a null builder the loop is skipped and the panel holds
                                    // only the placeholder, rather than failing.
                                    if (itemsToRender != null)
                                    {
                                        foreach (QuabeLor.Pages.DynamicForms.MenuItem item in itemsToRender)
                                        {
                                            // These attributes go on the li element. The click
                                            // script reads data-onclick back from it, and
                                            // data-item-command holds the ItemCommand value's
                                            // string form passed through ToLowerCaseFirstLetter.
                                            var htmlAttributtes = new Dictionary<string, object>
                                            {
                                                {
                                                    "data-level", "1"
                                                }, {
                                                    "title", item.ToolTip
                                                }, {
                                                    "data-onclick", item.JavaScriptCall
                                                }, {
                                                    "data-item-command", item.ItemCommand.ToString ().ToLowerCaseFirstLetter ()
                                                }, {
                                                    "data-page-title", item.Text
                                                }
                                            };
                                            // Extra attributes from the item are combined through
                                            // MergeLeft, and the result replaces the local
                                            // dictionary. The item's own dictionary is never
                                            // altered here.
                                            if (item.HtmlAtributesDictionary != null)
                                                htmlAttributtes = htmlAttributtes.MergeLeft (item.HtmlAtributesDictionary);

                                            var itemLevel1 = level1.Add ().Text (item.Text).HtmlAttributes (htmlAttributtes);

                                            // A non-empty IconUrl takes precedence. Otherwise the
                                            // sprite class is applied, even when IconClass is
                                            // itself empty.
                                            if (!string.IsNullOrEmpty (item.IconUrl))
                                                itemLevel1.ImageUrl (item.IconUrl);
                                            else
                                                itemLevel1.SpriteCssClasses (item.IconClass);

                                            // An item with a script call gets no URL, so clicking
                                            // it runs the code instead of following a link. For
                                            // example, an item with JavaScriptCall "openX()"
                                            // renders without an href from Url.Action.
                                            if (string.IsNullOrEmpty (item.JavaScriptCall))
                                                itemLevel1.Url (Url.Action (item.Action, item.Controller, item.RouteValues));

                                            // JITRouterOptions takes precedence over AjaxRequest.
                                            // An item with AjaxRequest true and JITRouterOptions
                                            // set goes to the second branch, and an item with
                                            // AjaxRequest false and no JITRouterOptions gets no
                                            // link attributes at all.
                                            if (item.AjaxRequest && item.JITRouterOptions == null)
                                            {
                                                RouteValueDictionary HtmlAttributes = GetDictionaryFromAjaxOptions (item.AjaxOptions);
                                                // RouteValueDictionary.Add throws if the dictionary
                                                // returned by GetDictionaryFromAjaxOptions already
                                                // holds data-prevent-default or data-page-title, so
                                                // that helper must not produce these keys.
                                                HtmlAttributes.Add ("data-prevent-default", "true");
                                                HtmlAttributes.Add ("data-page-title", item.Text);
                                                // The breadcrumb restart flag is written only when
                                                // it is set. An absent attribute stands for false.
                                                if (item.RestartBreadCrumb)
                                                    HtmlAttributes.Add ("data-breadcrumb-restart", "true");
                                                // LinkHtmlAttributes targets the item's link
                                                // element, while HtmlAttributes above targets the
                                                // li. Both can carry data-page-title.
                                                itemLevel1.LinkHtmlAttributes (HtmlAttributes);
                                            }
                                            else if (item.JITRouterOptions != null)
                                            {
                                                // The JITRouter branch takes its base attributes
                                                // from the options object and adds the same
                                                // navigation keys as the ajax branch, with the same
                                                // duplicate-key rule for Add.
                                                RouteValueDictionary HtmlAttributes = item.JITRouterOptions.GetDictionaryAttr();
                                                HtmlAttributes.Add ("data-prevent-default", "true");
                                                HtmlAttributes.Add ("data-page-title", item.Text);
                                                if (item.RestartBreadCrumb)
                                                    HtmlAttributes.Add ("data-breadcrumb-restart", "true");
                                                itemLevel1.LinkHtmlAttributes (HtmlAttributes);
                                            }

                                            // Childrens is enumerated without a null check, so
                                            // every level-1 item must carry a non-null (possibly
                                            // empty) children collection.
                                            foreach (QuabeLor.Pages.DynamicForms.MenuItem itemLevel2 in item.Childrens)
                                            {
                                                // Items is called once per child, and each callback
                                                // adds a single level-2 entry under the level-1
                                                // item.
                                                itemLevel1.Items (level2 =>
                                                {
                                                    // Level-2 entries carry the same attribute set as
                                                    // level 1, with data-level set to 2, so the click
                                                    // script and data-onclick handling behave the same
                                                    // at both levels.
                                                    var htmlAttributttesLevel2 = new Dictionary<string, object>
                                                    {
                                                        {
                                                            "data-level", "2"
                                                        }, {
                                                            "title", itemLevel2.ToolTip
                                                        }, {
                                                            "data-onclick", itemLevel2.JavaScriptCall
                                                        }, {
                                                            "data-item-command", itemLevel2.ItemCommand.ToString ().ToLowerCaseFirstLetter ()
                                                        }, {
                                                            "data-page-title", itemLevel2.Text
                                                        }
                                                    };
                                                    if (itemLevel2.HtmlAtributesDictionary != null)
                                                        htmlAttributttesLevel2 = htmlAttributttesLevel2.MergeLeft (itemLevel2.HtmlAtributesDictionary);

                                                    var itemLevel2Builder = level2.Add ().Text (itemLevel2.Text).HtmlAttributes (htmlAttributttesLevel2);

                                                    if (!string.IsNullOrEmpty (itemLevel2.IconUrl))
                                                        itemLevel2Builder.ImageUrl (itemLevel2.IconUrl);
                                                    else
                                                        itemLevel2Builder.SpriteCssClasses (itemLevel2.IconClass);

                                                    // As at level 1, a level-2 URL is generated only
                                                    // when the item has no script call of its own.
                                                    if (string.IsNullOrEmpty (itemLevel2.JavaScriptCall))
                                                        itemLevel2Builder.Url (Url.Action (itemLevel2.Action, itemLevel2.Controller, itemLevel2.RouteValues));
                                                    // The same precedence as level 1 applies:
                                                    // JITRouterOptions overrides AjaxRequest for level-2
                                                    // entries.
                                                    if (itemLevel2.AjaxRequest && itemLevel2.JITRouterOptions == null)
                                                    {
                                                        RouteValueDictionary HtmlAttributes = GetDictionaryFromAjaxOptions (itemLevel2.AjaxOptions);
                                                        HtmlAttributes.Add ("data-prevent-default", "true");
                                                        HtmlAttributes.Add ("data-page-title", itemLevel2.Text);
                                                        if (itemLevel2.RestartBreadCrumb)
                                                            HtmlAttributes.Add ("data-breadcrumb-restart", "true");
                                                        itemLevel2Builder.LinkHtmlAttributes (HtmlAttributes);
                                                    }
                                                    else if (itemLevel2.JITRouterOptions != null)
                                                    {
                                                        RouteValueDictionary HtmlAttributes = itemLevel2.JITRouterOptions.GetDictionaryAttr();
                                                        HtmlAttributes.Add ("data-prevent-default", "true");
                                                        HtmlAttributes.Add ("data-page-title", itemLevel2.Text);
                                                        if (itemLevel2.RestartBreadCrumb)
                                                            HtmlAttributes.Add ("data-breadcrumb-restart", "true");
                                                        itemLevel2Builder.LinkHtmlAttributes (HtmlAttributes);
                                                    }
                                                    // A level-2 item's children (the reports under a report
                                                    // group's header) go one level down, with its URL and ajax rules.
                                                    foreach (QuabeLor.Pages.DynamicForms.MenuItem itemLevel3 in itemLevel2.Childrens)
                                                    {
                                                        itemLevel2Builder.Items (level3 =>
                                                        {
                                                            // Level-3 entries get only data-level and
                                                            // data-page-title. They have no tooltip, icon,
                                                            // data-onclick or item command, so the click script
                                                            // finds no code on them.
                                                            var itemLevel3Builder = level3.Add ().Text (itemLevel3.Text).HtmlAttributes (new Dictionary<string, object> { { "data-level", "3" }, { "data-page-title", itemLevel3.Text } });
                                                            if (string.IsNullOrEmpty (itemLevel3.JavaScriptCall))
                                                                itemLevel3Builder.Url (Url.Action (itemLevel3.Action, itemLevel3.Controller, itemLevel3.RouteValues));
                                                            // At this depth only AjaxRequest is checked.
                                                            // JITRouterOptions and RestartBreadCrumb are
                                                            // ignored, and Childrens beyond level 3 is never
                                                            // read.
                                                            if (itemLevel3.AjaxRequest)
                                                            {
                                                                RouteValueDictionary HtmlAttributes = GetDictionaryFromAjaxOptions (itemLevel3.AjaxOptions);
                                                                HtmlAttributes.Add ("data-prevent-default", "true");
                                                                HtmlAttributes.Add ("data-page-title", itemLevel3.Text);
                                                                itemLevel3Builder.LinkHtmlAttributes (HtmlAttributes);
                                                            }
                                                        });
                                                    }
                                                });
                                            }
                                        }
                                    }
                                });
            // The widget is rendered to a string at this point, so every item must be configured
            // before this line.
            result.InnerHtml += panelbar.ToHtmlString ();

            // Add JS to Menu
            TagBuilder jsFunc = new TagBuilder ("script");
            jsFunc.MergeAttribute ("type", "text/javascript");
            // Document-ready code binds one delegated click handler on the element whose id is
            // name, matching li.k-panelbar-item elements. When the clicked li has a non-empty
            // data-onclick, the handler stops further handlers on that element and evaluates the
            // code. name is placed unescaped inside a CSS id selector, so it must be a plain id
            // without selector characters or quotes.
            jsFunc.InnerHtml += "$(function(){$('#" + name + "').on('click','li.k-panelbar-item:not(k-state-disabled)', function(evt){var codeToRun = $(this).data('onclick');if(codeToRun){evt.stopImmediatePropagation();eval(codeToRun);}})});";
            // The script is appended inside the same container after the panel markup, so the
            // element it targets already exists when the ready callback runs.
            result.InnerHtml += jsFunc.ToString (TagRenderMode.Normal);

            // MvcHtmlString marks the markup as already encoded, so Razor writes it out unchanged.
            return MvcHtmlString.Create (result.ToString (TagRenderMode.Normal));
        }

        /// <summary>
        /// Renders a Kendo Menu with the same per-item attribute, icon, URL and navigation rules as
        /// ContextMenu, but only two levels deep and without client-side Select, Expand or Collapse
        /// handlers. Like ContextMenu, a null itemsToRender yields a menu holding only the hidden
        /// placeholder.
        /// </summary>
        public MvcHtmlString TopMenu (string name, QuabeLor.Pages.DynamicForms.MenuItemBuilder itemsToRender)
        {
            TagBuilder result = new TagBuilder ("div");
            // The container gets both classes, so styles written for context-menu-container also
            // apply to the top menu.
            result.AddCssClass ("top-menu-popup-style");
            result.AddCssClass ("context-menu-container");

            var menu = Kendo.Menu ()
                            .Name (name)
                            .Items (level1 =>
                            {
                                // The same hidden placeholder is always the menu's first entry,
                                // whether or not itemsToRender is null.
                                level1.Add ().Text ("hidden item").HtmlAttributes (new
                                {
                                    style = "display: none;"
                                });
                                if (itemsToRender != null)
                                {
                                    foreach (QuabeLor.Pages.DynamicForms.MenuItem item in itemsToRender)
                                    {

                                        // Level-1 entries here put JavaScriptCall in a plain
                                        // onclick attribute, so the browser runs it directly. The
                                        // delegated script below reads only data-onclick, which
                                        // these entries lack unless HtmlAtributesDictionary
                                        // supplies it.
                                        var htmlAttributtes = new Dictionary<string, object>
                                        {
                                            {
                                                "data-level", "1"
                                            }, {
                                                "title", item.ToolTip
                                            }, {
                                                "onclick", item.JavaScriptCall
                                            }, {
                                                "data-item-command", item.ItemCommand.ToString ().ToLowerCaseFirstLetter ()
                                            }, {
                                                "data-page-title", item.Text
                                            }
                                        };
                                        if (item.HtmlAtributesDictionary != null)
                                            htmlAttributtes = htmlAttributtes.MergeLeft (item.HtmlAtributesDictionary);

                                        var itemLevel1 = level1.Add ().Text (item.Text).HtmlAttributes (htmlAttributtes);
                                        if (!string.IsNullOrEmpty (item.IconUrl))
                                            itemLevel1.ImageUrl (item.IconUrl);
                                        else
                                            itemLevel1.SpriteCssClasses (item.IconClass);

                                        // The URL is generated only when JavaScriptCall is empty,
                                        // which mirrors the ContextMenu rule.
                                        if (string.IsNullOrEmpty (item.JavaScriptCall))
                                            itemLevel1.Url (Url.Action (item.Action, item.Controller, item.RouteValues));

                                        // JITRouterOptions again takes precedence over
                                        // AjaxRequest, and the ajax helper's dictionary must not
                                        // already contain the keys added below.
                                        if (item.AjaxRequest && item.JITRouterOptions == null)
                                        {
                                            RouteValueDictionary HtmlAttributes = GetDictionaryFromAjaxOptions (item.AjaxOptions);
                                            HtmlAttributes.Add ("data-prevent-default", "true");
                                            HtmlAttributes.Add ("data-page-title", item.Text);
                                            if (item.RestartBreadCrumb)
                                                HtmlAttributes.Add ("data-breadcrumb-restart", "true");
                                            itemLevel1.LinkHtmlAttributes (HtmlAttributes);
                                        }
                                        else if (item.JITRouterOptions != null)
                                        {
                                            RouteValueDictionary HtmlAttributes = item.JITRouterOptions.GetDictionaryAttr();
                                            HtmlAttributes.Add ("data-prevent-default", "true");
                                            HtmlAttributes.Add ("data-page-title", item.Text);
                                            if (item.RestartBreadCrumb)
                                                HtmlAttributes.Add ("data-breadcrumb-restart", "true");
                                            itemLevel1.LinkHtmlAttributes (HtmlAttributes);
                                        }

                                        // Only one level of children is rendered. Grandchildren in
                                        // itemLevel2.Childrens are never read, and Childrens at
                                        // level 1 must be non-null.
                                        foreach (QuabeLor.Pages.DynamicForms.MenuItem itemLevel2 in item.Childrens)
                                        {
                                            itemLevel1.Items (level2 =>
                                            {
                                                // The keys are added one by one with Add. Because
                                                // they are distinct literals, no duplicate-key
                                                // exception can arise before the merge.
                                                var htmlAttributttesLevel2 = new Dictionary<string, object>();
                                                htmlAttributttesLevel2.Add (
                                                    "data-level", "2");
                                                htmlAttributttesLevel2.Add (
                                                    "title", itemLevel2.ToolTip);
                                                htmlAttributttesLevel2.Add (
                                                    "data-onclick", itemLevel2.JavaScriptCall);
                                                htmlAttributttesLevel2.Add (
                                                    "data-item-command", itemLevel2.ItemCommand.ToString ().ToLowerCaseFirstLetter ());
                                                htmlAttributttesLevel2.Add (
                                                    "data-page-title", itemLevel2.Text);
                                                if (itemLevel2.HtmlAtributesDictionary != null)
                                                    htmlAttributttesLevel2 = htmlAttributttesLevel2.MergeLeft (itemLevel2.HtmlAtributesDictionary);
                                                // Level-2 entries use data-onclick, so the delegated
                                                // script handles them, unlike level-1 entries.
                                                var itemLevel2Builder = level2.Add ().Text (itemLevel2.Text).HtmlAttributes (htmlAttributttesLevel2);
                                                if (!string.IsNullOrEmpty (itemLevel2.IconUrl))
                                                    itemLevel2Builder.ImageUrl (itemLevel2.IconUrl);
                                                else
                                                    itemLevel2Builder.SpriteCssClasses (itemLevel2.IconClass);

                                                if (string.IsNullOrEmpty (itemLevel2.JavaScriptCall))
                                                    itemLevel2Builder.Url (Url.Action (itemLevel2.Action, itemLevel2.Controller, itemLevel2.RouteValues));
                                                // The level-2 navigation branches follow the same
                                                // order and duplicate-key rule as level 1.
                                                if (itemLevel2.AjaxRequest && itemLevel2.JITRouterOptions == null)
                                                {
                                                    RouteValueDictionary HtmlAttributes = GetDictionaryFromAjaxOptions (itemLevel2.AjaxOptions);
                                                    HtmlAttributes.Add ("data-prevent-default", "true");
                                                    HtmlAttributes.Add ("data-page-title", itemLevel2.Text);
                                                    if (itemLevel2.RestartBreadCrumb)
                                                        HtmlAttributes.Add ("data-breadcrumb-restart", "true");
                                                    itemLevel2Builder.LinkHtmlAttributes (HtmlAttributes);
                                                }
                                                else if (itemLevel2.JITRouterOptions != null)
                                                {
                                                    RouteValueDictionary HtmlAttributes = itemLevel2.JITRouterOptions.GetDictionaryAttr();
                                                    HtmlAttributes.Add ("data-prevent-default", "true");
                                                    HtmlAttributes.Add ("data-page-title", itemLevel2.Text);
                                                    if (itemLevel2.RestartBreadCrumb)
                                                        HtmlAttributes.Add ("data-breadcrumb-restart", "true");
                                                    itemLevel2Builder.LinkHtmlAttributes (HtmlAttributes);
                                                }
                                            });
                                        }
                                    }
                                }
                            });
            // The menu is rendered to a string inside the container before the script is appended
            // after it.
            result.InnerHtml += menu.ToHtmlString ();

            // Add JS to Menu
            TagBuilder jsFunc = new TagBuilder ("script");
            jsFunc.MergeAttribute ("type", "text/javascript");
            // The selector li.k-item matches menu entries at any depth. For a nested entry, the
            // handler on the inner li stops the remaining handlers on that element only, and
            // normal bubbling continues.
            jsFunc.InnerHtml += "$(function(){$('#" + name + "').on('click','li.k-item:not(k-state-disabled)', function(evt){var codeToRun = $(this).data('onclick');if(codeToRun){evt.stopImmediatePropagation();eval(codeToRun);}})});";
            result.InnerHtml += jsFunc.ToString (TagRenderMode.Normal);

            return MvcHtmlString.Create (result.ToString (TagRenderMode.Normal));
        }
        /// <summary>
        /// Emits the breadcrumb container and an inline script that initialises the
        /// quabelorBreadCrumb plugin and keeps it in sync with JITRouterNavigate events. When hide
        /// is true, the container is rendered with display none but is still initialised.
        /// </summary>
        public MvcHtmlString BreadCrumb(string name, string homeLink, bool hide = false)
        {
            // The inline style goes on the inner breadCrumb div, not the holder. A hidden
            // breadcrumb therefore still occupies its holder and is still initialised by the
            // script.
            string display = hide ? "style=\"display: none;\"" : "";
            StringBuilder result = new StringBuilder ();
            // The chevronOverlay div is emitted as a sibling after the holder, not inside it, and
            // it is present whether or not hide is set.
            result.Append("<div class=\"breadCrumbHolder\">" +
                "<div id=\"" + name + "\" class=\"breadCrumb\" " + display + "></div></div>" +
                "<div class=\"chevronOverlay main\"></div>");

            // This script is not wrapped in a ready handler, so it runs as soon as it is parsed.
            // The breadcrumb div is emitted earlier in the same output, so it already exists at
            // that point. homeLink is placed inside single quotes unescaped, so it must contain no
            // single quote or backslash.
            var script = "<script type='text/javascript'>" +
                "$('#" + name + "').quabelorBreadCrumb({homeLink: '" + homeLink + "'});" +
                "$('#" + name + "').quabelorBreadCrumb('update');" +
                "$('body').off('JITRouterNavigate');" +
                "$('body').on('JITRouterNavigate', function (event, params) {" +
                    "if (params.operation == 'update') {" +
                        "$('#" + name + "').quabelorBreadCrumb('update');" +
                    "} else if (params.operation == 'navigate') {" +
                        "$('#" + name + "').quabelorBreadCrumb('add', params.list, params.link.url, params.link.text);" +
                    "} else if (params.operation == 'replaceLast') {" +
                        "$('#" + name + "').quabelorBreadCrumb('replaceLast', params.list, params.link.url, params.link.text);" +
                    "}" +
                "})</script>";
            result.Append(script);

            // The string is wrapped without encoding, so name, homeLink and the generated script
            // reach the page exactly as built.
            return new MvcHtmlString (result.ToString ());
        }
    }
}
