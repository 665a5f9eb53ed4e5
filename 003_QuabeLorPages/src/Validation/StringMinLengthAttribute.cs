/*
 * Validation attribute that rejects strings shorter than a set minimum. It checks on the server
 * through IsValid and in the browser through a minlength client rule that carries the same limit
 * and message.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.Collections.Generic;

namespace QuabeLor.Pages.Validation
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class StringMinLengthAttribute : ValidationAttribute, IClientValidatable
    {
        /// <summary>Gets the minimum allowable length of the string data.</summary>
        public int MinimumLength { get; private set; }

        /// <summary>
        /// The default message takes the field's display name as {0} and the minimum as {1}.
        /// </summary>
        public StringMinLengthAttribute(int minimumLength) : base("The field {0} must be a string with a minimum length of {1}.") {
            MinimumLength = minimumLength;
        }

        /// <summary>Checks that the string value is at least the minimum length.</summary>
        /// <returns>true if validation is successful; otherwise, false.</returns>
        /// <param name="value">The data field value to validate.</param>
        public override bool IsValid(object value)
        {
            // Null passes; only non-null values are checked for length.
            if (value == null) 
            {
                return true;
            }

            // A value that is not a string makes this cast throw.
            string strValue = (string)value;
            int len1 = strValue.Length;
            int min = MinimumLength;
            // A negative minimum is caught only here, when a value is validated, not when the
            // attribute is constructed.
            if (min < 0)
            {
                throw new InvalidOperationException("The maximum length must be a nonnegative integer.");
            }
            // The bound is inclusive: with a minimum of 3, "abc" passes and "ab" fails.
            return len1 >= min;
        }

        public override string FormatErrorMessage(string name)
        {
            return string.Format(ErrorMessageString, name, MinimumLength);
        }

        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metadata, ControllerContext context)
        {
            var rule = new ModelClientValidationRule
            {
                ValidationType = "minlength",
                ErrorMessage = FormatErrorMessage(metadata.DisplayName)
            };

            // The limit goes to the client under the key minimumlength, next to the same formatted
            // message the server uses.
            rule.ValidationParameters.Add("minimumlength", MinimumLength);

            yield return rule;
        }
    }
}
