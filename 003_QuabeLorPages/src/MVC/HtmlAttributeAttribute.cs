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
		/// The map is built from the property's HtmlAttribute markers, name to value.
		/// </summary>
		public void OnMetadataCreated(ModelMetadata metadata) {
			var htmlItems = Attribute.GetCustomAttributes(metadata.ContainerType.GetProperty(metadata.PropertyName), typeof(HtmlAttributeAttribute)).OfType<HtmlAttributeAttribute>().ToArray();
			Dictionary<object, object> htmlAttributes = new Dictionary<object, object>();
			foreach (HtmlAttributeAttribute item in htmlItems) {
				// A repeated name throws, since dictionary keys must be unique.
				htmlAttributes.Add(item.Name, item.Value);
			}
			// MVC keeps one instance per attribute type, so this runs once per property however many
			// markers it has.
			metadata.AdditionalValues.Add("HtmlAttributes", htmlAttributes);
		}
	}
}
