/*
 * Attribute that records, for a foreign-key property, the referenced type, how its items are
 * labelled and how a none-item is offered. Its metadata hook writes just the enum-ordering flag
 * and sets no template, so the other settings stay on the attribute instance itself.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
	public class CForeignKey : System.Attribute, IMetadataAware, IForeignKey
	{
		public CForeignKey() { }
		public CForeignKey(Type type, string displayProperty = null, string methodName = null, bool insertItemNone = true, object itemNoneID = null, string itemNoneText = null, bool forceEnumOrderByNameAsc = false)
		{
			this.Type = type;
			this.DisplayProperty = displayProperty;
			this.MethodName = methodName;
			this.InsertItemNone = insertItemNone;
			this.ItemNoneID = itemNoneID;
			this.ItemNoneText = itemNoneText;
			this.ForceEnumOrderByNameAsc = forceEnumOrderByNameAsc;
			// When no display property is given, enums default to Name and other types to their
			// DisplayNameAttribute text; type must not be null here because IsEnum is read.
			if (string.IsNullOrEmpty(displayProperty))
			{
				if (type.IsEnum)
					DisplayProperty = "Name";
				else
				{
					DisplayNameAttribute attr = type.GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault() as DisplayNameAttribute;
					if (attr != null)
						DisplayProperty = attr.DisplayName;
				}
			}
		}
		public Type Type { get; set; }

		private string _DisplayProperty;
		public string DisplayProperty
		{
			set { _DisplayProperty = value; }
			get
			{
				// Unlike the combo box getter, a missing DisplayNameAttribute yields null here,
				// not an empty string.
				if (string.IsNullOrEmpty(_DisplayProperty))
				{
					return (Type.GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault() as DisplayNameAttribute)?.DisplayName;
				}
				else
					return _DisplayProperty;
			}
		}


		public string MethodName { get; set; }

		public bool InsertItemNone { get; set; }
		public object ItemNoneID { get; set; }
		public string ItemNoneText { get; set; }
		public bool ForceEnumOrderByNameAsc { get; set; }
		public void OnMetadataCreated(ModelMetadata metadata)
		{
			metadata.AdditionalValues.Add("ForceEnumOrderByNameAsc", ForceEnumOrderByNameAsc);
		}
	}
}
