// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): Button, CheckBox,
// Editor, Window and ProgressBar.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent.Infrastructure;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Only Percent is defined in this stub, while Kendo's ProgressBarType also has Value and
    /// Chunk.
    /// </summary>
    public enum ProgressBarType { Percent }
    /// <summary>
    /// Only In is defined in this stub, while Kendo's FadeDirection also has Out.
    /// </summary>
    public enum FadeDirection { In }

    /// <summary>Durations of the popup animations, in milliseconds.</summary>
    public static class AnimationDuration
    {
        /// <summary>
        /// Only Fast is defined in this stub, while Kendo's AnimationDuration also has Normal (400)
        /// and Slow (600).
        /// </summary>
        public const int Fast = 200;
    }

    /// <summary>A widget over a container element whose content is given as html.</summary>
    public class ContentWidget : WidgetBase
    {
        public ContentWidget(HtmlHelper helper, string widgetName, string tagName) : base(helper, widgetName)
        {
            TagName = tagName;
        }

        public string TagName { get; set; }
        public string ContentHtml { get; set; }
        public bool EncodeContent { get; set; }
        public string ImageUrl { get; set; }

        protected override string WriteElement()
        {
            var tag = CreateTag(TagName, TagName == "input" || TagName == "textarea");
            if (TagName == "button" && !tag.Attributes.ContainsKey("type")) tag.MergeAttribute("type", "button");
            if (TagName == "input")
            {
                tag.MergeAttribute("type", "button");
                if (ContentHtml != null) tag.MergeAttribute("value", ContentHtml);
                return tag.ToString(TagRenderMode.SelfClosing);
            }
            if (TagName == "a" && !tag.Attributes.ContainsKey("href")) tag.MergeAttribute("href", "#");
            if (ImageUrl != null) tag.InnerHtml = "<img class=\"k-image\" alt=\"icon\" src=\"" + HttpUtility.HtmlAttributeEncode(ImageUrl) + "\" />";
            tag.InnerHtml += EncodeContent ? HttpUtility.HtmlEncode(ContentHtml) : ContentHtml;
            return tag.ToString();
        }
    }

    public class CheckBoxWidget : WidgetBase
    {
        public CheckBoxWidget(HtmlHelper helper) : base(helper, "kendoCheckBox") { }

        public string Label { get; set; }
        public bool? Checked { get; set; }

        protected override bool HasScript { get { return false; } }

        /// <summary>A checkbox posting "true", its label, and a hidden "false" posted when unchecked.</summary>
        protected override string WriteElement()
        {
            var input = CreateTag("input");
            input.MergeAttribute("type", "checkbox");
            input.MergeAttribute("value", "true");
            input.AddCssClass("k-checkbox");
            if (Checked ?? (Value is bool && (bool)Value)) input.MergeAttribute("checked", "checked");
            var label = new TagBuilder("label");
            label.AddCssClass("k-checkbox-label");
            label.MergeAttribute("for", Id);
            label.SetInnerText(Label ?? "");
            var hidden = new TagBuilder("input");
            hidden.MergeAttribute("type", "hidden");
            hidden.MergeAttribute("name", input.Attributes["name"]);
            hidden.MergeAttribute("value", "false");
            return input.ToString(TagRenderMode.SelfClosing) + label + hidden.ToString(TagRenderMode.SelfClosing);
        }
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    public class ButtonBuilder : WidgetBuilderBase<ContentWidget, ButtonBuilder>
    {
        public ButtonBuilder(ContentWidget component) : base(component) { }

        public ButtonBuilder Content(string content)
        {
            Component.ContentHtml = content;
            return this;
        }

        public ButtonBuilder ImageUrl(string url)
        {
            Component.ImageUrl = url;
            return this;
        }

        /// <summary>The element: "button" (default), "a" or "input".</summary>
        public ButtonBuilder Tag(string tagName)
        {
            Component.TagName = tagName;
            return this;
        }

        public ButtonBuilder Enable(bool value)
        {
            Component.Enabled = value;
            return Set("enable", value);
        }

        public ButtonBuilder Events(Action<ButtonEventBuilder> configurator)
        {
            configurator(new ButtonEventBuilder(Component.Settings));
            return this;
        }
    }

    public class ButtonEventBuilder : EventBuilder
    {
        public ButtonEventBuilder(IDictionary<string, object> events) : base(events) { }
        public ButtonEventBuilder Click(string handler) { Handler("click", handler); return this; }
        public ButtonEventBuilder Click(Func<object, object> handler) { Handler("click", handler); return this; }
    }

    public class CheckBoxBuilder : WidgetBuilderBase<CheckBoxWidget, CheckBoxBuilder>
    {
        public CheckBoxBuilder(CheckBoxWidget component) : base(component) { }

        public CheckBoxBuilder Label(string label)
        {
            Component.Label = label;
            return this;
        }

        public CheckBoxBuilder Checked(bool value)
        {
            Component.Checked = value;
            return this;
        }

        public CheckBoxBuilder Enable(bool value)
        {
            Component.Enabled = value;
            return this;
        }
    }

    public class EditorBuilder : WidgetBuilderBase<ContentWidget, EditorBuilder>
    {
        public EditorBuilder(ContentWidget component) : base(component)
        {
            component.EncodeContent = true;
        }

        /// <summary>Encode(true): the editor posts its html encoded.</summary>
        public EditorBuilder Encode(bool value) { return Set("encoded", value); }

        public EditorBuilder Messages(Action<EditorMessagesBuilder> configurator)
        {
            var messages = new Dictionary<string, object>();
            Component.Settings["messages"] = messages;
            configurator(new EditorMessagesBuilder(messages));
            return this;
        }

        public EditorBuilder ImageBrowser(Action<EditorImageBrowserSettingsBuilder> configurator)
        {
            var imageBrowser = new Dictionary<string, object>();
            Component.Settings["imageBrowser"] = imageBrowser;
            configurator(new EditorImageBrowserSettingsBuilder(imageBrowser, Component.ViewContext));
            return this;
        }
    }

    public class EditorMessagesBuilder
    {
        private readonly IDictionary<string, object> messages;

        public EditorMessagesBuilder(IDictionary<string, object> messages)
        {
            this.messages = messages;
        }

        private EditorMessagesBuilder Set(string key, string text)
        {
            messages[key] = text;
            return this;
        }

        public EditorMessagesBuilder CreateTable(string text) { return Set("createTable", text); }
        public EditorMessagesBuilder ImageAltText(string text) { return Set("imageAltText", text); }
        public EditorMessagesBuilder ImageWebAddress(string text) { return Set("imageWebAddress", text); }
        public EditorMessagesBuilder LinkOpenInNewWindow(string text) { return Set("linkOpenInNewWindow", text); }
        public EditorMessagesBuilder LinkText(string text) { return Set("linkText", text); }
        public EditorMessagesBuilder LinkWebAddress(string text) { return Set("linkWebAddress", text); }
    }

    /// <summary>The image browser's transport: urls of the actions that list, create, delete,
    /// upload and show thumbnails of images, and the url pattern of an image.</summary>
    public class EditorImageBrowserSettingsBuilder
    {
        private readonly IDictionary<string, object> transport = new Dictionary<string, object>();
        private readonly ViewContext viewContext;

        public EditorImageBrowserSettingsBuilder(IDictionary<string, object> imageBrowser, ViewContext viewContext)
        {
            imageBrowser["transport"] = transport;
            this.viewContext = viewContext;
        }

        private EditorImageBrowserSettingsBuilder Operation(string name, string actionName, string controllerName)
        {
            var url = new UrlHelper(viewContext.RequestContext).Action(actionName, controllerName);
            transport[name] = name == "uploadUrl" || name == "thumbnailUrl" ? (object)url : new Dictionary<string, object> { { "url", url }, { "type", "POST" } };
            return this;
        }

        public EditorImageBrowserSettingsBuilder Image(string url)
        {
            transport["imageUrl"] = url;
            return this;
        }

        public EditorImageBrowserSettingsBuilder Read(string actionName, string controllerName) { return Operation("read", actionName, controllerName); }
        public EditorImageBrowserSettingsBuilder Create(string actionName, string controllerName) { return Operation("create", actionName, controllerName); }
        public EditorImageBrowserSettingsBuilder Destroy(string actionName, string controllerName) { return Operation("destroy", actionName, controllerName); }
        public EditorImageBrowserSettingsBuilder Upload(string actionName, string controllerName) { return Operation("uploadUrl", actionName, controllerName); }
        public EditorImageBrowserSettingsBuilder Thumbnail(string actionName, string controllerName) { return Operation("thumbnailUrl", actionName, controllerName); }
    }

    public class WindowBuilder : WidgetBuilderBase<ContentWidget, WindowBuilder>
    {
        public WindowBuilder(ContentWidget component) : base(component) { }

        public WindowBuilder Content(string html)
        {
            Component.ContentHtml = html;
            return this;
        }

        public WindowBuilder Title(string title) { return Set("title", title); }
        public WindowBuilder Modal(bool modal) { return Set("modal", modal); }
        public WindowBuilder Visible(bool visible) { return Set("visible", visible); }
        public WindowBuilder Draggable(bool draggable = true) { return Set("draggable", draggable); }
        public WindowBuilder Width(int width) { return Set("width", width); }
        public WindowBuilder Height(int height) { return Set("height", height); }

        public WindowBuilder Animation(Action<PopupAnimationBuilder> configurator)
        {
            var animation = new Dictionary<string, object>();
            Component.Settings["animation"] = animation;
            configurator(new PopupAnimationBuilder(animation));
            return this;
        }

        public WindowBuilder Events(Action<WindowEventBuilder> configurator)
        {
            configurator(new WindowEventBuilder(Component.Settings));
            return this;
        }
    }

    public class WindowEventBuilder : EventBuilder
    {
        public WindowEventBuilder(IDictionary<string, object> events) : base(events) { }
        public WindowEventBuilder Open(Func<object, object> handler) { Handler("open", handler); return this; }
    }

    public class PopupAnimationBuilder
    {
        private readonly IDictionary<string, object> animation;

        public PopupAnimationBuilder(IDictionary<string, object> animation)
        {
            this.animation = animation;
        }

        private void Effect(string name, Action<PopupAnimationEffectBuilder> configurator)
        {
            var effect = new Dictionary<string, object>();
            animation[name] = effect;
            configurator(new PopupAnimationEffectBuilder(effect));
        }

        public void Open(Action<PopupAnimationEffectBuilder> configurator) { Effect("open", configurator); }
        public void Close(Action<PopupAnimationEffectBuilder> configurator) { Effect("close", configurator); }
    }

    /// <summary>One animation: its effects ("fade:in"), duration (ms) and direction.</summary>
    public class PopupAnimationEffectBuilder
    {
        private readonly IDictionary<string, object> effect;

        public PopupAnimationEffectBuilder(IDictionary<string, object> effect)
        {
            this.effect = effect;
        }

        public PopupAnimationEffectBuilder Fade(FadeDirection direction)
        {
            object effects;
            effect.TryGetValue("effects", out effects);
            effect["effects"] = ((effects as string) + " fade:" + direction.ToString().ToLowerInvariant()).Trim();
            return this;
        }

        public PopupAnimationEffectBuilder Duration(int milliseconds)
        {
            effect["duration"] = milliseconds;
            return this;
        }

        public PopupAnimationEffectBuilder Reverse()
        {
            effect["reverse"] = true;
            return this;
        }
    }

    public class ProgressBarBuilder : WidgetBuilderBase<ContentWidget, ProgressBarBuilder>
    {
        public ProgressBarBuilder(ContentWidget component) : base(component) { }

        public ProgressBarBuilder Min(double min) { return Set("min", min); }
        public ProgressBarBuilder Max(double max) { return Set("max", max); }
        public ProgressBarBuilder Type(ProgressBarType type) { return Set("type", type.ToString().ToLowerInvariant()); }

        public ProgressBarBuilder Events(Action<ProgressBarEventBuilder> configurator)
        {
            configurator(new ProgressBarEventBuilder(Component.Settings));
            return this;
        }
    }

    public class ProgressBarEventBuilder : EventBuilder
    {
        public ProgressBarEventBuilder(IDictionary<string, object> events) : base(events) { }
        public ProgressBarEventBuilder Complete(string handler) { Handler("complete", handler); return this; }
    }
}
