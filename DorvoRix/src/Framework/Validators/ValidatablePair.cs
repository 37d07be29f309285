using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DorvoRix.Framework.Validators
{
    /// <summary>
    /// Two values entered together, such as an e-mail address and its confirmation. Each item has
    /// its own rules; Validations holds the rules over the pair, such as that both match.
    /// </summary>
    public class ValidatablePair<T> : IValidatable<ValidatablePair<T>>
    {
        private List<string> errors = new List<string>();
        private bool isValid = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public ValidatableObject<T> Item1 { get; } = new ValidatableObject<T>();
        public ValidatableObject<T> Item2 { get; } = new ValidatableObject<T>();

        public List<IValidationRule<ValidatablePair<T>>> Validations { get; } = new List<IValidationRule<ValidatablePair<T>>>();

        /// <summary>
        /// The messages of the failed pair rules; each item keeps its own messages.
        /// </summary>
        public List<string> Errors
        {
            get => errors;
            set
            {
                errors = value;
                OnPropertyChanged();
            }
        }

        public bool IsValid
        {
            get => isValid;
            set
            {
                if (isValid == value)
                    return;
                isValid = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validates both items and the pair rules, all of them, so every message shows at once.
        /// The pair is valid only when all three pass.
        /// </summary>
        public bool Validate()
        {
            bool item1IsValid = Item1.Validate();
            bool item2IsValid = Item2.Validate();

            Errors = Validations.Where(rule => !rule.Check(this))
                                .Select(rule => rule.ValidationMessage)
                                .ToList();
            IsValid = item1IsValid && item2IsValid && Errors.Count == 0;
            return IsValid;
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = "") =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
