/*
 * Extends ASP.NET MVC's HtmlHelper and Kendo's grid column factory with shortcuts for views.
 * BeginTable writes an opening table tag and hands back a disposable that writes the closing tag.
 * GetIdNameFor turns a lambda into an underscore-joined field id. Most of the file builds grid
 * columns: ForeignKey reads a marker attribute on the bound property to choose where the ID/name
 * options come from and which editor template to use, and the other column helpers attach display
 * formats or Kendo client templates. PartialFor renders a partial view for a sub-model, so that
 * the partial's inputs are named under the parent expression.
 */
using System;
using System.Linq.Expressions;

using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using QuabeLor.Core.Utils;
using QuabeLor.Core.Extensions;
using QuabeLor.Core.Types;
using System.IO;
using Kendo.Mvc.UI.Fluent;
using System.Reflection;
using QuabeLor.Pages.Resources;
using System.Threading;
using QuabeLor.Core;

namespace QuabeLor.Pages.HtmlHelpers
{
    public static class HtmlExtensions
    {
        /// <summary>
        /// Writes the opening tag at once to the view's output. Content written before the returned
        /// object is disposed lands inside the table, so callers wrap the body in a using block.
        /// </summary>
        public static IDisposable BeginTable(this HtmlHelper html, string id)
        {
            var writer = html.ViewContext.Writer;
            writer.Write(string.Format("<table id=\"{0}\">", id));
            return new Table(writer);
        }

        /// <summary>
        /// Holds the view's writer so that Dispose closes the table on the same output the opening
        /// tag went to.
        /// </summary>
        private class Table : IDisposable
        {
            private readonly TextWriter _writer;

            public Table(TextWriter writer)
            {
                _writer = writer;
            }

            public void Dispose()
            {
                _writer.Write("</table>");
            }
        }

        public static MioWidgetFactory Micro(this System.Web.Mvc.HtmlHelper helper)
        {
            return new MioWidgetFactory(helper);
        }

        /// <summary>
        /// The generic overload keeps the view's model type, so the factory can take strongly typed
        /// expressions.
        /// </summary>
        public static MioWidgetFactory<T> Micro<T>(this System.Web.Mvc.HtmlHelper<T> helper)
        {
            return new MioWidgetFactory<T>(helper);
        }

        /// <summary>
        /// Wrapped in MvcHtmlString so Razor writes the id without encoding it again.
        /// </summary>
        public static MvcHtmlString GetIdNameFor<TModel, TValue>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TValue>> expression)
        {
            return MvcHtmlString.Create(GetHtmlIdNameFor(expression));
        }

        /// <summary>
        /// Strips the lambda parameter and its dot from the expression text and turns the remaining
        /// dots into underscores. For m =&gt; m.Address.City the body text is "m.Address.City"; the
        /// parameter "m" has length 1, so the substring from index 2 is "Address.City", which
        /// becomes "Address_City".
        /// </summary>
        private static string GetHtmlIdNameFor<TModel, TValue>(Expression<Func<TModel, TValue>> expression)
        {
            if (expression.Body.NodeType == ExpressionType.Call)
            {
                MethodCallExpression methodCallExpression = (MethodCallExpression)expression.Body;
                string idNameFromMethodCallExpression = GetHtmlIdNameFor(methodCallExpression);
                // A call body such as m => m.Name.Trim().ToUpper() is reduced to the object the
                // calls act on ("m.Name"), so the result is "Name" and the method calls do not
                // appear in the id.
                return idNameFromMethodCallExpression.Substring(expression.Parameters[0].Name.Length + 1).Replace('.', '_');
            }
            else
                return expression.Body.ToString().Substring(expression.Parameters[0].Name.Length + 1).Replace('.', '_');
        }

