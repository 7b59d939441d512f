/*
 * Provides validation attributes for model properties. Two of them check input against an anchored
 * regular expression: one for email addresses and one for alphanumeric names. A third rejects text
 * that contains "sex" as a whole word. OffensiveValidator passes that attribute's error message to
 * MVC client validation under the type "offensive".
 */
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using System;
using System.Text.RegularExpressions;

namespace BelriTra.Core.Attributes
{
    public class CustomAttributes
    {
    }


    public  class EmailAttribute : RegularExpressionAttribute 
    {
        public EmailAttribute()
            : base(@"^[a-zA-Z0-9_\+-]+(\.[a-zA-Z0-9_\+-]+)*@[a-zA-Z0-9-]+(\.[a-zA-Z0-9-]+)*\.([a-zA-Z]{2,})$"){}
        
    }

    public class AlphaNumericAttribute : RegularExpressionAttribute
    {
        /// <summary>
        /// Only letters, digits, underscore and dot are allowed, and at least one character is
        /// needed, so an empty string fails.
        /// </summary>
        public AlphaNumericAttribute()
            : base(@"^[a-zA-Z0-9_.]+$")
        {}
    }



    public class OffensiveAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }
            // The word boundaries mean "Sex" on its own fails, while "Essex" passes because the
            // "s" before "sex" removes the boundary.
            if (Regex.IsMatch(value.ToString(), @"\bsex\b", RegexOptions.IgnoreCase))
            {
                return false;
            }
            return true;
        }
    }
    
     public class OffensiveValidator : DataAnnotationsModelValidator<OffensiveAttribute>
    {
        string _message;
        public OffensiveValidator(ModelMetadata metadata, ControllerContext context, OffensiveAttribute attribute) 
            : base(metadata, context, attribute)
        {
            // The message is captured once here so that each client rule repeats the attribute's
            // ErrorMessage.
            _message = attribute.ErrorMessage;
        }
        public override System.Collections.Generic.IEnumerable<ModelClientValidationRule> GetClientValidationRules()
        {
            var rule = new ModelClientValidationRule
            {
                ErrorMessage = _message,
                ValidationType = "offensive"
            };

            return new[] { rule };
        }
    }
   
}
