using System;
using DorvoRix.Models.Policy;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Policy
{
    /// <summary>
    /// The insured items of one cover type. PolicyProductInfoViewModel navigates here with the
    /// tapped PolicyItem as escaped JSON under "model"; no view model holds it, so the page reads
    /// the query itself and binds to the item.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(PolicyItemModelString), "model")]
    public partial class PolicyItemDetailsPage : ContentPage
    {
        private string _policyItemModelString;

        public PolicyItemDetailsPage()
        {
            InitializeComponent();
        }

        public string PolicyItemModelString
        {
            get => _policyItemModelString;
            set
            {
                _policyItemModelString = value;
                if (string.IsNullOrEmpty(value))
                    return;

                // The value is unescaped once more, as the other pages' view models do.
                BindingContext = JsonConvert.DeserializeObject<PolicyItem>(Uri.UnescapeDataString(value));
            }
        }
    }
}
