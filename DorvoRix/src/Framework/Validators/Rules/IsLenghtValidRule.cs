namespace DorvoRix.Framework.Validators.Rules
{
    /// <summary>
    /// Passes when the value's text is between MinimunLenght and MaximunLenght characters long,
    /// both included. The text is counted as entered, so spaces and a leading "+" count; null
    /// counts as empty.
    /// </summary>
    public class IsLenghtValidRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public int MinimunLenght { get; set; }
        public int MaximunLenght { get; set; }

        public bool Check(T value)
        {
            var length = value?.ToString()?.Length ?? 0;
            return length >= MinimunLenght && length <= MaximunLenght;
        }
    }
}
