/*
 * Builds form-group HTML for MVC views typed to T. It pairs labels with editors and read-only
 * textboxes, and also renders Kendo buttons, a drop-down, a grid, a file uploader and an RGPD
 * widget. Editors follow one pattern: the value's type selects an editor template name such as
 * BooleanDynamic, DropDownDynamic or NumberDynamic, unless the caller or an attribute supplies
 * one. That name and extra view data then go to MVC's Editor or EditorFor. Markup is assembled by
 * string concatenation around the typed helper taken from the base class. Boolean values usually
 * get a separate layout in which the label text is not placed in the label slot.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core;
using QuabeLor.Core.Data;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using QuabeLor.Core.Extensions;
using QuabeLor.Pages.Enums;
using QuabeLor.Pages.Extensions;
using QuabeLor.Pages.MVC;
using QuabeLor.Pages.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace QuabeLor.Pages.HtmlHelpers
{
    /// <summary>
    /// Typed counterpart of MioWidgetFactory that exposes the helper as HtmlHelper&lt;T&gt;, so
    /// expression-based calls such as EditorFor, LabelFor, HiddenFor and Kendo's DropDownListFor
    /// can be made against the view's model type.
    /// </summary>
    public class MioWidgetFactory<T> : MioWidgetFactory
    {
        public MioWidgetFactory(HtmlHelper<T> helper)
            : base(helper)
        {
            // Stores the view's model once, when the factory is built.
            Model = helper.ViewData.Model;
        }

        /// <summary>
        /// Reads the base helper back as HtmlHelper&lt;T&gt;; 'as' yields null instead of throwing
        /// if the stored helper were of another type.
        /// </summary>
        protected new HtmlHelper<T> Helper { get { return base.Helper as HtmlHelper<T>; } }
        /// <summary>
        /// Evaluated on every access rather than kept in a field.
        /// </summary>
        protected new WidgetFactory<T> Kendo { get { return Helper.Kendo(); } }

        /// <summary>
        /// Renders one form group for a value whose type is known only at run time. There is no
        /// visible label: an invisible &amp;nbsp; label keeps the label slot's space, because
        /// visibility:hidden still takes up layout. The caller's label text is handed to the
        /// template in view data instead.
        /// </summary>
        public HtmlString LinkAndEditor(Type returnType, string name, object value, string label) {
            string templateName;
            // First match wins: Boolean, then Entity subclasses and enums, int, decimal, TimeSpan,
            // else StringDynamic. Nullable types report TypeCode.Object and equal none of the
            // tested types, so bool? or int? end up as StringDynamic.
            if (Type.GetTypeCode(returnType) == TypeCode.Boolean) {
                templateName = "BooleanDynamic";
            } else if (returnType.IsSubclassOf(typeof(Entity)) || returnType.IsEnum) {
                templateName = "DropDownDynamic";
            } else if (returnType == typeof(int)) {
                templateName = "NumberDynamic";
            } else if (returnType == typeof(decimal)) {
                templateName = "CurrencyDynamic";
            } else if (returnType == typeof(TimeSpan)) {
                templateName = "TimeDynamic";
            } else {
                templateName = "StringDynamic";
            }
            
            // form-group holds the hidden label and editor-field, which wraps the editor in a
            // width90 div; the closing string shuts those three divs. name serves as both the
            // field name and the Id in view data.
            return (
                new HtmlString(
                    Helper.Raw("<div class='form-group'>").ToHtmlString() + 
                    System.Web.Mvc.Html.LabelExtensions.Label(Helper, "&nbsp;", new { style = "visibility:hidden" }).ToHtmlString() +
                    Helper.Raw("<div class='editor-field'>").ToHtmlString() +
                    "<div class='width90'>" + System.Web.Mvc.Html.EditorExtensions.Editor(
                        Helper,
                        name,
                        templateName,
                        new {
                            Id = name,
                            Type = returnType,
                            value = value, 
                            label = label 
                        }
                    ).ToHtmlString() + "</div></div></div>"
                )
            );
        }

        /// <summary>
        /// Renders a form group for a reflected member, where pi.Key is the member and pi.Value its
        /// current value. The template is chosen as the summary lists, extended by arrays,
        /// passwords and a ParameterTemplateAttribute override, with an optional icon link and
        /// tooltip icon added.
        /// </summary>
        public HtmlString LinkAndEditor(CKeyValue<MemberInfo, object> pi, string label, string action = "", string controller = "", object routeValues = null, string iconLinkClass = "icon-field-details-link", string linkTitle = null, string forcedImputID = "", bool ignoreNegativeEnums = false, bool isPassword = false, int min = int.MinValue, string filter = "") {
            //<summary>
            //    Cria um label composto de um link para o objeto (que é definido pela acção e controlador passados)
            //    e um editor para alteração do valor da propriedade, dado o modo de edição apropriado.
            //
            //    Dependendo do tipo de dados da propriedade, escolhe o modo de edição:
            //
            //    Tipo propriedade                Editor html
            //    --------------------------      -----------
            //    Qualquer enum                   DropDownDynamic
            //    Qualquer subclasse de Entity    DropDownDynamic
            //    Boolean                         BooleanDynamic
            //    Int                             NumberDynamic              
            //    Decimal                         CurrencyDynamic
            //    TimeSpan                        TimeDynamic      
            //    Qualquer outro tipo             StringDynamic   
            //</summary>
            string UIHintStr = "";
            string p_tooltip = "", icon = "";

            // Fields are always treated as bool. Any other member is cast to PropertyInfo, so a
            // method or event member throws InvalidCastException here.
            Type returnType = ((pi.Key.MemberType == MemberTypes.Field) ? typeof(bool) : (((PropertyInfo)pi.Key).PropertyType));
            TypeCode typeCode = Type.GetTypeCode(returnType);
            UIHintAttribute uiHintAttribute = pi.Key.GetCustomAttribute<UIHintAttribute>();
            // Its ActionName becomes ReadAction in the editor's view data; without the attribute
            // ReadAction is an empty string.
            var NamedItemListActionAttribute = pi.Key.GetCustomAttribute<NamedItemListActionAttribute>();
            // Its Key is a resource name, looked up below for the tooltip text.
            var CustomParameterTooltipAttribute = pi.Key.GetCustomAttribute<ParameterTooltipAttribute>();

            if (uiHintAttribute != null) {
                UIHintStr = uiHintAttribute.UIHint;
            }

            // Every branch assigns UIHintStr, first match wins. The enum and Entity checks test
            // the array type itself, so an enum[] or Entity[] skips them and reaches
            // MultiSelectDynamic. Nullable types fall through to the password/string branch.
            if (typeCode == TypeCode.Boolean) {
                UIHintStr = "BooleanDynamic";
            } else if (returnType.IsSubclassOf(typeof(Entity)) || returnType.IsEnum) {
                UIHintStr = "DropDownDynamic";
            } else if (returnType == typeof(int)) {
                UIHintStr = "NumberDynamic";
            } else if (returnType == typeof(decimal)) {
                UIHintStr = "CurrencyDynamic";
            } else if (returnType == typeof(TimeSpan)) {
                UIHintStr = "TimeDynamic";
            } else if(returnType.IsArray && returnType != typeof(string)) {
                UIHintStr = "MultiSelectDynamic";
            } else {
                // isPassword only counts for types no earlier branch took, e.g. a string or Guid
                // member.
                if(isPassword) {
                    UIHintStr = "PasswordDynamic";
                }else { 
                    UIHintStr = "StringDynamic";
                }
            }
            // An explicit ParameterTemplateAttribute replaces whatever the type chain picked, with
            // its Key used as the template name.
            ParameterTemplateAttribute parameterTemplateAttribute = pi.Key.GetCustomAttribute<ParameterTemplateAttribute>();
            if (parameterTemplateAttribute != null) {
                UIHintStr = parameterTemplateAttribute.Key;
            }

            // Used only by the visible-label layout; the Boolean layout passes label to the
            // template instead.
            string label1 = "<label>" + label + "</label>";
            // An empty action means no link. Otherwise the link text is a single space and the
            // visible part is the k-icon styled by iconLinkClass. title is the label, and
            // linktitle falls back to the QuabeLorPages.Detalhes resource when linkTitle is null.
            string actionStr = action == "" ? "" : Helper.ActionLink(" ", action, controller, routeValues, new { target = "true", title = label, @class = "k-icon " + iconLinkClass, linktitle = linkTitle ?? QuabeLorPages.Detalhes }).ToHtmlString();

            // The script element is emitted in both layouts, and stays empty when there is no
            // tooltip attribute.
            TagBuilder script = new TagBuilder("script");
            script.MergeAttribute("type", "text/javascript");

            if (CustomParameterTooltipAttribute != null) {
                // Looked up in the current UI culture. A missing key gives null, which becomes an
                // empty title so the icon still renders.
                p_tooltip = MioResources.Strings.ResourceManager.GetString(CustomParameterTooltipAttribute.Key, System.Threading.Thread.CurrentThread.CurrentUICulture) ?? "";
                icon = "<div data-toggle=\"tooltip\" title=\"" + p_tooltip + "\" class=\"icon-param-tooltip\"></div>";

                // Each field with a tooltip appends its own ready handler, so on a page with
                // several of them tooltip() runs over all matching elements once per field.
                script.InnerHtml += @"
                    $(document).ready(function () {
                        $('[data-toggle=""tooltip""]').tooltip();
                    });
                ";
            }

            // && binds tighter than ||, so this means (not bool and not bool?) or a
            // RadioButtonItemAttribute on the member. Non-Boolean values and radio Booleans get
            // the labeled layout. Fields, typed bool above, take the else branch unless they carry
            // that attribute.
            if (returnType != typeof(bool) &&
                returnType != typeof(bool?) ||
                pi.Key.GetCustomAttributes(typeof(RadioButtonItemAttribute), false).Length > 0) {

                object value = pi.Value;

                if (returnType.IsArray) {
                    if (value != null) {
                       // Elements are converted to Int32 so the editor receives numeric keys, e.g.
                       // an element 7L or "7" becomes 7. Any element type, value or reference,
                       // is read through Array.
                       value = (value as Array).Cast<object>().Select(p => Convert.ToInt32(p)).ToArray();
                    }

                    // Enum arrays keep the array type as Type. Other arrays hand the template
                    // their element type, e.g. long[] becomes typeof(long).
                    if (!returnType.GetElementType().IsEnum) {
                        returnType = returnType.GetElementType();
                    }
                }

                // Label block (width90 label, optional tooltip icon, right-aligned action link)
                // followed by editor-field. A non-empty forcedImputID replaces the member name as
                // both field name and Id. min and filter pass through under their own names, and
                // label is left out of view data because it is already rendered in the label
                // block.
                return (
                    new HtmlString(
                        Helper.Raw("<div class='form-group'>").ToHtmlString() + 
                        Helper.Raw("<div class='editor-label'>").ToHtmlString() + 
                        "<div class='width90'>" + label1 + "</div>" + 
                        icon +
                        "<div class='margin-left-auto'>" + 
                        actionStr + 
                        "</div>" + 
                        Helper.Raw("</div>").ToHtmlString() +
                        Helper.Raw("<div class='editor-field'>").ToHtmlString() +
                        System.Web.Mvc.Html.EditorExtensions.Editor(
                            Helper,
                            forcedImputID != "" ? forcedImputID : pi.Key.Name,
                            UIHintStr,
                            new {
                                Id = forcedImputID != "" ? forcedImputID : pi.Key.Name,
                                Type = returnType,
                                value = value,
                                ReadAction = NamedItemListActionAttribute == null ? "" : NamedItemListActionAttribute.ActionName,
                                ignoreNegativeEnums = ignoreNegativeEnums,
                                min,
                                filter
                            }
                        ).ToHtmlString() + 
                        Helper.Raw("</div>")?.ToString() + 
                        Helper.Raw("</div>")?.ToString() + script.ToString(TagRenderMode.Normal))); 
            } else {
                // Boolean layout: the editor sits under an invisible label, and the tooltip icon
                // and action link follow the editor inside editor-field.
                object value = pi.Value;

                if (returnType.IsArray && returnType.GetElementType().IsEnum && value != null) {
                    value = (value as Array).Cast<int>().ToArray();
                }

                // Here label travels to the template in view data, and no ReadAction,
                // ignoreNegativeEnums, min or filter are passed.
                return (
                    new HtmlString(
                        Helper.Raw("<div class='form-group box-padding'>").ToHtmlString() +
                        System.Web.Mvc.Html.LabelExtensions.Label(
                            Helper, "&nbsp;",
                            new { style = "visibility:hidden" }
                        ).ToHtmlString() +
                        Helper.Raw("<div class='editor-field'>").ToHtmlString() +
                        "<div class='width90'>" + System.Web.Mvc.Html.EditorExtensions.Editor(
                            Helper,
                            forcedImputID != "" ? forcedImputID : pi.Key.Name,
                            UIHintStr,
                            new {
                                Id = forcedImputID != "" ? forcedImputID : pi.Key.Name,
                                Type = returnType,
                                value = value,
                                label = label
                            }
                        ).ToHtmlString() + "</div>" + 
                        icon + "<div class='margin-left-auto'>" + 
                        actionStr + "</div></div></div>" + 
                        script.ToString(TagRenderMode.Normal))
                );
            }
        }

        /// <summary>
        /// Variant that takes the type, field name and value directly. A non-empty templateName
        /// skips the type chain entirely. name goes to the template as view data, separate from
        /// propertyName, which is the editor's field name and Id.
        /// </summary>
        public HtmlString LabelAndEditor(Type propertyType, string propertyName, string label, object value, string name, string templateName = "")
        {

            string rdOnlyField = "";
            // ViewBag.ReadOnly must be exactly true; null or any other value leaves the class off.
            // Only the non-Boolean layout applies it.
            if (Helper.ViewBag.ReadOnly == true) rdOnlyField = "  readonly-field ";
            Type returnType = propertyType;

            // Same order as in LinkAndEditor, except that DateTime maps to DateTimeDynamic and
            // TimeSpan has no case, so a TimeSpan becomes StringDynamic here.
            if (templateName == "") {
                if (Type.GetTypeCode(returnType) == TypeCode.Boolean) {
                    templateName = "BooleanDynamic";
                } else if (returnType.IsSubclassOf(typeof(Entity)) || returnType.IsEnum) {
                    templateName = "DropDownDynamic";
                } else if (returnType == typeof(int)) {
                    templateName = "NumberDynamic";
                } else if (returnType == typeof(decimal)) {
                    templateName = "CurrencyDynamic";
                } else if (returnType == typeof(DateTime)) {
                    templateName = "DateTimeDynamic";
                } else {
                    templateName = "StringDynamic";
                }
            }
            // MVC's Label reads the string as an expression. The text comes from metadata for that
            // name when found, otherwise from the part after the last dot, e.g. 'Order.Total'
            // shows 'Total'. A null label becomes an empty string.
            string label1 = System.Web.Mvc.Html.LabelExtensions.Label(Helper, label ?? "").ToHtmlString();
            // Tests the declared type, not the chosen template, so a bool given a custom
            // templateName still takes the Boolean layout.
            if (returnType != typeof(bool) && returnType != typeof(bool?)) {
                return (
                    new HtmlString(
                        Helper.Raw("<div class='form-group'>").ToHtmlString() + 
                        Helper.Raw("<div class='editor-label'>").ToHtmlString() + 
                        "<div class='width90'>" + label1 + "</div>" + 
                        Helper.Raw("</div>").ToHtmlString() +
                        Helper.Raw("<div class='editor-field " + rdOnlyField + " '>").ToHtmlString() + 
                        System.Web.Mvc.Html.EditorExtensions.Editor(
                            Helper, 
                            propertyName, 
                            templateName,
                            new { 
                                Id = propertyName, 
                                name = name, 
                                Type = returnType, 
                                value = value 
                            }).ToHtmlString() + 
                        Helper.Raw("</div>")?.ToString() + 
                        Helper.Raw("</div>")?.ToString()));
            } else {
                // No readonly-field class is added in this layout.
                return (
                    new HtmlString(
                        Helper.Raw("<div class='form-group'>").ToHtmlString() + 
                        System.Web.Mvc.Html.LabelExtensions.Label(
                            Helper, "&nbsp;", new { style = "visibility:hidden" }
                        ).ToHtmlString() + 
                        Helper.Raw("<div class='editor-field'>").ToHtmlString() +
                        "<div class='width90'>" + System.Web.Mvc.Html.EditorExtensions.Editor(
                            Helper,
                            propertyName,
                            templateName,
                            new {
                                Id = propertyName,
                                name = name,
                                Type = returnType,
                                value = value,
                                label = label
                            }).ToHtmlString() + 
                        "</div></div></div>"));
            }
        }

        /// <summary>
        /// Inline counterpart of the method above: same template choice, but label and editor sit
        /// side by side in inline-flex spans instead of stacked divs.
        /// </summary>
        public HtmlString LabelAndEditorInline(Type propertyType, string propertyName, string label, object value, string name, string templateName = "") {
            //<summary>
            //    Cria um label e um editor para alteração do valor da propriedade, dado o modo de edição apropriado.
            //
            //    Dependendo do tipo de dados da propriedade, escolhe o modo de edição:
            //
            //    Tipo propriedade                Editor html
            //    --------------------------      -----------
            //    Qualquer enum                   DropDownDynamic
            //    Qualquer subclasse de Entity    DropDownDynamic
            //    Boolean                         BooleanDynamic
            //    Int                             NumberDynamic              
            //    Decimal                         CurrencyDynamic
            //    DateTime                        DateTimeDynamic
            //    Qualquer outro tipo             StringDynamic   
            //</summary>

            var rdOnlyField = "";
            // Same rule as above: only an exact true adds the class, and only the non-Boolean
            // layout uses it.
            if (Helper.ViewBag.ReadOnly == true) rdOnlyField = "  readonly-field ";
            Type returnType = propertyType;

            if (templateName == "") {
                if (Type.GetTypeCode(returnType) == TypeCode.Boolean) {
                    templateName = "BooleanDynamic";
                } else if (returnType.IsSubclassOf(typeof(Entity)) || returnType.IsEnum) {
                    templateName = "DropDownDynamic";
                } else if (returnType == typeof(int)) {
                    templateName = "NumberDynamic";
                } else if (returnType == typeof(decimal)) {
                    templateName = "CurrencyDynamic";
                } else if (returnType == typeof(DateTime)) {
                    templateName = "DateTimeDynamic";
                } else {
                    templateName = "StringDynamic";
                }
            }
            // The 10px right margin separates the label from the editor within the inline row.
            string label1 = System.Web.Mvc.Html.LabelExtensions.Label(Helper, label ?? "", new { style = "margin-right: 10px;" }).ToHtmlString();
            if (returnType != typeof(bool) && returnType != typeof(bool?)) {
                return (
                    new HtmlString(
                        Helper.Raw("<div class='form-group' style='display:inline-flex !important; align-items:center; flex-wrap:nowrap;'>").ToHtmlString() + 
                        /* Label */
                        Helper.Raw("<span class='editor-label' style='display:inline-flex !important; align-items:center;'>").ToHtmlString() + label1 + Helper.Raw("</span>").ToHtmlString() +

                        /* Editor */
                        Helper.Raw("<span class='editor-field " + rdOnlyField + "' style='display:inline-flex !important; align-items:center;'>").ToHtmlString() + 
                        System.Web.Mvc.Html.EditorExtensions.Editor(
                            Helper, 
                            propertyName, 
                            templateName,
                            new { 
                                Id = propertyName, 
                                name = name, 
                                Type = returnType, 
                                value = value 
                            }).ToHtmlString() + 
                        Helper.Raw("</span>")?.ToString() + 
                        Helper.Raw("</div>")?.ToString()));
            } else {
                // Same as LabelAndEditor's Boolean layout, minus the invisible label; label
                // reaches the template only through view data.
                return (
                    new HtmlString(
                        Helper.Raw("<div class='form-group'>").ToHtmlString() + 
                        
                        /* Editor */
                        Helper.Raw("<div class='editor-field'>").ToHtmlString() +
                        "<div class='width90'>" + System.Web.Mvc.Html.EditorExtensions.Editor(
                            Helper,
                            propertyName,
                            templateName,
                            new {
                                Id = propertyName,
                                name = name,
                                Type = returnType,
                                value = value,
                                label = label
                            }).ToHtmlString() + 
                        "</div></div></div>"));
            }
        }

        /// <summary>
        /// Wraps caller-supplied HTML, inserted without encoding, in a form group with a blank
        /// label. With hideLabelOnSmallSizes the blank label gets hidden-xs and hidden-sm, so it is
        /// not displayed on extra-small and small screens.
        /// </summary>
        public IHtmlString NoLabelField(string editorFieldHtml = "", bool hideLabelOnSmallSizes = true) {
            var hiddenSignal = hideLabelOnSmallSizes ? " hidden-xs hidden-sm" : "";
            return (
                new HtmlString(
                    Helper.Raw("<div class='form-group'><div class='editor-label" + hiddenSignal + "'><label>&nbsp;</label></div>" +
                    "<div class='editor-field'>" + editorFieldHtml + "</div></div>").ToHtmlString()));
        }

        /// <summary>
        /// Renders LabelAndEditor wrapped in an extra form group with the class
        /// labelAndEditorAndButton, and optionally appends a Kendo button. LabelAndEditor's
        /// asterisk, display-name and tooltip options stay at their defaults.
        /// </summary>
        public IHtmlString LabelAndEditorAndEditButton<TValue>(
            Expression<Func<T, TValue>> expression,
            object editorAdditionalViewData = null,
            object labelHtmlAttributes = null,
            string editorClass = "",
            bool addFiller = false,
            string namePrefix = null,
            string templatename = null,
            //Edit button
            bool canShowButtonEdit = false,
            string buttonClickEvent = "",
            string action = "",
            string controller = "",
            string editButtonName = "btn-editObject",
            string editButtonCssClass = "btn-editObject"
        )
        {
            var editorHTML = LabelAndEditor(
                expression,
                editorAdditionalViewData: editorAdditionalViewData,
                labelHtmlAttributes: labelHtmlAttributes,
                editorClass: editorClass,
                addFiller: addFiller,
                namePrefix: namePrefix,
                templatename: templatename
            );


            // BuildButton chooses between click handler and link. When canShowButtonEdit is false,
            // nothing is appended even if an action or handler is given.
            var btnHTML = canShowButtonEdit ? BuildButton(buttonClickEvent, editButtonName, editButtonCssClass, action, controller).ToHtmlString() : "";

            // The inner result already opens its own form-group div, so the output nests one form
            // group inside another.
            var htmlToReturn = "<div class='form-group labelAndEditorAndButton'>" + editorHTML.ToHtmlString() + btnHTML + "</div>";


            return new HtmlString(htmlToReturn);
        }

        /// <summary>
        /// Expression-based editor with a label, a ' *' marker for required fields, an optional
        /// tooltip icon and a validation message. There are three layouts: labeled (non-Boolean,
        /// YesOrNo drop-down or radio Boolean), Boolean with tooltip, and plain Boolean.
        /// </summary>
        public IHtmlString LabelAndEditor<TValue>(
            Expression<Func<T, TValue>> expression,
            object editorAdditionalViewData = null,
            object labelHtmlAttributes = null,
            string editorClass = "",
            bool addFiller = false,
            string namePrefix = null,
            string templatename = null,

            bool forceAsterisk = false,
            bool forceDisplayName = false,
            bool ignoreLabelName = false,
            string forceDisplayNameStr = "",

            //Tooltip
            string tooltipKey = "")
        {
            //<summary>
            //    Cria um label e um editor para alteração do valor da propriedade, dado o modo de edição apropriado.
            //
            //    Dependendo do tipo de dados da propriedade, escolhe o modo de edição:
            //
            //    Tipo propriedade                Editor html
            //    --------------------------      -----------
            //    Qualquer enum                   DropDownDynamic
            //    Qualquer subclasse de Entity    DropDownDynamic
            //    Boolean                         BooleanDynamic
            //    Int                             NumberDynamic              
            //    Decimal                         CurrencyDynamic
            //    Qualquer outro tipo             StringDynamic   
            //
            //    Esta função é idêntica à função LabelEditor anterior, apenas 
            //    ao gerar o editor para o conteúdo, invoca EditorFor em vez de usar 
            //    templates.
            //</summary>
            var rdOnlyField = "";
            string p_tooltip = "", icon = "";
            var expressionProperty = ExpressionUtils.GetProperty(expression);

            // Only the first CDropDownList attribute counts; when its Type is YesOrNo, a Boolean
            // gets the labeled layout and the YesOrNo template.
            var dropDownCDropDownList = expressionProperty.GetCustomAttributes(typeof(CDropDownList), false).FirstOrDefault() as CDropDownList;
            IReflectionCacheType editorReflection = null;
            // Additional view data is inspected by reflection only to look for a ReadOnly
            // property.
            if (editorAdditionalViewData != null) editorReflection = ReflectionCache.Get(editorAdditionalViewData);

            // Read-only when ViewBag.ReadOnly is true, or when the view data object has a ReadOnly
            // property whose value is true, e.g. new { ReadOnly = true }. Only the labeled layout
            // uses the class.
            if (Helper.ViewBag.ReadOnly == true || (((editorReflection != null) && editorReflection.Properties.Any(p => p.Name == "ReadOnly")) ? (bool)editorReflection.Get(editorAdditionalViewData, "ReadOnly") : false)) {
                rdOnlyField = "  readonly-field ";
            }

            // Metadata is matched by property name among the view model's direct properties. When
            // nothing matches, the asterisk depends on forceAsterisk alone, and forceDisplayName
            // falls back to NameFor.
            var modelMetadata = Helper.ViewData.ModelMetadata.Properties.FirstOrDefault(x => x.PropertyName == expressionProperty.Name);
            // forceAsterisk adds the marker even when no metadata was found.
            var asterisk = (((modelMetadata != null) && modelMetadata.IsRequired) | forceAsterisk) ? " *" : "";

            // As in LinkAndEditor, the script tag is always emitted, and filled only when
            // tooltipKey is set.
            var script = new TagBuilder("script");
            script.MergeAttribute("type", "text/javascript");


            if (!string.IsNullOrWhiteSpace(tooltipKey))
            {
                p_tooltip = MioResources.Strings.ResourceManager.GetString(tooltipKey, System.Threading.Thread.CurrentThread.CurrentUICulture) ?? "";
                // The inline style sets display inline-table and float none with !important,
                // overriding what icon-param-tooltip declares for those two properties.
                icon = "<div data-toggle=\"tooltip\" title=\"" + p_tooltip + "\" class=\"icon-param-tooltip\" style=\"display: inline-table !important; float: none !important;\"></div>";

                script.InnerHtml += @"
                    $(document).ready(function () {
                        $('[data-toggle=""tooltip""]').tooltip();
                    });
                ";
            }

            // Same precedence as in LinkAndEditor: (not bool and not bool?), or a YesOrNo
            // CDropDownList, or a RadioButtonItemAttribute.
            if (expression.ReturnType != typeof(bool) && expression.ReturnType != typeof(bool?) ||
                (dropDownCDropDownList != null && dropDownCDropDownList.Type == typeof(YesOrNo)) ||
                expressionProperty.GetCustomAttributes(typeof(RadioButtonItemAttribute), false).Count() != 0)  {
                // The leading space keeps the caller's class apart from editor-label, e.g. 'wide'
                // gives 'editor-label wide'.
                if (!string.IsNullOrEmpty(editorClass))
                    editorClass = " " + editorClass;

                // An explicit templatename wins; otherwise the YesOrNo drop-down attribute selects
                // the YesOrNo template.
                if (templatename == null && dropDownCDropDownList != null && dropDownCDropDownList.Type == typeof(YesOrNo))
                    templatename = "YesOrNo";

                string textLabel = "";
                // Label text priority: forceDisplayNameStr, then metadata DisplayName when
                // forceDisplayName is set and metadata exists, else the field name from NameFor.
                // MVC's Label then reads the text as an expression name, so without matching
                // metadata it shows the segment after the last dot.
                if (string.IsNullOrEmpty(forceDisplayNameStr))
                    textLabel = (forceDisplayName && modelMetadata != null ? modelMetadata.DisplayName : Helper.NameFor(expression).ToHtmlString());
                else
                    textLabel = forceDisplayNameStr;

                string lblHTML = "";

                // ignoreLabelName drops the whole label block, including the asterisk and tooltip
                // icon, leaving only the editor and validation message.
                if (!ignoreLabelName)
                {
                    lblHTML = Helper.Raw("<div class='editor-label" + editorClass + "' style=\"display: flex !important;\">").ToHtmlString()
                              + Helper.Label(textLabel, labelHtmlAttributes).ToHtmlString() + asterisk
                              + icon +
                                                      Helper.Raw("</div>").ToHtmlString();
                }
                // EditorFor gets templatename, where null means MVC's usual template lookup. With
                // namePrefix the field name becomes prefix + '.' + name, e.g. 'Lines[0]' and 'Qty'
                // give 'Lines[0].Qty'. ValidationMessageFor can return null, hence the empty
                // fallback.
                return new HtmlString(

                    Helper.Raw("<div class='form-group'>").ToHtmlString() + lblHTML +
                    Helper.Raw("<div class='editor-field" + rdOnlyField + "'>").ToHtmlString()
                    + Helper.EditorFor(
                        expression,
                        templatename,
                        namePrefix == null ? null : namePrefix + '.' + Helper.NameFor(expression),
                        editorAdditionalViewData)
                    + (Helper.ValidationMessageFor(expression) ?? new HtmlString(""))
                    + Helper.Raw("</div>")?.ToString() + Helper.Raw("</div>")?.ToString() + script.ToString(TagRenderMode.Normal));

            } else if ( (expression.ReturnType == typeof(bool) || expression.ReturnType == typeof(bool?)) && !string.IsNullOrWhiteSpace(tooltipKey)){

                // Boolean with tooltip: no label block and no asterisk, with the tooltip icon
                // after the validation message. templatename is not passed, so EditorFor picks the
                // template.
                return new HtmlString(
                    Helper.Raw("<div class='form-group'>").ToHtmlString()
                    + Helper.Raw("<div class='editor-field" + editorClass + "'>").ToHtmlString()
                    + Helper.EditorFor(
                        expression,
                        null,
                        namePrefix == null ? null : namePrefix + '.' + Helper.NameFor(expression),
                        editorAdditionalViewData)
                    + (Helper.ValidationMessageFor(expression) ?? new HtmlString(""))
                    + icon
                    + "</div></div>" + script.ToString(TagRenderMode.Normal));
            } else {
                // Plain Boolean: addFiller puts a hidden LabelFor and a <br/> above the editor.
                // icon is empty on this path because tooltipKey is blank. The asterisk follows the
                // editor rather than a label.
                return (
                    new HtmlString(
                        Helper.Raw("<div class='form-group'>").ToHtmlString() + 
                        Helper.Raw("<div class='editor-field" + editorClass + "'>").ToHtmlString() +
                        (addFiller ? Helper.LabelFor(expression, new { style = "display:none" }).ToHtmlString() + icon + "<br/>" : "") +
                        Helper.EditorFor(expression,
                                    null,
                                    namePrefix == null ? null : namePrefix + '.' + Helper.NameFor(expression),
                                    editorAdditionalViewData).ToHtmlString() + 
                        asterisk + 
                        (Helper.ValidationMessageFor(expression) ?? new HtmlString("")).ToHtmlString() + 
                        "</div></div>" + script.ToString(TagRenderMode.Normal)));
            }
        }

        /// <summary>
        /// Inline counterpart of the expression-based editor, without tooltip or display-name
        /// options; label and editor share one inline-flex row.
        /// </summary>
        public IHtmlString LabelAndEditorInline<TValue>(
            Expression<Func<T, TValue>> expression,
            object editorAdditionalViewData = null,
            object labelHtmlAttributes = null,
            string editorClass = "",
            bool addFiller = false,
            string namePrefix = null,
            string templatename = null,
            bool forceAsterisk = false,
            bool ignoreLabelName = false) {
            //<summary>
            //    Cria um label e um editor para alteração do valor da propriedade, dado o modo de edição apropriado.
            //
            //    Dependendo do tipo de dados da propriedade, escolhe o modo de edição:
            //
            //    Tipo propriedade                Editor html
            //    --------------------------      -----------
            //    Qualquer enum                   DropDownDynamic
            //    Qualquer subclasse de Entity    DropDownDynamic
            //    Boolean                         BooleanDynamic
            //    Int                             NumberDynamic              
            //    Decimal                         CurrencyDynamic
            //    Qualquer outro tipo             StringDynamic   
            //
            //    Esta função é idêntica à função LabelEditor anterior, apenas 
            //    ao gerar o editor para o conteúdo, invoca EditorFor em vez de usar 
            //    templates.
            //</summary>
            var rdOnlyField = "";
            var expressionProperty = ExpressionUtils.GetProperty(expression);
            var dropDownCDropDownList = expressionProperty.GetCustomAttributes(typeof(CDropDownList), false).FirstOrDefault() as CDropDownList;
            IReflectionCacheType editorReflection = null;
            if (editorAdditionalViewData != null) editorReflection = ReflectionCache.Get(editorAdditionalViewData);

            // Same read-only rule as LabelAndEditor: ViewBag.ReadOnly or a true ReadOnly property
            // on the additional view data.
            if (Helper.ViewBag.ReadOnly == true || (((editorReflection != null) && editorReflection.Properties.Any(p => p.Name == "ReadOnly")) ? (bool)editorReflection.Get(editorAdditionalViewData, "ReadOnly") : false)) {
                rdOnlyField = "  readonly-field ";
            }

            var modelMetadata = Helper.ViewData.ModelMetadata.Properties.FirstOrDefault(x => x.PropertyName == expressionProperty.Name);
            var asterisk = ((modelMetadata != null && modelMetadata.IsRequired) | forceAsterisk) ? " *" : "";

            // Same three-way condition as LabelAndEditor: non-Boolean, YesOrNo drop-down, or
            // radio-button attribute.
            if ((expression.ReturnType != typeof(bool) && expression.ReturnType != typeof(bool?)) || 
                (dropDownCDropDownList != null && dropDownCDropDownList.Type == typeof(YesOrNo)) ||
                ExpressionUtils.GetProperty(expression).GetCustomAttributes(typeof(RadioButtonItemAttribute), false).Count() != 0) {
                if (!string.IsNullOrEmpty(editorClass)) editorClass = " " + editorClass;

                if (templatename == null && dropDownCDropDownList != null && dropDownCDropDownList.Type == typeof(YesOrNo)) {
                    templatename = "YesOrNo";
                }

                string lblHTML = "";

                if (!ignoreLabelName)
                {
                    // The label text is always NameFor(expression) read through MVC's Label, so it
                    // follows the property's metadata display name when one is found.
                    lblHTML = Helper.Raw("<span class='editor-label" + editorClass + "' style='display:inline-flex !important; align-items:center;'>").ToHtmlString()
                              + Helper.Label(Helper.NameFor(expression).ToHtmlString(), labelHtmlAttributes).ToHtmlString() 
                              + asterisk
                              + Helper.Raw("</span>").ToHtmlString();
                }

                // The span-based row keeps label, editor and validation message on one line;
                // flex-wrap:nowrap prevents the row from breaking.
                var html = new HtmlString(
                    Helper.Raw("<div class='form-group' style='display:inline-flex !important; align-items:center; flex-wrap:nowrap;'>").ToHtmlString()

                    // Label
                    + lblHTML +

                    Helper.Raw("<span class='editor-field" + rdOnlyField + "' style='display:inline-flex !important; align-items:center;'>").ToHtmlString()
                    + Helper.EditorFor(
                        expression,
                        templatename,
                        namePrefix == null ? null : namePrefix + '.' + Helper.NameFor(expression),
                        editorAdditionalViewData)
                    + (Helper.ValidationMessageFor(expression) ?? new HtmlString(""))
                    + Helper.Raw("</span>")?.ToString() + Helper.Raw("</div>")?.ToString());

                return html;

            } else {
                // The Boolean branch keeps the stacked layout. addFiller places the hidden label
                // and asterisk before a <br/>, and without it no asterisk is shown.
                var html = new HtmlString(
                    Helper.Raw("<div class='form-group'>").ToHtmlString()
                    + Helper.Raw("<div class='editor-field" + editorClass + "'>").ToHtmlString()
                    + (addFiller ? Helper.LabelFor(expression, new { style = "display:none" }).ToHtmlString() + asterisk + "<br/>" : "")
                    + Helper.EditorFor(expression,
                                null,
                                namePrefix == null ? null : namePrefix + '.' + Helper.NameFor(expression),
                                editorAdditionalViewData).ToHtmlString()
                    + (Helper.ValidationMessageFor(expression) ?? new HtmlString("")).ToHtmlString()
                    + "</div></div>");
                return html;
            }
        }

        /// <summary>
        /// Combines LabelAndDisplay with an optional button inside an outer form group with the
        /// class labelAndDisplayAndButton. buttonTooltip is the only button option that
        /// LabelAndEditorAndEditButton does not offer.
        /// </summary>
        public IHtmlString LabelAndDisplayAndButton<TValue>(Expression<Func<T, TValue>> expression, Dictionary<string, object> displayHtmlAttributes = null,
                        object labelHtmlAttributes = null, string editorClass = "", string format = "", string formGroupExtraClass = "",
                        bool canShowButton = false, string buttonClickEvent = "", string buttonName = "btn-object", string buttonCssClass = "", string buttonTooltip = "", string action = "", string controller = "")
        {
            var labelAndDisplayHTML = this.LabelAndDisplay(expression, displayHtmlAttributes, labelHtmlAttributes, editorClass, format, formGroupExtraClass);

            var btnHTML = canShowButton ? BuildButton(buttonClickEvent, buttonName, buttonCssClass, action, controller, buttonTooltip).ToHtmlString() : "";

            var htmlToReturn = "<div class='form-group labelAndDisplayAndButton'>" + labelAndDisplayHTML.ToHtmlString() + btnHTML + "</div>";

            return new HtmlString(htmlToReturn);
        }

        /// <summary>
        /// Renders a Kendo Button as an &lt;a&gt; tag. A non-blank click handler wins: href stays
        /// '#' and the handler is wired as the Kendo Click event. Without a handler, a real href is
        /// built only when both action and controller are non-blank, and target, rel and linktitle
        /// are then set as well. Otherwise the button has href '#' and no handler.
        /// </summary>
        private IHtmlString BuildButton(string buttonClickEvent, string buttonName, string buttonCssClass, string action, string controller, string tooltip = "")
        {
            var hasClickEvent = !string.IsNullOrWhiteSpace(buttonClickEvent);

            var hasToRenderLink = !hasClickEvent && !string.IsNullOrWhiteSpace(action) && !string.IsNullOrWhiteSpace(controller);

            // Only controller and action are given, so no route values are added to the URL.
            var actionLink = hasToRenderLink ? Url.Action(action, controller) : "#";

            var htmlBtnBuilder = Helper.Kendo()
                                .Button()
                                .Name(buttonName)
                                .HtmlAttributes(new {
                                    @class = "btn " + buttonCssClass,
                                    href = actionLink,
                                    title = tooltip,
                                    target = hasToRenderLink ? "true" : null,
                                    rel = hasToRenderLink ? "true" : null,
                                    linktitle = hasToRenderLink ? tooltip : null
                                })
                                .Tag("a");

            if (hasClickEvent) {       
                htmlBtnBuilder.Events(e => {
                    // buttonClickEvent is the client-side handler name placed in Kendo's
                    // initialisation script.
                    e.Click(buttonClickEvent);
                });

            }

            return new HtmlString(htmlBtnBuilder.ToHtmlString());
        }

        /// <summary>
        /// Renders a label and a disabled, Kendo-styled textbox bound to the expression, optionally
        /// with a hidden copy of the value. name and label replace LabelFor only when label is
        /// non-empty.
        /// </summary>
        public IHtmlString LabelAndDisplay<TValue>(
            Expression<Func<T, TValue>> expression,
            Dictionary<string, object> displayHtmlAttributes = null,
            object labelHtmlAttributes = null,
            string editorClass = "",
            string format = "",
            string formGroupExtraClass = "",
            //Não usados com a expression
            string name = "",
            string label = "",
            bool addHiddenInput = false)
        {
            //<summary>
            //    Cria um label e um textbox que fica com o estilo readonly e não permite a sua edição por parte do utilizador.
            //</summary>

            if (displayHtmlAttributes == null)
                displayHtmlAttributes = new Dictionary<string, object>();

            // The caller's dictionary is changed in place, not copied. AppendInValue receives the
            // class key, a space separator and the Kendo textbox and disabled-state classes.
            displayHtmlAttributes.AppendInValue("class", " ", "k-textbox k-state-disabled");

            // A disabled entry supplied by the caller is kept as is.
            if (!displayHtmlAttributes.ContainsKey("disabled"))
                displayHtmlAttributes.Add("disabled", "disabled");

            string lbl = Helper.LabelFor(expression, labelHtmlAttributes).ToHtmlString();

            if (!string.IsNullOrEmpty(label))
                lbl = Helper.Label(name, label, labelHtmlAttributes).ToHtmlString();

            if (!string.IsNullOrEmpty(editorClass))
                editorClass = " " + editorClass;

            string inputHidden = "";
            // Disabled inputs are not submitted with a form, so addHiddenInput is how the value
            // gets posted back.
            if (addHiddenInput)
                inputHidden = Helper.HiddenFor(expression).ToHtmlString();

            // An empty format becomes null, which lets TextBoxFor use the default conversion; a
            // non-empty one is used as a format string, e.g. '{0:N2}'.
            return (new HtmlString(
                Helper.Raw("<div class='form-group " + formGroupExtraClass + "'>").ToHtmlString() + 
                Helper.Raw("<div class='editor-label" + editorClass + "'>").ToHtmlString() + lbl + 
                Helper.Raw("</div>").ToHtmlString() + 
                Helper.Raw("<div class='editor-field'>").ToHtmlString() + 
                Helper.TextBoxFor(expression, string.IsNullOrEmpty(format)? null : format, displayHtmlAttributes) + inputHidden + 
                Helper.Raw("</div>")?.ToString() + Helper.Raw("</div>")?.ToString()));
        }

        /// <summary>
        /// Name-based counterpart of the display field. TextBox gets a null value, so MVC fills it
        /// from ModelState or ViewData under that name.
        /// </summary>
        public IHtmlString LabelAndDisplay(                        
            string name,
            string label,
            Dictionary<string, object> displayHtmlAttributes = null,
            object labelHtmlAttributes = null,
            string editorClass = "",
            string format = "",
            string formGroupExtraClass = "")
        {
            //<summary>
            //    Cria um label e um textbox que fica com o estilo readonnly e não permite a sua edição por parte do utilizador.
            //</summary>
           
            if (displayHtmlAttributes == null)
                displayHtmlAttributes = new Dictionary<string, object>();

            // As in the expression overload, the caller's dictionary is changed in place.
            displayHtmlAttributes.AppendInValue("class", " ", "k-textbox k-state-disabled");

            if (!displayHtmlAttributes.ContainsKey("disabled"))
                displayHtmlAttributes.Add("disabled", "disabled");

            if (!string.IsNullOrEmpty(editorClass))
                editorClass = " " + editorClass;
     
            return (new HtmlString(
                 Helper.Raw("<div class='form-group " + formGroupExtraClass + "'>").ToHtmlString() + 
                 Helper.Raw("<div class='editor-label" + editorClass + "'>").ToHtmlString() + 
                 Helper.Label(name, label, labelHtmlAttributes).ToHtmlString() + 
                 Helper.Raw("</div>").ToHtmlString() + 
                 Helper.Raw("<div class='editor-field'>").ToHtmlString() + Helper.TextBox(name, null, string.IsNullOrEmpty(format) ? null : format, displayHtmlAttributes) + 
                 Helper.Raw("</div>")?.ToString() + Helper.Raw("</div>")?.ToString()));

        }

        /// <summary>
        /// Label followed by a Kendo Editor for a string property, a &lt;br&gt; and the validation
        /// message; a null validation message concatenates as empty text.
        /// </summary>
        public MvcHtmlString LabelAndText(Expression<Func<T, string>> expression, object labelAttributes = null, object inputAttributes = null)
        {
            return LabelAnd(Helper, expression, labelAttributes, this.Kendo.EditorFor(expression).HtmlAttributes(inputAttributes).ToHtmlString() + "<br>" + Helper.ValidationMessageFor(expression));
        }

        
        /// <summary>
        /// Label followed by a Kendo drop-down. Items are filled only when TValue is itself an
        /// enum, so a nullable enum or any other type gets no items from here.
        /// </summary>
        public MvcHtmlString LabelAndDropDown<TValue>(Expression<Func<T, TValue>> expression, object labelAttributes = null, object inputAttributes = null)
        {
            return LabelAnd(
                Helper, 
                expression, 
                labelAttributes, 
                (
                    this.Kendo.DropDownListFor(expression)
                    .Items(AddDropDownItens<TValue>)
                    .HtmlAttributes(inputAttributes)
                ).ToHtmlString() + "<br>" + Helper.ValidationMessageFor(expression)
                );
        }

        /// <summary>
        /// Returns a Kendo grid builder for entities with an ID, so callers can chain further
        /// settings before rendering. Rows are edited in cell, one row at a time can be selected,
        /// 20 rows show per page, and the Ajax data source calls Insert, Read, Update and Delete on
        /// the named controller.
        /// </summary>
        public GridBuilder<T2> EntityListGrid<T2>(string name, string controllerName, Action<GridColumnFactory<T2>> configurator) where T2 : class, IEntityWidthID
        {
            return Kendo.Grid<T2>()
                   .Name(name)
                   .Columns(configurator)
                   .ToolBar(toolbar =>
                   {
                       toolbar.Create().Text(QuabeLorPages.Novo);
                       // The toolbar labels come from the localized Novo and Apagar resources. The
                       // delete entry is a custom button with class k-grid-delete that points to
                       // '#'.
                       toolbar.Custom().Text(QuabeLorPages.Apagar).HtmlAttributes(new { @class = "k-grid-delete" }).Url("#");
                   })
                   .Editable(editable => editable.Mode(GridEditMode.InCell))
                   .Pageable()
                   .Sortable()
                   .Filterable()
                   .Selectable(p => p.Mode(GridSelectionMode.Single))
                   .Scrollable()
                   .DataSource(dataSource => dataSource
                       .Ajax()
                       .PageSize(20)
                       .Model(model =>
                       {
                           // ID is the model key Kendo uses to tell new rows from existing ones
                           // when syncing.
                           model.Id(p => p.ID);
                       })
                       .Create(update => update.Action("Insert", controllerName))
                       .Read(read => read.Action("Read", controllerName))
                       .Update(update => update.Action("Update", controllerName))
                       .Destroy(update => update.Action("Delete", controllerName))
                );
        }

        /// <summary>
        /// Adds one item per enum value. Text and value are both the member name, because ToString
        /// on a boxed enum value returns its name; e.g. a member Red yields Text 'Red' and Value
        /// 'Red'.
        /// </summary>
        private void AddDropDownItens<TValue>(DropDownListItemFactory itf)
        {
            if (typeof(TValue).IsEnum)
            {
                foreach (var i in Enum.GetValues(typeof(TValue)))
                {
                    itf.Add().Text(Enum.GetName(typeof(TValue), i)).Value(i.ToString());
                }
            }
        }

        /// <summary>
        /// Renders LabelFor followed by ' *' and the appended HTML. Here the asterisk requires
        /// matching metadata: when none is found, forceAsterisk has no effect.
        /// </summary>
        private MvcHtmlString LabelAnd<TValue>(HtmlHelper<T> htmlHelper, Expression<Func<T, TValue>> expression, object labelAttributes = null, string append = "", bool forceAsterisk = false)
        {
            var expressionProperty = ExpressionUtils.GetProperty(expression);
            // Metadata is looked up through the factory's Helper, while the label is rendered with
            // the htmlHelper argument.
            var modelMetadata = Helper.ViewData.ModelMetadata.Properties.FirstOrDefault(x => x.PropertyName == expressionProperty.Name);
            var asterisk = modelMetadata != null && (modelMetadata.IsRequired | forceAsterisk) ? " *" : "";

            return new MvcHtmlString(htmlHelper.LabelFor(expression, labelAttributes).ToHtmlString() + asterisk + append);
        }
        #region MyRegion
        /// <summary>
        /// Public entry point over the private overload, using the factory's own Helper.
        /// </summary>
        public HtmlString LabelAnd<TValue>(Expression<Func<T, TValue>> expression, object labelAttributes = null, string append = "", bool forceAsterisk = false)
        {
            return new MvcHtmlString(LabelAnd(Helper, expression, labelAttributes, append, forceAsterisk).ToHtmlString());
        }

        #endregion

        /// <summary>
        /// Retorna um hidden com o nome da propriedade ID passada na expressão caso a entidade seja nova
        /// ou usando HiddenFor caso a entidade seja existente
        /// com o valor de parentID
        /// </summary>
        public HtmlString HiddenParentID(T Model, long parentID, Expression<Func<T, long>> exp)
        {
            // The key comes from the adapter registered for T and is read from the Model argument,
            // which shadows the factory's Model property. parentID is only used when the key is 0.
            long key= AdapterCache.Instance.Get(typeof(T)).GetKey(Model);
            if (key == 0)
            {
                string name = ExpressionUtils.GetProperty(exp).Name;
                // E.g. x => x.ParentID with parentID 42 renders a hidden input named ParentID with
                // value 42.
                return Helper.Hidden(name, parentID);
            }
            else
                return Helper.HiddenFor(exp);
        }

        /// <summary>
        /// Nullable counterpart of the overload above. An existing entity whose value is null gets
        /// an empty hidden value from HiddenFor.
        /// </summary>
        public HtmlString HiddenParentID(T Model, long parentID, Expression<Func<T, long?>> exp)
        {
            long key = AdapterCache.Instance.Get(typeof(T)).GetKey(Model);
            if (key == 0)
            {
                string name = ExpressionUtils.GetProperty(exp).Name;
                return Helper.Hidden(name, parentID);
            }
            else
                return Helper.HiddenFor(exp);
        }

        /// <summary>
        /// Renders a file input with id and name 'file', plus a script that turns it into a Kendo
        /// Upload posting to the given action. Each handler name becomes an option fragment, e.g.
        /// onSuccess 'done' gives 'success: done,', placed after the async block; blank ones are
        /// omitted.
        /// </summary>
        public HtmlString Uploader(string controller, string action, string onSuccess = "", string onComplete = "", string onUpload = "", string onSelect = "", bool autoUpload = true, bool folderUpload = false, bool multipleFiles = false, List<string> filters = null)
        { 
            if (!string.IsNullOrWhiteSpace(onSuccess))
                onSuccess = "success: " + onSuccess + ",";
            if (!string.IsNullOrWhiteSpace(onComplete))
                onComplete = "complete: " + onComplete + ",";
            if (!string.IsNullOrWhiteSpace(onUpload))
                onUpload = "upload: " + onUpload + ",";
            if (!string.IsNullOrWhiteSpace(onSelect))
                onSelect = "select: " + onSelect + ",";

            // filters become the accept attribute, e.g. '.pdf' and '.png' give accept=".pdf,
            // .png"; null adds no attribute.
            string filtersString = filters == null ? "" : "accept=\"" + String.Join(", ", filters) + "\"";

            var tagBuilderScript = new TagBuilder("script");
            tagBuilderScript.MergeAttribute("type", "text/javascript");
            // autoUpload.ToString() gives 'True' or 'False', lowercased into a JavaScript literal.
            // The trailing commas left by the handler fragments are allowed in JavaScript object
            // literals.
            tagBuilderScript.InnerHtml += "$(document).ready(function () {$('#file').kendoUpload({async:{saveUrl: '" + Url.Action(action, controller) + "',autoUpload: " + autoUpload.ToString().ToLower() + "}," + onSuccess + onComplete + onUpload + onSelect + "});});";

            var multFile = "";

            // folderUpload takes precedence over multipleFiles and already includes multiple.
            // webkitdirectory lets supporting browsers pick a whole directory.
            if (folderUpload)
                multFile += " webkitdirectory directory multiple";
            else if (multipleFiles)
                multFile += " multiple";

            string str = 
                @"<div class='container'>
                                <div class='row'>
                                    <div class='col-md-12' id='uploaderWrapper'>
                                        <input type='file' name='file' id='file' "+filtersString+ multFile + @" />
                                    </div>
                                </div>
                            </div>";


            // The ids 'file' and 'uploaderWrapper' are fixed, and the script's '#file' selector
            // depends on the first one.
            return MvcHtmlString.Create(str.ToString() + tagBuilderScript.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// Convenience overload that sends id as the only route value.
        /// </summary>
        public System.Web.IHtmlString RGPD(string vista, string controller, string action, bool isQuabelor, long? id = null)
        {
            return RGPD(vista, controller, action, isQuabelor, new { id = id });
        }

        /// <summary>
        /// Renders the RGPD button inside a container whose ids derive from vista, e.g. 'Clients'
        /// gives 'Clients_container' and 'Clients_btn'. The button's CSS class depends on
        /// podeConsultar, and its content comes from GetContentBtnRGPD.
        /// </summary>
        public System.Web.IHtmlString RGPD(string vista, string controller, string action, bool isQuabelor, object model = null)
        {

            // Callers that are not Quabelor can always consult. Quabelor can consult only when the
            // view is permitted for T.
            var podeConsultar = !isQuabelor || RGPDAttribute.QuabelorPodeConsutlar<T>(vista);

            var id_container = vista + "_container";
            var id_btn = vista + "_btn";

            // Crio um botão que por default fica escondido
            var btnHTML = "<div id='" + id_container + "'>" +
                            "<button type='button' id='" + id_btn + "' class='" + GetCssBtnRGPD(podeConsultar) + "'>" + GetContentBtnRGPD()?.ToString() + "</button>" +
                          "</div>";

            string script = "";
            // When consultation is not allowed, only the button HTML is returned and no widget is
            // attached.
            if(podeConsultar) { 

                object commonModelProperties = null;
                // model supplies the route values for Url.Action, e.g. new { id = 5 } adds an id
                // value to the generated URL.
                if (model != null)
                    commonModelProperties = model;

                var scriptBuilder = new TagBuilder("script");
                scriptBuilder.MergeAttribute("type", "text/javascript");
                // The widget instance is stored on the container under 'quabelorRGPD' before
                // init() is called, so later code can reach it through jQuery data.
                scriptBuilder.InnerHtml +=
                    "$(function(){" +
                    "$('#" + id_container + "').data('quabelorRGPD', quabelor.widget.RGPD({" +
                        "containerID: '" + id_container + "'," +
                        "url: '" + Url.Action(action, controller, commonModelProperties) + "'" +
                    "}));" +
                    "$('#" + id_container + "').data('quabelorRGPD').init();" +
                    "});";

                script = scriptBuilder.ToString(TagRenderMode.Normal);
            }

            // The button markup always comes first, followed by the script when one was built.
            return MvcHtmlString.Create(btnHTML.ToString() + script);
        }



    }
}
