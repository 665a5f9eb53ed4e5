/*
 * Attribute that has MVC render the marked property with the Number editor template.
 */
using System;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC {
	public class CDouble: Attribute, IMetadataAware {
		public void OnMetadataCreated(ModelMetadata metadata) {
			metadata.TemplateHint = "Number";
		}
	}
}
