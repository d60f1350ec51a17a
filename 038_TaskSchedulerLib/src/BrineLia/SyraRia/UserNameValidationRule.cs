/*
 * Validation rule for a bound input that rejects any value whose text form is shorter than three
 * characters, and accepts everything else with no error message.
 */
using System;
using System.Windows.Controls;

namespace BrineLia.SyraRia
{
    public class UserNameValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            String ProperUserName = "Incorrect User Name";
            string Value = value.ToString();

            if (Value.Length < 3)
                return new ValidationResult(false, ProperUserName);

            return new ValidationResult(true, null);
        }
    }
}
