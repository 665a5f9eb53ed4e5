/*
 * Validation attribute that makes a property required only when another property of the same
 * object, read by reflection, matches a given value. It also emits a matching client-side rule.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.Collections.Generic;

namespace QuabeLor.Pages.Validation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class RequiredIfEqualAttribute : RequiredAttribute, IClientValidatable
    {
        public string PropertyName { get; set; }
        public object DesiredValue { get; set; }

        public RequiredIfEqualAttribute() { }

        public RequiredIfEqualAttribute(string propertyName, object value)
        {
            PropertyName = propertyName;
            DesiredValue = value;
        }

        protected override ValidationResult IsValid(object value, ValidationContext context)
        {
            object instance = context.ObjectInstance;
            var type = instance.GetType();

            // PropertyName must name a public property of the validated object's runtime type;
            // otherwise GetProperty returns null and this line throws.
            var control = type.GetProperty(PropertyName).GetValue(instance, null);

            // Values are compared as strings, so an int 2 matches a DesiredValue of "2". A null
            // control value never triggers the requirement.
            if (control != null && control.ToString() == DesiredValue.ToString())
            {
                ValidationResult result = base.IsValid(value, context);
                return result;
            }

            return ValidationResult.Success;
        }

        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metadata, ControllerContext context)
        {
            var rule = new ModelClientValidationRule
            {
                ValidationType = "requiredifequal",
                ErrorMessage = FormatErrorMessage(metadata.DisplayName)
            };

            rule.ValidationParameters.Add("prop", PropertyName);
            // The client rule carries the other property's name and the desired value under prop
            // and desiredValue.
            rule.ValidationParameters.Add("desiredValue", DesiredValue);

            yield return rule;
        }
    }
}
