/*
 * Attribute that switches a property to the DropDownListCascade template and passes the read
 * action, the controller and the name of the property it depends on through AdditionalValues, plus
 * an optional label.
 */
using QuabeLor.Core;
using System;
using System.Globalization;
using System.Reflection.Emit;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
	public class CDropDownListCascade : System.Attribute, IMetadataAware
	{
		public CDropDownListCascade() { }
		public CDropDownListCascade(string dependentPropertyName, string readActionName, string readControllerName, string optionLabel = null)
		{
			DependentPropertyName = dependentPropertyName;
			ReadActionName = readActionName;
			ReadControllerName = readControllerName;
			if (optionLabel != null)
				OptionLabel = optionLabel == "false" ? "false" : optionLabel.Translate(CultureInfo.CurrentCulture);
		}

		private string _OptionalLabel;

		public string OptionLabel
		{
			get { return _OptionalLabel; }
			// The exact text "false" is stored verbatim; any other label is translated into the
			// current culture first.
			set { _OptionalLabel = value == "false" ? "false" : value.Translate(CultureInfo.CurrentCulture); }
		}
		public string ReadActionName { get; set; }
		public string ReadControllerName { get; set; }
		public string DependentPropertyName { get; set; }
		public void OnMetadataCreated(ModelMetadata metadata)
		{
			metadata.TemplateHint = "DropDownListCascade";
			metadata.AdditionalValues.Add("ReadActionName", ReadActionName);
			metadata.AdditionalValues.Add("ReadControllerName", ReadControllerName);
			metadata.AdditionalValues.Add("DependentPropertyName", DependentPropertyName);
			// A null label leaves the OptionLabel key out of the metadata entirely rather than
			// storing null.
			if (OptionLabel != null)
				metadata.AdditionalValues.Add("OptionLabel", OptionLabel);
		}
	}
}
