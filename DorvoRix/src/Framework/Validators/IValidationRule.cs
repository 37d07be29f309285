/*
 * A single rule: Check tests a value, and ValidationMessage describes its failure.
 */
namespace DorvoRix.Framework.Validators
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }
        bool Check(T value);
    }
}
