/*
 * Attribute that has MVC render the marked property with the TextEditor editor template.
 */
using System;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC {
	public class CTextEditor : Attribute, IMetadataAware {
	    public void OnMetadataCreated(ModelMetadata metadata) {
			metadata.TemplateHint = "TextEditor";
		}
	}
}
