namespace BrineLia.SimplesWPF
{
    using System.Windows.Controls;
    using System.Globalization;

    public class UserNameValidationRule : ValidationRule
    {
        /// <summary>
        /// Accepts any user name of at least three characters; value must not be null, as ToString
        /// is called on it directly.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string error = "Incorrect User Name";
            string userString = value.ToString();
            if (userString.Length < 3)
            {
                return new ValidationResult(
                       false,
                       error);
            }

            return new ValidationResult(
                   true,
                   null);
        }
    }
}
