/*
 * A Xamarin.Forms page for adding a dependant, whose constructor loads the XAML and gives it a new
 * DependantProfileViewModel as binding context. Helper methods can bind entries to validatable
 * view-model properties, turning text red while a value is invalid, and build a keyboard-wrapping
 * template content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorvoRix.Controls;
using DorvoRix.ViewModels.Profile;
using Xamarin.Essentials;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DependantDetailsAddPage : ContentPage
    {
        /// <summary>
        /// The view model is set before navigation completes, so the "model" query (the new
        /// dependant with its main member) reaches it. Every field binds in the XAML.
        /// </summary>
        public DependantDetailsAddPage()
        {
            InitializeComponent();
            BindingContext = new DependantProfileViewModel();
        }

        #region Validation

        /// <summary>
        /// Each path is relative to the binding context. Gender binds straight to the picker's
        /// selected item with no invalid trigger.
        /// </summary>
        private void ApplyValidationBindings()
        {
            BindValidatableEntry(RelationshipEntry, "Relationship");
            BindValidatableEntry(NameEntry, "Name");
            BindValidatableEntry(SurnameEntry, "Surname");
            BindValidatableEntry(IdNumberEntry, "IdNumber");
            GenderEntry.SetBinding(Picker.SelectedItemProperty, new Binding("DependantProfile.Dependant.Gender", BindingMode.TwoWay));
            // Item1 is the tuple's first element, so this becomes "EmailAddress.Item1.Value" and
            // "EmailAddress.Item1.IsValid".
            BindValidatableEntry(EmailAddressEntry, "EmailAddress.Item1");
        }

        private static void BindValidatableEntry(Entry entry, string path)
        {
            // For path "Name" this binds two-way to "Name.Value".
            entry.SetBinding(Entry.TextProperty, new Binding(path + ".Value", BindingMode.TwoWay));

            // Fires only while IsValid equals false, and the text colour reverts once it changes.
            var invalidTrigger = new DataTrigger(typeof(Entry))
            {
                Binding = new Binding(path + ".IsValid"),
                Value = false
            };
            invalidTrigger.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Red });
            entry.Triggers.Add(invalidTrigger);
        }

        #endregion

        /// <summary>
        /// Nests a ContentPresenter in a zero-spacing NoResizeStackLayout inside a KeyboardView.
        /// </summary>
        private static View CreateKeyboardTemplateContent()
        {
            var presenter = new ContentPresenter();

            var stack = new NoResizeStackLayout
            {
                Spacing = 0
            };
            stack.Children.Add(presenter);

            var keyboard = new KeyboardView();
            keyboard.Children.Add(stack);

            return keyboard;
        }
    }
}
