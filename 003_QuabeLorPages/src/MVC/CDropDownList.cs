/*
 * Marks a model property to be edited with the DropDownList template and hands that template its
 * settings through the property's metadata. The constructors record the source type, display
 * property, method name, filter text, placeholder label and a preset list of values. For enum
 * types they also fetch a filter from EnumFilterAttribute and drop any preset value it rejects.
 * When MVC builds metadata, OnMetadataCreated copies these settings into AdditionalValues under
 * fixed keys. It picks the display property from the kind of type, the method name, or a
 * DisplayName attribute.
 */
using System;
using System.Web.Mvc;
using QuabeLor.Core;
using System.Linq;
using QuabeLor.Core.Enums;
using System.ComponentModel;

namespace QuabeLor.Pages.MVC
{
    public class CDropDownList : Attribute, IMetadataAware
    {
        /// <summary>
        /// Backing field for DisplayProperty. Empty or null means the getter falls back to the
        /// DisplayName attribute on Type.
        /// </summary>
        private string _DisplayProperty;
        private string _OptionalLabel;
        public CDropDownList()
        {

        }

        /// <summary>
        /// The type must not be null because it is read at once. For an enum type the filter is
        /// kept and applied to enumValues. For example, five listed values with two rejected by the
        /// filter leave three.
        /// </summary>
        public CDropDownList(Type type, string displayProperty = null, string optionaLabel = null, string methodName = null, bool showLabel = true, bool forceEnumOrderByNameAsc = false, string filter = "", params object[] enumValues)
        {
            if (type.IsEnum)
            {
                this.EnumFilter = QuabeLor.Core.Enums.EnumFilterAttribute.GetFilter(type);

                if (enumValues != null && this.EnumFilter != null)
                    enumValues = enumValues.Where(this.EnumFilter).ToArray();
            }

            this.Type = type;
            this.DisplayProperty = displayProperty;
            this.MethodName = methodName;
            this.Filter = filter;

            if (optionaLabel != null)
                this.OptionalLabel = optionaLabel == "false" ? "false" : QuabeLor.Core.CommonServices.Translate(optionaLabel, System.Globalization.CultureInfo.CurrentCulture);

            this.ForceEnumOrderByNameAsc = forceEnumOrderByNameAsc;
            this.EnumValues = enumValues;
        }

        /// <summary>
        /// Sets only the type and the method name. No enum filter is fetched here, so no preset
        /// values are filtered.
        /// </summary>
        public CDropDownList(Type type, string methodName = null)
        {
            this.Type = type;
            this.MethodName = methodName;
        }


        /// <summary>
        /// Same enum filtering as the full constructor, but only a label and preset values are
        /// taken.
        /// </summary>
        public CDropDownList(Type type, string optionaLabel = null, params object[] enumValues)
        {
            if (type.IsEnum)
            {
                this.EnumFilter = QuabeLor.Core.Enums.EnumFilterAttribute.GetFilter(type);

                if (enumValues != null && this.EnumFilter != null)
                    enumValues = enumValues.Where(this.EnumFilter).ToArray();
            }

            this.Type = type;

            if (optionaLabel != null)
                this.OptionalLabel = optionaLabel == "false" ? "false" : QuabeLor.Core.CommonServices.Translate(optionaLabel, System.Globalization.CultureInfo.CurrentCulture);

            this.EnumValues = enumValues;
        }

        public CDropDownList(Type type, params object[] enumValues)
        {
            this.Type = type;

            if (type.IsEnum)
            {
                this.EnumFilter = QuabeLor.Core.Enums.EnumFilterAttribute.GetFilter(type);

                if (enumValues != null && this.EnumFilter != null)
                    enumValues = enumValues.Where(this.EnumFilter).ToArray();
            }

            this.EnumValues = enumValues;
        }


        /// <summary>
        /// Predicate from EnumFilterAttribute.GetFilter. These constructors leave it null for
        /// non-enum types.
        /// </summary>
        public Func<object, bool> EnumFilter { get; set; }

        public Type Type { get; set; }
        public object[] EnumValues { get; set; }
        /// <summary>
        /// An explicit value wins. When it is unset or empty, the DisplayName attribute on Type is
        /// returned, or null if the type has none.
        /// </summary>
        public string DisplayProperty
        {
            get
            {
                if (string.IsNullOrEmpty(this._DisplayProperty))
                {
                    return (Type.GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault() as DisplayNameAttribute)?.DisplayName;
                }
                else
                    return this._DisplayProperty;
            }
            set
            {
                this._DisplayProperty = value;
            }
        }
        public string MethodName { get; set; }
        public string OptionalLabel
        {
            get
            {
                return this._OptionalLabel;
            }
            set
            {
                // The literal "false" is stored as-is as a marker rather than as text. Every other
                // value is translated for the current culture.
                this._OptionalLabel = value == "false" ? "false" : QuabeLor.Core.CommonServices.Translate(value, System.Globalization.CultureInfo.CurrentCulture);
            }
        }
        public bool ShowLabel { get; set; }
        public bool ForceEnumOrderByNameAsc { get; set; }
        public string Filter { get; set; }


        /// <summary>
        /// Each key is added at most once per call, since AdditionalValues.Add would throw on a
        /// repeated key.
        /// </summary>
        public void OnMetadataCreated(ModelMetadata metadata)
        {
            metadata.TemplateHint = "DropDownList";
            metadata.AdditionalValues.Add("Type", this.Type);

            // An empty preset array is not passed on, so it behaves the same as having none.
            if (this.EnumValues != null && this.EnumValues.Length > 0)
                metadata.AdditionalValues.Add("EnumValues", this.EnumValues);

            if (this.EnumFilter != null)
                metadata.AdditionalValues.Add("EnumFilter", this.EnumFilter);

            // Enums and method-backed lists always display by "Name". Otherwise the explicit
            // property or the type's DisplayName is used, and an empty string when neither exists.
            if (this.Type.IsEnum)
            {
                metadata.AdditionalValues.Add("DisplayProperty", "Name");
            }
            else if (!string.IsNullOrEmpty(this.MethodName))
                metadata.AdditionalValues.Add("DisplayProperty", "Name");
            else if (string.IsNullOrEmpty(this.DisplayProperty))
            {
                var att = this.Type.GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault() as DisplayNameAttribute;
                metadata.AdditionalValues.Add("DisplayProperty", att?.DisplayName ?? "");
            }
            else
                metadata.AdditionalValues.Add("DisplayProperty", this.DisplayProperty);

            // MethodName, OptionalLabel and Filter are added only when set, so the template can
            // test for their keys. ForceEnumOrderByNameAsc is always present.
            if (!string.IsNullOrEmpty(this.MethodName))
                metadata.AdditionalValues.Add("MethodName", this.MethodName);

            if (this.OptionalLabel != null)
                metadata.AdditionalValues.Add("OptionalLabel", this.OptionalLabel);

            if (!string.IsNullOrEmpty(this.Filter))
                metadata.AdditionalValues.Add("Filter", this.Filter);

            metadata.AdditionalValues.Add("ForceEnumOrderByNameAsc", this.ForceEnumOrderByNameAsc);
        }
    }


}
