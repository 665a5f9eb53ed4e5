/*
 * Attribute that selects the Currency editor template and hands it Min, Max and DecimalDigits
 * through metadata.
 */
using QuabeLor.Core;
using System;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC {
	public class CCurrency : Attribute, IMetadataAware {
		public double Min { get; set; }
		public double Max { get; set; }
		public int DecimalDigits { get; set; }
		public CCurrency(double min, double max) {
			this.Min = min;
			this.Max = max;
		}
		public CCurrency(int decimalDigits) {
			this.DecimalDigits = decimalDigits;
		}

		public CCurrency() {
		}

		/// <summary>
		/// Settings the chosen constructor does not set stay at 0, so CCurrency(2) sends Min 0 and
		/// Max 0.
		/// </summary>
		public void OnMetadataCreated(ModelMetadata metadata) {
			metadata.TemplateHint = "Currency";
			metadata.AdditionalValues.Add("Min", Min);
			metadata.AdditionalValues.Add("Max", Max);
			metadata.AdditionalValues.Add("DecimalDigits", DecimalDigits);
		}
	}
}
