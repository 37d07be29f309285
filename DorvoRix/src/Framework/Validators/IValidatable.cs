/*
 * A value holder that runs its Validations list, collects Errors and exposes IsValid; through
 * INotifyPropertyChanged it can notify bindings of changes.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace DorvoRix.Framework.Validators
{
    public interface IValidatable<T> : INotifyPropertyChanged
    {
        List<IValidationRule<T>> Validations { get;}
        List<string> Errors { get; set; }
        bool Validate();
        bool IsValid { get; set; }
    }
}
