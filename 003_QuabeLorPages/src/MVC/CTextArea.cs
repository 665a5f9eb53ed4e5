/*
 * Attribute that has MVC render the marked property with the TextArea editor template.
 */
using System;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC {
	public class CTextArea : Attribute, IMetadataAware {
		public void OnMetadataCreated(ModelMetadata metadata) {
			metadata.TemplateHint = "TextArea";
		}
	}
}
