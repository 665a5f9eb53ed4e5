/*
 * Attribute with no settings that has MVC render the marked property with the Time editor
 * template.
 */
using System;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
    public class CTime: Attribute, IMetadataAware
    {
        public CTime() { }
        public void OnMetadataCreated(ModelMetadata metadata)
        {
            metadata.TemplateHint = "Time";
        }
    }
}
