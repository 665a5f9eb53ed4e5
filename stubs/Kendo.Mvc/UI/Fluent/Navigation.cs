// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): Menu and PanelBar,
// an <ul><li> tree of items (text, url, image, sprite, attributes) and their init script.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Only Multiple is defined in this stub, while Kendo's PanelBarExpandMode also has Single.
    /// </summary>
    public enum PanelBarExpandMode { Multiple }

    public class NavigationItem
    {
        public string Text { get; set; }
        public string Url { get; set; }
        public string ImageUrl { get; set; }
        public string SpriteCssClasses { get; set; }
        public IDictionary<string, object> HtmlAttributes { get; } = new Dictionary<string, object>();
        public IDictionary<string, object> LinkHtmlAttributes { get; } = new Dictionary<string, object>();
        public List<NavigationItem> Items { get; } = new List<NavigationItem>();
    }

    public class NavigationWidget : WidgetBase
    {
        public NavigationWidget(HtmlHelper helper, string widgetName) : base(helper, widgetName) { }

        public List<NavigationItem> Items { get; } = new List<NavigationItem>();

        protected override string WriteElement()
        {
            var tag = CreateTag("ul", false);
            tag.InnerHtml = string.Concat(Items.Select(WriteItem));
            return tag.ToString();
        }

        private static string WriteItem(NavigationItem item)
        {
            var li = new TagBuilder("li");
            li.MergeAttributes(item.HtmlAttributes, true);
            li.AddCssClass("k-item");
            var link = new TagBuilder(item.Url != null ? "a" : "span");
            link.MergeAttributes(item.LinkHtmlAttributes, true);
            link.AddCssClass("k-link");
            if (item.Url != null) link.MergeAttribute("href", item.Url);
            if (item.ImageUrl != null) link.InnerHtml += "<img alt=\"image\" class=\"k-image\" src=\"" + HttpUtility.HtmlAttributeEncode(item.ImageUrl) + "\" />";
            if (item.SpriteCssClasses != null) link.InnerHtml += "<span class=\"k-sprite " + HttpUtility.HtmlAttributeEncode(item.SpriteCssClasses) + "\"></span>";
            link.InnerHtml += HttpUtility.HtmlEncode(item.Text);
            li.InnerHtml = link.ToString();
            if (item.Items.Count > 0) li.InnerHtml += "<ul class=\"k-group\">" + string.Concat(item.Items.Select(WriteItem)) + "</ul>";
            return li.ToString();
        }
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    public abstract class NavigationItemBuilderBase<TBuilder, TFactory> where TBuilder : NavigationItemBuilderBase<TBuilder, TFactory>
    {
        protected NavigationItemBuilderBase(NavigationItem item)
        {
            Item = item;
        }

        protected NavigationItem Item { get; private set; }

        protected abstract TFactory CreateFactory(List<NavigationItem> items);

        public TBuilder Text(string value) { Item.Text = value; return (TBuilder)this; }
        public TBuilder Url(string value) { Item.Url = value; return (TBuilder)this; }
        public TBuilder ImageUrl(string value) { Item.ImageUrl = value; return (TBuilder)this; }

        public TBuilder SpriteCssClasses(params string[] cssClasses)
        {
            Item.SpriteCssClasses = string.Join(" ", cssClasses);
            return (TBuilder)this;
        }

        public TBuilder HtmlAttributes(object attributes) { return HtmlAttributes(WidgetBase.ToAttributes(attributes)); }

        public TBuilder HtmlAttributes(IDictionary<string, object> attributes)
        {
            foreach (var pair in attributes) Item.HtmlAttributes[pair.Key] = pair.Value;
            return (TBuilder)this;
        }

        public TBuilder LinkHtmlAttributes(object attributes) { return LinkHtmlAttributes(WidgetBase.ToAttributes(attributes)); }

        public TBuilder LinkHtmlAttributes(IDictionary<string, object> attributes)
        {
            foreach (var pair in attributes) Item.LinkHtmlAttributes[pair.Key] = pair.Value;
            return (TBuilder)this;
        }

        public TBuilder Items(Action<TFactory> addAction)
        {
            addAction(CreateFactory(Item.Items));
            return (TBuilder)this;
        }
    }

    /// <summary>A Menu item (named so to stay clear of the project's own MenuItemBuilder).</summary>
    public class MenuItemBuilderKendo : NavigationItemBuilderBase<MenuItemBuilderKendo, MenuItemFactory>
    {
        public MenuItemBuilderKendo(NavigationItem item) : base(item) { }
        protected override MenuItemFactory CreateFactory(List<NavigationItem> items) { return new MenuItemFactory(items); }
    }

    public class PanelBarItemBuilder : NavigationItemBuilderBase<PanelBarItemBuilder, PanelBarItemFactory>
    {
        public PanelBarItemBuilder(NavigationItem item) : base(item) { }
        protected override PanelBarItemFactory CreateFactory(List<NavigationItem> items) { return new PanelBarItemFactory(items); }
    }

    public class MenuItemFactory
    {
        private readonly List<NavigationItem> items;
        public MenuItemFactory(List<NavigationItem> items) { this.items = items; }

        public MenuItemBuilderKendo Add()
        {
            var item = new NavigationItem();
            items.Add(item);
            return new MenuItemBuilderKendo(item);
        }
    }

    public class PanelBarItemFactory
    {
        private readonly List<NavigationItem> items;
        public PanelBarItemFactory(List<NavigationItem> items) { this.items = items; }

        public PanelBarItemBuilder Add()
        {
            var item = new NavigationItem();
            items.Add(item);
            return new PanelBarItemBuilder(item);
        }
    }

    public class MenuBuilder : WidgetBuilderBase<NavigationWidget, MenuBuilder>
    {
        public MenuBuilder(NavigationWidget component) : base(component) { }

        public MenuBuilder Items(Action<MenuItemFactory> addAction)
        {
            addAction(new MenuItemFactory(Component.Items));
            return this;
        }
    }

    public class PanelBarBuilder : WidgetBuilderBase<NavigationWidget, PanelBarBuilder>
    {
        public PanelBarBuilder(NavigationWidget component) : base(component) { }

        public PanelBarBuilder Items(Action<PanelBarItemFactory> addAction)
        {
            addAction(new PanelBarItemFactory(Component.Items));
            return this;
        }

        public PanelBarBuilder ExpandMode(PanelBarExpandMode mode) { return Set("expandMode", mode.ToString().ToLowerInvariant()); }

        public PanelBarBuilder Events(Action<PanelBarEventBuilder> configurator)
        {
            configurator(new PanelBarEventBuilder(Component.Settings));
            return this;
        }
    }

    public class PanelBarEventBuilder : EventBuilder
    {
        public PanelBarEventBuilder(IDictionary<string, object> events) : base(events) { }
        public PanelBarEventBuilder Select(string handler) { Handler("select", handler); return this; }
        public PanelBarEventBuilder Expand(string handler) { Handler("expand", handler); return this; }
        public PanelBarEventBuilder Collapse(string handler) { Handler("collapse", handler); return this; }
    }
}
