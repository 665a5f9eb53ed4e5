/*
 * Marks a property so MVC renders it with the template named Date.
 */
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
	public class CDate : System.Attribute, IMetadataAware
	{
		public CDate() { }
		public void OnMetadataCreated(System.Web.Mvc.ModelMetadata metadata)
		{
			metadata.TemplateHint = "Date";
		}
	}
}
