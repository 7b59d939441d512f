/*
 * Marks a property or field as an email address and validates it with a regular expression that
 * has to cover the whole value. A null or empty value is accepted.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;



namespace BelriTra.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class EmailAddressAttribute : DataTypeAttribute
    {
        private readonly Regex regex = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", RegexOptions.Compiled);

        public EmailAddressAttribute()
            : base(DataType.EmailAddress)
        { }

        public override bool IsValid(object value)
        {
            string valueString = Convert.ToString(value, CultureInfo.CurrentCulture);
            if (string.IsNullOrEmpty(valueString)) return true;

            var match = this.regex.Match(valueString);
            return match.Success && match.Index == 0 && match.Length == valueString.Length;
        }
    }
}
