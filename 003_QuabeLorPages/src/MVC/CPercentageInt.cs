/*
 * Marks a property so MVC renders it through the template named PercentageInt.
 */
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
	public class CPercentageInt : System.Attribute, IMetadataAware
	{
		public CPercentageInt() { }
		public void OnMetadataCreated(ModelMetadata metadata)
		{
			metadata.TemplateHint = "PercentageInt";
		}
	}
}
