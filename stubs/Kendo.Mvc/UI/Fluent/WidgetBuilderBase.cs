// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): the fluent builder
// every widget builder derives from; each setter returns the builder for chaining.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent.Infrastructure;

namespace Kendo.Mvc.UI.Fluent
{
    public abstract class WidgetBuilderBase<TComponent, TBuilder> : IHtmlString
        where TComponent : WidgetBase
        where TBuilder : WidgetBuilderBase<TComponent, TBuilder>
    {
        protected WidgetBuilderBase(TComponent component)
        {
            Component = component;
        }

        protected TComponent Component { get; private set; }

        protected TBuilder Set(string setting, object value)
        {
            Component.Settings[setting] = value;
            return (TBuilder)this;
        }

        public TBuilder Name(string componentName)
        {
            Component.Name = componentName;
            return (TBuilder)this;
        }

        public TBuilder HtmlAttributes(object attributes)
        {
            return HtmlAttributes(WidgetBase.ToAttributes(attributes));
        }

        public TBuilder HtmlAttributes(IDictionary<string, object> attributes)
        {
            // This stub merges the given attributes into those already set and treats null as
            // none; the Kendo builder clears the existing HTML attributes before merging the new
            // ones.
            foreach (var pair in attributes ?? new Dictionary<string, object>()) Component.HtmlAttributes[pair.Key] = pair.Value;
            return (TBuilder)this;
        }

        public virtual string ToHtmlString()
        {
            return Component.ToHtmlString();
        }

        public override string ToString()
        {
            return ToHtmlString();
        }

        public virtual void Render()
        {
            Component.ViewContext.Writer.Write(ToHtmlString());
        }

        public MvcHtmlString ToClientTemplate()
        {
            Component.IsInClientTemplate = true;
            return MvcHtmlString.Create(ToHtmlString());
        }
    }

    /// <summary>Base of the XxxEventBuilder classes: each handler lands in the widget's settings.</summary>
    public abstract class EventBuilder
    {
        private readonly IDictionary<string, object> events;

        protected EventBuilder(IDictionary<string, object> events)
        {
            this.events = events;
        }

        protected void Handler(string eventName, string handler)
        {
            if (!string.IsNullOrEmpty(handler)) events[eventName] = new ClientHandler(handler);
        }

        protected void Handler(string eventName, Func<object, object> handler)
        {
            if (handler != null) events[eventName] = new ClientHandler(handler);
        }
    }
}
