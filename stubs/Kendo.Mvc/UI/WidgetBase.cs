// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): the part every widget
// shares. A widget writes the element it stands on, then one init script
//   jQuery(function(){jQuery("#id").kendoXxx({settings});});
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Kendo.Mvc.UI.Fluent.Infrastructure;

namespace Kendo.Mvc.UI
{
    public abstract class WidgetBase : IHtmlString
    {
        protected WidgetBase(HtmlHelper helper, string widgetName)
        {
            Helper = helper;
            WidgetName = widgetName;
            HtmlAttributes = new RouteValueDictionary();
            Settings = new Dictionary<string, object>();
        }

        public HtmlHelper Helper { get; private set; }
        public ViewContext ViewContext { get { return Helper.ViewContext; } }
        /// <summary>The jQuery plug-in name, e.g. "kendoGrid".</summary>
        public string WidgetName { get; private set; }
        public string Name { get; set; }
        public IDictionary<string, object> HtmlAttributes { get; private set; }
        /// <summary>Client settings and event handlers, in the order they were set.</summary>
        public IDictionary<string, object> Settings { get; private set; }
        public bool IsInClientTemplate { get; set; }
        public bool Enabled { get; set; } = true;
        /// <summary>Model value for the XxxFor forms.</summary>
        public object Value { get; set; }
        public ModelMetadata Metadata { get; set; }

        public string Id
        {
            get
            {
                object id;
                if (HtmlAttributes.TryGetValue("id", out id) && id != null && id.ToString() != "") return id.ToString();
                return TagBuilder.CreateSanitizedId(Name) ?? Name;
            }
        }

        /// <summary>Name, value and metadata of the bound member for the XxxFor forms.</summary>
        public void Bind<TModel, TValue>(Expression<Func<TModel, TValue>> expression)
        {
            var viewData = ((HtmlHelper<TModel>)Helper).ViewData;
            Name = viewData.TemplateInfo.GetFullHtmlFieldName(ExpressionHelper.GetExpressionText(expression));
            Metadata = ModelMetadata.FromLambdaExpression(expression, viewData);
            Value = Metadata.Model;
        }

        /// <summary>The element with id, name (unless the attributes set one), data-role, the
        /// validation attributes of a bound member and the HtmlAttributes.</summary>
        protected TagBuilder CreateTag(string tagName, bool withName = true)
        {
            var tag = new TagBuilder(tagName);
            tag.MergeAttributes(HtmlAttributes, true);
            tag.MergeAttribute("id", Id);
            if (withName) tag.MergeAttribute("name", Name);
            tag.MergeAttribute("data-role", WidgetName.Substring("kendo".Length).ToLowerInvariant());
            if (Metadata != null) tag.MergeAttributes(Helper.GetUnobtrusiveValidationAttributes(Name, Metadata));
            if (!Enabled) tag.MergeAttribute("disabled", "disabled");
            return tag;
        }

        protected abstract string WriteElement();

        /// <summary>Settings worked out at render time (data, columns...).</summary>
        protected virtual void AddSettings(IDictionary<string, object> settings) { }

        protected virtual bool HasScript { get { return true; } }

        public virtual string ToHtmlString()
        {
            if (string.IsNullOrEmpty(Name)) throw new InvalidOperationException("The " + WidgetName + " widget needs a Name.");
            var html = WriteElement();
            if (HasScript)
            {
                var settings = new Dictionary<string, object>(Settings);
                AddSettings(settings);
                html += "<script>jQuery(function(){jQuery(\"#" + Id + "\")." + WidgetName + "(" + ScriptSerializer.Serialize(settings) + ");});</script>";
            }
            return IsInClientTemplate ? html.Replace("</script>", "<\\/script>").Replace("#", "\\#") : html;
        }

        public override string ToString()
        {
            return ToHtmlString();
        }

        protected static string Format(object value, string format)
        {
            if (value == null) return null;
            if (!string.IsNullOrEmpty(format) && value is IFormattable)
                return format.Contains("{0") ? string.Format(CultureInfo.CurrentCulture, format, value) : ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Attributes given as an anonymous object (underscores become dashes) or as a dictionary.</summary>
        public static IDictionary<string, object> ToAttributes(object attributes)
        {
            if (attributes == null) return new Dictionary<string, object>();
            var dictionary = attributes as IDictionary<string, object>;
            return dictionary ?? System.Web.Mvc.HtmlHelper.AnonymousObjectToHtmlAttributes(attributes);
        }

        /// <summary>Reads member of item (property path) for items bound on the server.</summary>
        protected static object Read(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member)) return item;
            var dictionary = item as IDictionary;
            if (dictionary != null) return dictionary[member];
            return Infrastructure.FilterExpressionBuilder.Read(item, member);
        }
    }

    /// <summary>A widget over an &lt;input&gt; holding its value.</summary>
    public class InputWidget : WidgetBase
    {
        public InputWidget(HtmlHelper helper, string widgetName) : base(helper, widgetName) { }

        /// <summary>.NET format for the value attribute (dates); numbers are written invariant.</summary>
        public string ValueFormat { get; set; }

        protected override string WriteElement()
        {
            var tag = CreateTag("input");
            var value = Value is TimeSpan ? DateTime.MinValue.Add((TimeSpan)Value) : Value;
            var text = value is DateTime || value is DateTimeOffset ? Format(value, ValueFormat) : Format(value, null);
            if (text != null) tag.MergeAttribute("value", text, true);
            return tag.ToString(TagRenderMode.SelfClosing);
        }
    }
}
