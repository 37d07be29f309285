using System.Collections.Generic;

namespace DorvoRix.Framework.Validators.Rules
{
    /// <summary>
    /// Passes when both values of the pair are equal, such as an e-mail address and its
    /// confirmation.
    /// </summary>
    public class MatchPairValidationRule<T> : IValidationRule<ValidatablePair<T>>
    {
        public string ValidationMessage { get; set; }

        public bool Check(ValidatablePair<T> value)
        {
            return value != null && EqualityComparer<T>.Default.Equals(value.Item1.Value, value.Item2.Value);
        }
    }
}
