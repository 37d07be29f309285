/*
 * Holds one form value with its rules and publishes Value, Errors and IsValid through
 * PropertyChanged for binding. Setting Value does not validate it: a caller runs Validate, which
 * checks the rules against the current Value, collects the messages of those that fail and derives
 * IsValid from them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DorvoRix.Framework.Validators
{
    /// <summary>
    /// A form value with its rules. Validate runs every rule on Value and keeps the messages of
    /// the rules that failed in Errors; IsValid stays true until Validate finds a failure.
    /// </summary>
    public class ValidatableObject<T> : IValidatable<T>
    {
        private T value;
        private List<string> errors = new List<string>();
        private bool isValid = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                    return;
                this.value = value;
                OnPropertyChanged();
            }
        }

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

        public bool Validate()
        {
            // Errors gets a new list instead of being changed in place, because only the setter
            // raises PropertyChanged and bound labels would otherwise stay the same.
            Errors = Validations.Where(rule => !rule.Check(Value))
                                .Select(rule => rule.ValidationMessage)
                                .ToList();
            // With two rules where only the length rule fails, Errors holds one message and
            // IsValid becomes false.
            IsValid = Errors.Count == 0;
            return IsValid;
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = "") =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
