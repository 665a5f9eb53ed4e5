/*
 * Marks a property so MVC renders it with the template named Percentage.
 */
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
	public class CPercentage : System.Attribute, IMetadataAware
	{
		public CPercentage() { }
		public void OnMetadataCreated(ModelMetadata metadata)
		{
			metadata.TemplateHint = "Percentage";
		}
	}
}
