/*
 * Attribute repeated on a property, one per radio option, whose values and translated labels are
 * gathered into a value-to-label dictionary stored in metadata under RadioButtonItens.
 */
using QuabeLor.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
	public class RadioButtonItemAttribute : System.Attribute, IMetadataAware
	{
		public RadioButtonItemAttribute() { }
		public RadioButtonItemAttribute(object value, object label)
		{
			this.Value = value;
			// label must not be null, since its ToString result is what gets translated.
			this.Label = label.ToString().Translate(CultureInfo.CurrentCulture);
		}
		public object Value { get; set; }

		public object Label { get; set; }

		public void OnMetadataCreated(ModelMetadata metadata)
		{
			// MVC keeps one instance per attribute type and calls this once per property, so every
			// marker on the property is collected here.
			RadioButtonItemAttribute[] attributes = System.Attribute.GetCustomAttributes(metadata.ContainerType.GetProperty(metadata.PropertyName),
					 typeof(RadioButtonItemAttribute)).OfType<RadioButtonItemAttribute>().ToArray();

			Dictionary<object, object> itens = new Dictionary<object, object>();

			foreach (RadioButtonItemAttribute attr in attributes)
			{
				// Dictionary.Add throws on a repeated or null Value, so each marker on a property
				// needs a distinct non-null value.
				itens.Add(attr.Value, attr.Label);
			}
			metadata.AdditionalValues.Add("RadioButtonItens", itens);
		}
	}
}