        /// <summary>
        /// Follows the chain of instance calls inward until the target is no longer a call, then
        /// returns that target's text.
        /// </summary>
        private static string GetHtmlIdNameFor(MethodCallExpression expression)
        {
            var methodCallExpression = expression.Object as System.Linq.Expressions.MethodCallExpression;
            if (methodCallExpression != null)
            {
                return GetHtmlIdNameFor(methodCallExpression);
            }
            return expression.Object.ToString();
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> ForeignKey<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression, object editorHtmlAttributes = null, long? idToIgnore = null)
            where TModel : class
        {
            // The attributes are checked in a fixed order: CForeignKey, CComboBox, CComboBoxAjax,
            // CMultiSelectAjax. The first one found decides the column kind. With none of them
            // present, the method returns null instead of a column.
            PropertyInfo p = expression.GetProperty();

            QuabeLor.Pages.MVC.IForeignKey fkDefined = p.GetCustomAttribute<QuabeLor.Pages.MVC.CForeignKey>();

            if (fkDefined == null) fkDefined = p.GetCustomAttribute<QuabeLor.Pages.MVC.CComboBox>();
            if (fkDefined == null) fkDefined = p.GetCustomAttribute<QuabeLor.Pages.MVC.CComboBoxAjax>();
            if (fkDefined == null) fkDefined = p.GetCustomAttribute<QuabeLor.Pages.MVC.CMultiSelectAjax>();


            List<NamedItem<long?>> lst = new List<NamedItem<long?>>();

            if (fkDefined != null)
            {
                // The option source is picked in order. An enum type lists its members. Otherwise
                // a MethodName calls that public static parameterless method on Type. Otherwise,
                // for kinds other than the two Ajax ones, the list is queried from the object
                // context using DisplayProperty. An Ajax kind with no MethodName keeps the empty
                // list.
                if (fkDefined.Type.IsEnum)
                {
                    string[] ss = System.Enum.GetNames(fkDefined.Type);
                    var valueArray = System.Enum.GetValues(fkDefined.Type);

                    for (int i = 0; i < ss.Length; i++)
                    {
                        // Enum members below -500 are never offered as choices. Any underlying
                        // type is read as a long.
                        if (Convert.ToInt64(valueArray.GetValue(i)) < -500)
                        {
                            continue;
                        }

                        lst.Add(new NamedItem<long?>(
                                                Convert.ToInt64(valueArray.GetValue(i)),
                                                QuabeLor.Core.CommonServices.EnumTranslator.Invoke(fkDefined.Type, valueArray.GetValue(i))
                                                ));
                    }
                }
                else if (!string.IsNullOrEmpty(fkDefined.MethodName))
                {
                    // The invoked method's result is read as List<NamedItem>, and each ID and Name
                    // is copied into a NamedItem<long?>.
                    lst = ((fkDefined.Type.GetMethod(fkDefined.MethodName.ToString(), BindingFlags.Static | BindingFlags.Public).Invoke(null, null)) as List<NamedItem>).Select(j => new NamedItem<long?>(j.ID, j.Name)).ToList();
                }
                else if ((!(fkDefined is QuabeLor.Pages.MVC.CComboBoxAjax)) && (!(fkDefined is QuabeLor.Pages.MVC.CMultiSelectAjax)))
                {
                    // DisplayProperty names the member whose value becomes each item's Name.
                    lst = QuabeLor.Core.CommonServices.GetObjectContext()
                        .GetNamedItemList(fkDefined.Type, fkDefined.DisplayProperty).Select(j => new NamedItem<long?>(j.ID, j.Name)).ToList();
                }

                if (lst != null)
                {
                    // The "none" entry goes in at index 0, so it becomes the default selection
                    // below. Without ItemNoneText, the label is the resource text in square
                    // brackets.
                    if (fkDefined.InsertItemNone)
                    {
                        string text = string.IsNullOrEmpty(fkDefined.ItemNoneText) ? "[" + QuabeLorPages.Nenhum + "]" : fkDefined.ItemNoneText;
                        lst.Insert(0, new NamedItem<long?>(fkDefined.ItemNoneID.TryParseLongNullable(), text));
                    }

                    // Entries whose ID equals idToIgnore are removed from the options. For
                    // CComboBox the same ID is also passed to the editor as todisable.
                    if (idToIgnore != null)
                        lst.RemoveAll(x => x.ID == idToIgnore);
                }

                if (fkDefined is QuabeLor.Pages.MVC.CComboBox)
                {
                    // The selected value is the first item's ID, or 0 when the list is empty. With
                    // InsertItemNone that first item is the "none" entry.
                    return settings.ForeignKey(expression, new SelectList(lst, "ID", "Name", lst.Count == 0 ? (long?)0 : lst[0].ID)).EditorTemplateName("ComboBox").EditorViewData(new { todisable = idToIgnore });
                }
                else if (fkDefined is QuabeLor.Pages.MVC.CComboBoxAjax)
                {
                    // The Ajax kinds drop the list built above, including any "none" entry. They
                    // bind an empty SelectList with selected value 0 and differ only in the editor
                    // template name.
                    lst = new List<NamedItem<long?>>();
                    return settings.ForeignKey(expression, new SelectList(lst, "ID", "Name", lst.Count == 0 ? (long?)0 : lst[0].ID)).EditorTemplateName("ComboBoxAjax");
                }
                else if (fkDefined is QuabeLor.Pages.MVC.CMultiSelectAjax)
                {
                    lst = new List<NamedItem<long?>>();
                    return settings.ForeignKey(expression, new SelectList(lst, "ID", "Name", lst.Count == 0 ? (long?)0 : lst[0].ID)).EditorTemplateName("MultiSelectAjax");
                }
                else
                    return settings.ForeignKey(expression, new SelectList(lst, "ID", "Name", lst.Count == 0 ? (long?)0 : lst[0].ID));
            }

            return null;
        }

