/*
 * Shows the details of one policy. Shell passes the policy in as escaped JSON in the "model" query
 * parameter. The PolicyInformationModelString setter decodes it into the backing field, and
 * LoadAsync then republishes it through PolicyInfo by building a copy. Tapping an entry in the
 * policy's item list serializes that PolicyItem the same way and navigates to the item details
 * page, so data moves between these pages as escaped JSON in the route.
 */
using System;
using System.Threading.Tasks;
using DorvoRix.Models.Policy;
using Newtonsoft.Json;
using System.Windows.Input;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ItemTappedEventArgs = Syncfusion.ListView.XForms.ItemTappedEventArgs;

namespace DorvoRix.ViewModels.Policy
{
    [Preserve( AllMembers = true )]
    [QueryProperty( nameof(PolicyInformationModelString), "model" )]
    public class PolicyProductInfoViewModel : BaseViewModel
    {
        private string _policyInformationModelString;
        private PolicyInformation _policyInformationModel;
        private ICommand _policyItemSelectedCommand;

        public PolicyProductInfoViewModel()
        {
            // Header and background read the same HeaderBackgroundVisualElement setting, so both
            // show the same image.
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            BackgroundImage = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            
            // The query parameter is applied only after construction, so here the backing field
            // still holds its default. The setter's equality check then returns early.
            PolicyInfo = _policyInformationModel;
            PolicyItemSelectedCommand = new Command( PolicyItemClicked );
        }

        public ICommand PolicyItemSelectedCommand
        {
            get => _policyItemSelectedCommand;
            set
            {
                if ( Equals( _policyItemSelectedCommand, value ) ) return;
                _policyItemSelectedCommand = value;
                OnPropertyChanged(nameof(PolicyItemSelectedCommand));
            }
        }

        string headerImagePath;
        public string HeaderImagePath
        {
            get
            {
                return headerImagePath;
            }
             set
            {
                if ( string.Equals( headerImagePath, value, StringComparison.Ordinal ) ) return;
                headerImagePath = value;
                OnPropertyChanged(nameof(HeaderImagePath));
            }
        }
        string backgroundImage;
        public string BackgroundImage
        {
            get
            {
                return backgroundImage;
            }
            set
            {
                if ( string.Equals( backgroundImage, value, StringComparison.Ordinal ) ) return;
                backgroundImage = value;
                OnPropertyChanged(nameof(BackgroundImage));
            }
        }
        

        public PolicyInformation PolicyInfo
        {
            get => _policyInformationModel;
            set
            {
                if ( Equals( _policyInformationModel, value ) ) return;
                SetProperty( ref _policyInformationModel, value );
            }
        }

        public string PolicyInformationModelString
        {
            get => _policyInformationModelString;
            set
            {
                if ( string.Equals( _policyInformationModelString, value, StringComparison.Ordinal ) ) return;

                string  policyInfoJson        = Uri.UnescapeDataString( value );
                           // Assigns the backing field without raising PropertyChanged for
                           // PolicyInfo. LoadPolicyInfo later pushes this value out through the
                           // property setter.
                           _policyInformationModel = Task.Run( () => JsonConvert.DeserializeObject<PolicyInformation>( policyInfoJson ) ).Result;
                OnPropertyChanged(nameof(PolicyInformationModelString));
            }
        }

        public override Task LoadAsync()
        {
            LoadPolicyInfo();
            return base.LoadAsync();
        }

        void LoadPolicyInfo()
        {
            // Copies each field of the current policy into a new PolicyInformation and assigns it
            // through PolicyInfo, so the data that arrived through the query parameter passes
            // through the setter instead of sitting only in the backing field. PolicyItems is the
            // same list reference, not a copy. PolicyInfo must be non-null here, which holds once
            // the model parameter has been deserialized.
            PolicyInfo = new PolicyInformation()
            {
                ProductName        = this.PolicyInfo.ProductName,
                InsurerName        = this.PolicyInfo.InsurerName,
                PolicyType         = this.PolicyInfo.PolicyType,
                PolicyStatus       = this.PolicyInfo.PolicyStatus,
                PolicyNo           = this.PolicyInfo.PolicyNo,
                OriginalInceptionDate = this.PolicyInfo.OriginalInceptionDate,
                AnualRenewalDate   = this.PolicyInfo.AnualRenewalDate,
                TotalPayment       = this.PolicyInfo.TotalPayment,
                PolicyItems        = this.PolicyInfo.PolicyItems

            };
        }

        private async void PolicyItemClicked( object obj )
        {
            // The command parameter is the Syncfusion tap event args. If its ItemData is not a
            // PolicyItem, the handler returns without navigating.
            ItemTappedEventArgs item = obj as ItemTappedEventArgs; 
            PolicyItem policyCoverTypeItem = item.ItemData as PolicyItem;
            if ( policyCoverTypeItem == null )
                return;

            var jsonStr = await Task.Run( () => Uri.EscapeDataString( JsonConvert.SerializeObject( policyCoverTypeItem ) ) );

           // The route is built from the page class name with nameof, so it has to match the name
           // the details page was registered under.
           await Shell.Current.GoToAsync($"{nameof(Views.Policy.PolicyItemDetailsPage)}" + $"?model={jsonStr}" );
        }
    }
}
