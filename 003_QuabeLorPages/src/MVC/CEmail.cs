/*
 * Attribute that selects the Email template and passes, as Title, what
 * CommonServices.TryTranslateOrReturn gives for Key.
 */
using System;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC {
	public class CEmail : Attribute, IMetadataAware {
		public string Key { get; set; }
		public CEmail(string key="") {
			Key = key;
		}
		public void OnMetadataCreated(ModelMetadata metadata) {
			metadata.TemplateHint = "Email";
			metadata.AdditionalValues.Add("Title", QuabeLor.Core.CommonServices.TryTranslateOrReturn(Key));
		}
	}
}