        /// <summary>
        /// Builds a dropdown column straight from the property's enum type, with no attribute
        /// needed. A nullable enum is unwrapped first, so Status? lists Status's members. Any other
        /// type throws ArgumentException.
        /// </summary>
        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> Enum<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
            where TModel : class
        {
            var type = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);

            if (!type.IsEnum)
                throw new ArgumentException("A propriedade deve ser do tipo enum, mas é '" + typeof(TValue).Name + "'.");

            var valueArray = System.Enum.GetValues(type);

            List<NamedItem<long?>> lst = new List<NamedItem<long?>>();

            foreach (var item in valueArray)
            {
                // Same rule as ForeignKey: members below -500 are skipped, and the value is read
                // as a long.
                if (Convert.ToInt64(item) < -500)
                {
                    continue;
                }
                lst.Add(new NamedItem<long?>(Convert.ToInt64(item), QuabeLor.Core.CommonServices.EnumTranslator.Invoke(type, item)));
            }

            // Unlike ForeignKey, no "none" entry is added and nothing is filtered beyond the -500
            // rule. The selected value is the first member's value, or 0 for an enum with no
            // usable members.
            return settings.ForeignKey<TValue>(expression, new SelectList(lst, "ID", "Name", lst.Count == 0 ? (object)0 : lst[0].ID));
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> CheckBox<TModel, TValue>(this Kendo.Mvc.UI.Fluent.GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression, bool? isInlineEditing = null)
            where TModel : class
        {
            string fieldName = expression.GetProperty().Name;

            // Inline mode follows the grid's edit mode (InCell means true). A non-null
            // isInlineEditing overrides it either way.
            bool isInline = settings.Container?.Editable?.Mode == Kendo.Mvc.UI.GridEditMode.InCell ? true : false;

            if (isInlineEditing != null)
                isInline = isInlineEditing.Value;

            if (isInline)
            {
                // The #= ... # block is a Kendo template expression evaluated per row; it writes
                // checked='checked' when the field is truthy. The input carries the field name in
                // data-column-field.
                return settings
                    .Bound(expression)
                    .ClientTemplate($"<input type='checkbox' class='k-checkbox' data-column-field='{fieldName}' #= {fieldName} ? checked='checked':'' # />\r\n                    <label class='k-checkbox-label'>&nbsp;</label>"
                    );
            }

            // The read-only form adds the disabled attribute to the input and a readonly class to
            // its label.
            return settings
                   .Bound(expression)
                   .ClientTemplate($"<input disabled type='checkbox' class='k-checkbox' data-column-field='{fieldName}' #= {fieldName} ? checked='checked':'' # /><label class='k-checkbox-label readonly'>&nbsp;</label>"
                                );
        }


        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> Currency<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression, int? customDecimalDigits = null)
            where TModel : class
        {
            // Uses the current thread culture's currency digit count at render time unless
            // customDecimalDigits is given. For example, 3 gives the format "{0:C3}".
            string decimalDigits = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits.ToString();

            if (customDecimalDigits != null)
                decimalDigits = customDecimalDigits.ToString();

            return settings
                .Bound(expression).Format("{0:C" + decimalDigits + "}")
                ;
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> DecimalNumber<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression, int? customDecimalDigits = null)
            where TModel : class
        {
            // A custom digit count sets both the display format (4 gives "{0:N4}") and a
            // decimalDigits value in the editor view data. Without it, the shared default format
            // is used and no editor data is set.
            if (customDecimalDigits != null)
            {
                return settings
                    .Bound(expression)
                    .EditorViewData(new { decimalDigits = customDecimalDigits.GetValueOrDefault() })
                    .Format("{0:N" + customDecimalDigits.GetValueOrDefault().ToString() + "}")
                ;
            }

            return settings
              .Bound(expression).Format(FormatUtils.DecimalNumberFormatGrid)
              ;
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> Boolean<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
            where TModel : class
        {
            // Unlike CheckBox, this template has no disabled state and no edit-mode check. Its
            // label points at the field name through for.
            return settings
                .Bound(expression)
                 .ClientTemplate($"<input type='checkbox' #= {expression.GetProperty().Name} ? checked='checked':'' # class='k-checkbox' /><label class='k-checkbox-label' for='{expression.GetProperty().Name}'></label>"
                 );
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> Date<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
          where TModel : class
        {
            // Date, DateTime, DateTimeSeconds, Time and TimeSeconds differ only in which shared
            // FormatUtils pattern they apply to the bound column.
            return settings
                .Bound<TValue>(expression).Format(FormatUtils.DateFormatGrid);
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> DateTime<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
         where TModel : class
        {
            return settings
                .Bound<TValue>(expression).Format(FormatUtils.DateTimeFormatGrid);
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> DateTimeSeconds<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
         where TModel : class
        {
            return settings
                .Bound<TValue>(expression).Format(FormatUtils.DateTimeSecondsFormatGrid);
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> Time<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
          where TModel : class
        {
            return settings
                .Bound<TValue>(expression).Format(FormatUtils.TimeFormatGrid);
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> Color<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
         where TModel : class
        {
            string fieldName = expression.GetProperty().Name;

            // The numeric value is passed to the client-side function quabelor.decimalToHexString,
            // and the result is used as the preview block's background colour.
            return settings
                .Bound<TValue>(expression)
                .ClientTemplate("<div class='color-preview' style='background-color:#= quabelor.decimalToHexString(" + fieldName + ") #;'></div>");
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> TimeSeconds<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
         where TModel : class
        {
            return settings
                .Bound<TValue>(expression).Format(FormatUtils.TimeSecondsFormatGrid);
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> Percentage<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
         where TModel : class
        {
            string fieldName = expression.GetProperty().Name;
            // The field holds a whole-number percentage, and Kendo's p format multiplies by 100.
            // So the value is divided by 100 first: 12.5 becomes 0.125 and shows as 12.50 % with
            // two decimals.
            return settings
                .Bound<TValue>(expression)
                .ClientTemplate("#=kendo.format('{0:p2}', " + fieldName + "/ 100)#");
        }

        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<TModel> PercentageInt<TModel, TValue>(this GridColumnFactory<TModel> settings, Expression<Func<TModel, TValue>> expression)
         where TModel : class
        {
            string fieldName = expression.GetProperty().Name;
            // Same division as Percentage but formatted with p0, so 12 shows as 12 % with no
            // decimals.
            return settings
                .Bound<TValue>(expression)
                .ClientTemplate("#=kendo.format('{0:p0}', " + fieldName + "/ 100)#");
        }

        public static MvcHtmlString PartialFor<TModel, TProperty>(this System.Web.Mvc.HtmlHelper<TModel> helper,
            Expression<Func<TModel, TProperty>> expression, string partialViewName, Dictionary<string, object> extraViewData = null)
        {
            string expressionText = ExpressionHelper.GetExpressionText(expression);
            // The partial's model is the value the expression yields from the current view data,
            // not the whole page model.
            object model = ModelMetadata.FromLambdaExpression<TModel, TProperty>(expression, helper.ViewData).Model;

            // The new dictionary starts from the parent's view data. HtmlFieldPrefix is set to the
            // expression text, so a field City inside a partial for m => m.Address is named
            // "Address.City" and binds back onto the parent model.
            ViewDataDictionary viewData = new ViewDataDictionary(helper.ViewData)
            {
                TemplateInfo = new TemplateInfo
                {
                    HtmlFieldPrefix = expressionText,
                }
            };

            if (extraViewData != null)
            {
                foreach (var item in extraViewData)
                {
                    // Entries are added with Add, so a key already present, including one copied
                    // from the parent view data, throws rather than being overwritten.
                    viewData.Add(item.Key, item.Value);
                }
            }

            return System.Web.Mvc.Html.PartialExtensions.Partial(helper, partialViewName, model, viewData);
        }
    }
}
