using System.Text.RegularExpressions;

namespace DorvoRix.Framework.Validators.Rules
{
    /// <summary>
    /// Passes for text shaped like an e-mail address: a local part, one "@" and a domain with at
    /// least one dot, none of them containing spaces. Surrounding spaces are ignored.
    /// </summary>
    public class IsValidEmailRule<T> : IValidationRule<T>
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            var text = value?.ToString()?.Trim();
            return !string.IsNullOrEmpty(text) && EmailPattern.IsMatch(text);
        }
    }
}
