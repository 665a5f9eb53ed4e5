/*
 * Attribute that has MVC render the marked property with the CodigoPostal editor template.
 */
using System;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC {
	public class CCodigoPostalAttribute: Attribute, IMetadataAware {
		public void OnMetadataCreated(ModelMetadata metadata) {
			metadata.TemplateHint = "CodigoPostal";			
		}
	}
}
