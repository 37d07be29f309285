/*
 * Loads the signed-in user's policy view from the policy service and routes list selections to the
 * policy product page. LoadAsync starts LoadPolicyView without awaiting it; LoadPolicyView fetches
 * through GetPolicyView only while PolicyDataModel is null and keeps IsBusy true until it
 * finishes. The member or dependant identity comes from stored Preferences, and the admin system
 * name from app settings. A selection through SelectedItem or either tap command serializes the
 * chosen model to escaped JSON and passes it as the model query parameter to
 * PolicyProductInfoPage.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DorvoRix.Features.Api.Policy;
using DorvoRix.Framework;
using DorvoRix.Helpers;
using DorvoRix.Models.Policy;
using Newtonsoft.Json;
using System.Windows.Input;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using ItemTappedEventArgs = Syncfusion.ListView.XForms.ItemTappedEventArgs;

namespace DorvoRix.ViewModels.Policy
{
    public class PolicyViewModel : BaseViewModel
    {
        private readonly IMessageService _messageService;
        /// <summary>
        /// Resolved through DependencyService on every access, with a new PolicyService as the
        /// fallback when none is registered.
        /// </summary>
        public IPolicyService _policyService => DependencyService.Get<IPolicyService>() ?? new PolicyService();

        public ObservableCollection<TialPolicyModel> PolicyProducts { get; }
        public Command<TialPolicyModel> PolicyProductTapped { get; }

        private TialPolicyModel                        _selectedItem;
        private PolicyView                             _policyResultModel;
        private PolicyView                             _policyDataModel;
        private ICommand                               _policyProductSelectedCommand;
        private ICommand                               _policyInformationSelectedCommand;

        private readonly Boxed.Mapping.IMapper<DorvoRix.Models.DTOs.PersonalInfoDTO, DorvoRix.Models.Profile.UserModel> mapToUser = new BoxedMapperMemberToUser();
        private readonly Boxed.Mapping.IMapper<DorvoRix.Models.Profile.UserModel, DorvoRix.Models.DTOs.PersonalInfoDTO> mapToMember = new BoxedMapperUserToMember();


        public PolicyView PolicyDataModel
        {
            get => _policyDataModel;
            set
            {
                if ( Equals( _policyDataModel, value ) ) return;
                SetProperty( ref _policyDataModel, value );
            }
        }

        public PolicyViewModel()
        {
            Title = "Policy";
            PolicyProducts = new ObservableCollection<TialPolicyModel>();
            PolicyProductSelectedCommand = new Command( PolicyProductClicked );
            PolicyInformationSelectedCommand = new Command( PolicyInformationClicked );
        }

        public ICommand PolicyProductSelectedCommand
        {
            get => _policyProductSelectedCommand;
            set
            {
                if ( Equals( _policyProductSelectedCommand, value ) ) return;
                _policyProductSelectedCommand = value;
                OnPropertyChanged(nameof(PolicyProductSelectedCommand));
            }
        }

        public ICommand PolicyInformationSelectedCommand
        {
            get => _policyInformationSelectedCommand;
            set
            {
                if ( Equals( _policyInformationSelectedCommand, value ) ) return;
                _policyInformationSelectedCommand = value;
                OnPropertyChanged(nameof(PolicyInformationSelectedCommand));
            }
        }

        public override Task LoadAsync()
        {
            // LoadPolicyView is async void, so this returns before the policy data arrives. The
            // page learns of the result through the PolicyDataModel change notification and
            // through IsBusy.
            LoadPolicyView();
            return base.LoadAsync();
        }

        private async void LoadPolicyView()
        {
            IsBusy = true;
            try
            {
                // Fetches only when nothing is loaded yet, so a later load on the same instance
                // reuses the earlier PolicyDataModel.
                if ( PolicyDataModel == null )
                {
                    PolicyView policyView = await GetPolicyView();

                    // A null result means the service reported failure and an alert was shown, so
                    // the user is sent to the profile menu. PolicyDataModel is still set to null
                    // afterwards, so the next load tries the fetch again.
                    if ( policyView == null )
                        await Shell.Current.GoToAsync( "//ProfileMenuPage" );

                    PolicyDataModel = policyView;
                }
            }
            catch ( Exception )
            {
            }
            finally
            {
                // Any exception from the fetch or the navigation is swallowed by the empty catch,
                // and this finally clears IsBusy on every path.
                IsBusy = false;
            }

        }
        public void OnAppearing()
        {
            // Clearing SelectedItem lets the same product be chosen again after returning, because
            // the setter ignores a value equal to the current one. The null that the setter passes
            // on is ignored by OnPolicyProductSelectedCommand.
            IsBusy       = true;
            SelectedItem = null;
        }

        public TialPolicyModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if ( Equals( _selectedItem, value ) ) return;
                SetProperty( ref _selectedItem, value );
                // Navigation runs from inside the setter, so assigning any non-null item, even
                // from code, opens the product page.
                OnPolicyProductSelectedCommand( value );
            }
        }

        private async void OnPolicyProductSelectedCommand( TialPolicyModel policyProduct )
        {
            if ( policyProduct == null )
                return;
            // This will push the policy product details Page onto the navigation stack
            await Shell.Current.GoToAsync($"{nameof(DorvoRix.Views.Policy.PolicyProductInfoPage)}" + $"?model={Uri.EscapeDataString( JsonConvert.SerializeObject( policyProduct ) )}" );
        }

        private async void PolicyProductClicked( object obj )
        {
            ItemTappedEventArgs item = obj as ItemTappedEventArgs;
            // Tap args whose ItemData is not a TialPolicyModel end the handler without navigating.
            TialPolicyModel policyProductModel = item.ItemData as TialPolicyModel;
            if ( policyProductModel == null )
                return;
            await Shell.Current.GoToAsync($"{nameof(Views.Policy.PolicyProductInfoPage)}" + $"?model={Uri.EscapeDataString( JsonConvert.SerializeObject( policyProductModel ) )}" );
        }
        private async void PolicyInformationClicked( object obj )
        {
            ItemTappedEventArgs item = obj as ItemTappedEventArgs;
            var policyInformationModel = item.ItemData as PolicyInformation;
            if ( policyInformationModel == null )
                return;

            // PolicyProductInfoViewModel reads this model parameter back as PolicyInformation,
            // which is the type serialized here.
            var jsonStr = await Task.Run( () => Uri.EscapeDataString( JsonConvert.SerializeObject( policyInformationModel ) ) );

            await Shell.Current.GoToAsync($"{nameof(Views.Policy.PolicyProductInfoPage)}" + $"?model={jsonStr}" );
        }

        /// <summary>
        /// A dependant is looked up by DependantId with MemberId forced to 0; otherwise MemberId
        /// comes from UserId and DependantId stays 0. Missing preferences default to 0.
        /// </summary>
        async Task<PolicyView> GetPolicyView()
        {
            var policyAdminSystem = AppSettingsManager.Settings["PolicyAdminSystem"];
            int memberId = Preferences.Get("UserId", 0 );

            int depandantid = 0;
            // Check if its a dependant
            if ( Preferences.Get( "isDependant", false) )
            {
                depandantid = Preferences.Get("DependantId", 0);
                memberId    = 0;
            }
            var policyViewRequest = new PolicyViewRequestModel();
            policyViewRequest.MemberId = memberId;
            policyViewRequest.DependantId = depandantid;
            policyViewRequest.PolicyAdminSystem = policyAdminSystem;

            // On failure the user gets an alert and null is returned. LoadPolicyView treats that
            // null as the signal to leave for the profile menu.
            PolicyViewResultModel policyViewResult = await _policyService.GetClientPolicyView( policyViewRequest );

            if ( !policyViewResult.Success )
            {
                var friendlyError = "Unable to retrieve policy data";
                await Application.Current.MainPage.DisplayAlert( "Policy View", friendlyError, "Ok" );
                return null;
            }
            return policyViewResult.PolicyView;
        }
    }
}
