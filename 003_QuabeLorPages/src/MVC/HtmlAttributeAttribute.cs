using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC {
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
	public class HtmlAttributeAttribute : Attribute, IMetadataAware {	
		public HtmlAttributeAttribute(object name, object value) {
			this.Name = name;
			this.Value = value;
		}

		public object Name {
			get;
			set;
		}

		public object Value {
			get;
			set;
		}

		/// <summary>
		/// Name and Value of this attribute are not used. The map is built from the property's
		/// RadioButtonItem attributes, value to label.
		/// </summary>
		public void OnMetadataCreated(ModelMetadata metadata) {
			var radioItems = Attribute.GetCustomAttributes(metadata.ContainerType.GetProperty(metadata.PropertyName), typeof(RadioButtonItemAttribute)).OfType<RadioButtonItemAttribute>().ToArray();
			Dictionary<object, object> htmlAttributes = new Dictionary<object, object>();
			foreach (RadioButtonItemAttribute item in radioItems) {
				// A repeated value throws, since dictionary keys must be unique.
				htmlAttributes.Add(item.Value, item.Label);
			}
			// MVC keeps one instance per attribute type, so this runs once per property however many
			// markers it has.
			metadata.AdditionalValues.Add("HtmlAttributes", htmlAttributes);
		}
	}
}
