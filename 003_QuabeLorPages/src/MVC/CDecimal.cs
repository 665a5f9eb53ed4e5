/*
 * Attribute that sets a model property's template hint to "Decimal" whenever MVC builds metadata
 * for that property.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Enums;

namespace QuabeLor.Pages.MVC
{
    public class CDecimal : Attribute, IMetadataAware
    {
        public CDecimal()
        {

        }

        public void OnMetadataCreated(ModelMetadata metadata)
        {
            metadata.TemplateHint = "Decimal";
        }
    }


}
