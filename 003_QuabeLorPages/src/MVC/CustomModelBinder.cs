/*
 * Model binder that trims leading and trailing whitespace from every string property before
 * assigning it. Properties of other types pass through unchanged.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Extensions;
using QuabeLor.Core.Enums;

namespace QuabeLor.Pages.MVC
{
    public class CustomModelBinder : DefaultModelBinder
    {
        public CustomModelBinder()
        {

        }
    
        protected override void SetProperty(ControllerContext controllerContext, ModelBindingContext bindingContext, PropertyDescriptor propertyDescriptor, object value)
        {
            if (propertyDescriptor.PropertyType == typeof(string))
            {
                var val = value as string;

                // Null and whitespace-only strings pass through untouched. For example, "  abc "
                // binds as "abc", while "   " stays "   ".
                if (!string.IsNullOrWhiteSpace(val))
                {
                    value = val.Trim();
                }
                else
                {
                    value = val;
                }
            }

            base.SetProperty(controllerContext, bindingContext, propertyDescriptor, value);
        }


    }
}
