namespace DorvoRix.Framework.Validators.Rules
{
    /// <summary>
    /// Fails for null and for a value whose text is empty or only white space.
    /// </summary>
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
                return false;

            return !string.IsNullOrWhiteSpace(value.ToString());
        }
    }
}
