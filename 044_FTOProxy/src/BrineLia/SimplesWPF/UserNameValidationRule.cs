/*
 * Validation rule that fails any bound value whose string form is shorter than three characters,
 * with a fixed error message; longer values pass with no error content.
 */
using System.Globalization;
using System.Windows.Controls;

namespace BrineLia.SimplesWPF
{
    public class UserNameValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string errorMessage = "Incorrect User Name";

            string name = value.ToString();
            if (name.Length < 3)
            {
                return new ValidationResult(false, errorMessage);
            }

            return new ValidationResult(true, null);
        }
    }
}
