using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DependantDetailsAddPage : ContentPage
    {
        #region Validation

        /// <summary>
        /// Binds each field of the add-dependant form to its validated property on the page's
        /// binding context; call after the named entries exist, since each is dereferenced here.
        /// </summary>
        private void ApplyValidationBindings()
        {
            BindValidatableEntry(RelationshipEntry, "Relationship");
            BindValidatableEntry(NameEntry, "Name");
            BindValidatableEntry(SurnameEntry, "Surname");
            BindValidatableEntry(IdNumberEntry, "IdNumber");
            // Gender is a picker bound straight to the dependant's value, so it gets no
            // invalid-text trigger.
            GenderEntry.SetBinding(Picker.SelectedItemProperty, new Binding("DependantProfile.Dependant.Gender", BindingMode.TwoWay));
            // The email entry binds through Item1 of a tuple property rather than a validatable
            // property directly.
            BindValidatableEntry(EmailAddressEntry, "EmailAddress.Item1");
        }

        private static void BindValidatableEntry(Entry entry, string path)
        {
            entry.SetBinding(Entry.TextProperty, new Binding(path + ".Value", BindingMode.TwoWay));

            // Turns the text red only while IsValid is exactly false; once it turns true, the
            // trigger's setter is undone.
            var invalidTrigger = new DataTrigger(typeof(Entry))
            {
                Binding = new Binding(path + ".IsValid"),
                Value = false
            };
            invalidTrigger.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Red });
            entry.Triggers.Add(invalidTrigger);
        }

        #endregion
    }
}
