/*
 * Attribute placed on a model property that, when MVC builds the property's metadata, switches it
 * to the ComboBox template and copies its settings into AdditionalValues for that template to
 * read. The first constructor describes a list built from a type or a named method; the second
 * adds a read action and controller for loading items remotely, plus the none-item options. Type
 * must be set before metadata is created, since both the DisplayProperty fallback and the enum
 * checks read it.
 */
using QuabeLor.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
	public class CComboBox : Attribute, IMetadataAware, IForeignKey
	{
		public CComboBox() { }
		/// <summary>
		/// This overload leaves InsertItemNone false, while the overload below defaults it to true.
		/// </summary>
		public CComboBox(Type type, string displayProperty = null, string placeholder = null, string methodName = null)
		{
			this.Type = type;
			this.DisplayProperty = displayProperty;
			this.MethodName = methodName;
			if (placeholder != null)
				this.Placeholder = placeholder.Translate(CultureInfo.CurrentCulture);
		}
		public CComboBox(Type type, string readAction, string readController, string readDataHandlerCallback = null,
			string displayProperty = null, bool insertItemNone = true, object itemNoneID = null, bool forceEnumOrderByNameAsc = false)
		{
			this.ReadAction = readAction;
			this.ReadController = readController;
			this.ReadDataHandlerCallback = readDataHandlerCallback;
			this.Type = type;
			this.DisplayProperty = displayProperty;
			this.InsertItemNone = insertItemNone;
			this.ItemNoneID = itemNoneID;
			this.ForceEnumOrderByNameAsc = forceEnumOrderByNameAsc;
		}
		public Type Type { get; set; }

		private string _displayProperty;
		public string DisplayProperty
		{
			get
			{
				// Without an explicit value, falls back to the DisplayNameAttribute declared on
				// Type, and to an empty string when there is none, so this getter never returns
				// null.
				if (!string.IsNullOrEmpty(_displayProperty))
					return _displayProperty;
				else
				{
					var displayNameAttribute = Type.GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault() as DisplayNameAttribute;
					return displayNameAttribute?.DisplayName ?? "";
				}
			}
			set { _displayProperty = value; }
		}
		public string MethodName { get; set; }
		public bool InsertItemNone { get; set; }
		public string ReadAction { get; set; }
		public string ReadController { get; set; }
		public string ReadDataHandlerCallback { get; set; }

		private string _placeholder;
		public string Placeholder { get { return _placeholder; } set { _placeholder = value.Translate(CultureInfo.CurrentCulture); } }
		public object ItemNoneID { get; set; }
		public string ItemNoneText { get; set; }
		public bool ForceEnumOrderByNameAsc { get; set; }

		public void OnMetadataCreated(ModelMetadata metadata)
		{
			metadata.TemplateHint = "ComboBox";
			// AdditionalValues is a dictionary, so each Add throws if the key already exists; also
			// putting CForeignKey on the same property would clash on ForceEnumOrderByNameAsc.
			metadata.AdditionalValues.Add("Type", Type);
			metadata.AdditionalValues.Add("ReadAction", ReadAction);
			metadata.AdditionalValues.Add("ReadController", ReadController);
			metadata.AdditionalValues.Add("ReadDataHandlerCallback", ReadDataHandlerCallback);

			// A named method wins and forces the display key to Name; otherwise enums get no
			// DisplayProperty entry at all, and other types get the explicit value or the type's
			// DisplayName.
			if (!string.IsNullOrEmpty(MethodName))
				metadata.AdditionalValues.Add("DisplayProperty", "Name");
			else if (string.IsNullOrEmpty(DisplayProperty) && !Type.IsEnum)
			{
				DisplayNameAttribute attr = Type.GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault() as DisplayNameAttribute;
				metadata.AdditionalValues.Add("DisplayProperty", attr?.DisplayName ?? "");
			}
			else if (!Type.IsEnum)
			{
				metadata.AdditionalValues.Add("DisplayProperty", DisplayProperty);
			}
			if (!string.IsNullOrEmpty(MethodName))
				metadata.AdditionalValues.Add("MethodName", MethodName);
			if (Placeholder != null)
				metadata.AdditionalValues.Add("Placeholder", Placeholder);
			metadata.AdditionalValues.Add("ForceEnumOrderByNameAsc", ForceEnumOrderByNameAsc);
		}
	}
}
