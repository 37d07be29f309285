/*
 * Backs a fast-track geyser claim form: it prefills the claimant's details, validates them and
 * sends the claim. The constructor adds validation rules, sets image paths from app settings and
 * restores the stored "UserInfo" profile from preferences. LoadAsync starts LoadProfile, which
 * asks the policy service for this member's or dependant's policy and copies its values into the
 * form fields, falling back to the stored profile where the policy is missing or blank.
 * SubmitClaimCommand checks every required field, wraps the field values as JSON inside a
 * FastTrackClaim, sends it to the claim service and shows the result. Once a send is attempted,
 * the page returns home whether the send worked or threw.
 */
using System;
using System.Windows.Input;
using DorvoRix.Features.Api.Claims;
using DorvoRix.Features.Api.Policy;
using DorvoRix.Features.Api.Tests;
using DorvoRix.Features.Settings;
using DorvoRix.Framework;
using DorvoRix.Framework.Validators;
using DorvoRix.Framework.Validators.Rules;
using DorvoRix.Helpers;
using DorvoRix.Models.Common;
using DorvoRix.Models.Profile;
using DorvoRix.Models.Claims;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Boxed.Mapping;

using System.Threading.Tasks;

namespace DorvoRix.ViewModels.Claims
{
    /// <summary>
    /// Keeps every member through the Xamarin linker, since bindings reach these properties by
    /// reflection and the linker cannot see that use.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class FastTrackGeyserClaimDetailsViewModel : BaseViewModel
    {
        private readonly IMessageService _messageService;
        /// <summary>
        /// Each read asks DependencyService again and builds a new PolicyService when none is
        /// registered, so two reads need not return the same instance. The claim, test and Ftc
        /// service properties below follow the same pattern.
        /// </summary>
        public IPolicyService _policyService => DependencyService.Get<IPolicyService>()
                                                                 ?? new PolicyService();
        public IClaimService _claimService => DependencyService.Get<IClaimService>()
                                                                 ?? new ClaimService();

        public ITestService _testService => DependencyService.Get<ITestService>()
                                                                 ?? new TestService();

        public IFtcService _ftcService => DependencyService.Get<IFtcService>()
                                                              ?? new FtcService();

        /// <summary>
        /// Mappers between PersonalInfoDTO and UserModel, created once per view model.
        /// </summary>
        readonly IMapper<PersonalInfoDTO, UserModel>
            mapToUser = new BoxedMapperMemberToUser();

        readonly IMapper<UserModel, PersonalInfoDTO>
            mapToMember = new BoxedMapperUserToMember();

        #region Fields

        private string headerImagePath;
        private string profileImage;
        private string backgroundImage;
        private string profileBase64Image;

        #region TechnicalFaultFields

        private string _userProfileModelString;

        private UserModel _userModel;
        private PolicyInformationDTO _policyInformationDTO;

        #endregion

        #endregion

        #region Constructors
        public FastTrackGeyserClaimDetailsViewModel()
        {
            {
                // The Validatable fields are set by their initializers before the constructor body
                // runs, so their Validations lists already exist here. The rules must be in place
                // before AreFieldsValid is called.
                AddValidationRules();

                // Resolved once, with no fallback instance, unlike the service properties above.
                _messageService = DependencyService.Get<IMessageService>();
                // The header and background use the same setting with the base URL already added.
                // ProfileImage is stored without the base URL because its getter adds it.
                HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
                ProfileImage = AppSettingsManager.Settings["DefaultProfileImage"];
                BackgroundImage = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];

                var userProfile = Preferences.Get("UserInfo", "");
                _userModel = new UserModel();
                // Deserializing the stored "UserInfo" JSON blocks the constructor until it
                // finishes. If nothing is stored, the default is an empty string, which gives
                // null, so an empty UserModel is kept for LoadProfile to copy from.
                _userModel = Task.Run(() => JsonConvert.DeserializeObject<UserModel>(userProfile)).Result ?? new UserModel();
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Builds a new AsyncCommand on each read. SubmitClaimClicked receives the command
        /// parameter but does not use it.
        /// </summary>
        public ICommand SubmitClaimCommand => new AsyncCommand(SubmitClaimClicked);

        #endregion

        #region Public Properties

        public UserModel UserProfile
        {
            get => _userModel;
            set
            {
                // Skips SetProperty when the value is equal, so bindings get no change event for
                // an identical model.
                if (Equals(_userModel, value)) return;
                SetProperty(ref _userModel, value);
            }
        }

        public PolicyInformationDTO PolicyModel
        {
            get => _policyInformationDTO;
            set
            {
                if (Equals(_policyInformationDTO, value)) return;
                SetProperty(ref _policyInformationDTO, value);
            }
        }

        public string HeaderImagePath
        {
            get
            {
                #region UAT/PRODUCTION ENVIRONMENTS
                return headerImagePath;
                #endregion
            }
            set
            {
                if (string.Equals(headerImagePath, value, StringComparison.Ordinal))
                    return;

                headerImagePath = value;
                OnPropertyChanged();
            }
        }

        public string ProfileImage
        {
            get
            {
                #region UAT/PRODUCTION ENVIRONMENTS
                // Adds the base URL on every read, so the backing field holds only the relative
                // part. For example, a base of "B" and a stored "p.png" bind as "Bp.png".
                return App.BaseImageUrl + profileImage;
                #endregion
            }
            set
            {
                if (string.Equals(profileImage, value, StringComparison.Ordinal))
                    return;

                profileImage = value;
                OnPropertyChanged();
            }
        }

        public string BackgroundImage
        {
            get
            {
                #region UAT/PRODUCTION ENVIRONMENTS
                return backgroundImage;
                #endregion
            }
            set
            {
                if (string.Equals(backgroundImage, value, StringComparison.Ordinal))
                    return;

                backgroundImage = value;
                OnPropertyChanged();
            }
        }
        public string UserProfileModelString
        {
            get => _userProfileModelString;
            set
            {
                // A differing value makes the setter reload _userModel from the stored UserInfo
                // JSON and raise this property's change. The setter never writes the new value to
                // _userProfileModelString, and it raises no UserProfile change.
                if (string.Equals(_userProfileModelString, value, StringComparison.Ordinal))
                    return;
                {
                    var userProfile = Preferences.Get("UserInfo", "");
                    _userModel = Task.Run(() => JsonConvert.DeserializeObject<UserModel>(userProfile)).Result ?? new UserModel();
                }

                OnPropertyChanged();
            }
        }
        #endregion

        #region OTHER PROPERTIES

        /// <summary>
        /// The initializers create every Validatable before the constructor runs, so the property
        /// getters are never null when rules are added.
        /// </summary>
        private ValidatableObject<string> _name = new ValidatableObject<string>();
        private ValidatableObject<string> _idNumber = new ValidatableObject<string>();
        private ValidatableObject<string> _cellphone = new ValidatableObject<string>();
        /// <summary>
        /// A pair: only Item1 receives the email value and its rules. AreFieldsValid validates the
        /// pair as a whole.
        /// </summary>
        private ValidatablePair<string> _emailAddress = new ValidatablePair<string>();
        private ValidatableObject<string> _address = new ValidatableObject<string>();
        /// <summary>
        /// Starts at local time. LoadProfile later replaces it with UtcNow on both of its branches.
        /// </summary>
        private ValidatableObject<DateTime> _dateOfLoss = new ValidatableObject<DateTime>() { Value = DateTime.Now };
        private ValidatableObject<string> _policyNumber = new ValidatableObject<string>();
        private ValidatableObject<string> _excess = new ValidatableObject<string>();
        private ValidatableObject<string> _incidentAddress = new ValidatableObject<string>();
        private ValidatableObject<string> _incidentDescription = new ValidatableObject<string>();

        public ValidatableObject<string> Name
        {
            get => _name;
            set
            {
                if (Equals(_name, value)) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> IdNumber
        {
            get => _idNumber;
            set
            {
                if (Equals(_idNumber, value)) return;
                _idNumber = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> Cellphone
        {
            get => _cellphone;
            set
            {
                if (Equals(_cellphone, value)) return;
                _cellphone = value;
                OnPropertyChanged();
            }
        }

        public ValidatablePair<string> EmailAddress
        {
            get => _emailAddress;
            set
            {
                if (Equals(_emailAddress, value)) return;
                _emailAddress = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> Address
        {
            get => _address;
            set
            {
                if (Equals(_address, value)) return;
                _address = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<DateTime> DateOfLoss
        {
            get => _dateOfLoss;
            set
            {
                if (Equals(_dateOfLoss, value)) return;
                _dateOfLoss = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> PolicyNumber
        {
            get => _policyNumber;
            set
            {
                if (Equals(_policyNumber, value)) return;
                _policyNumber = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> Excess
        {
            get => _excess;
            set
            {
                if (Equals(_excess, value)) return;
                _excess = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> IncidentAddress
        {
            get => _incidentAddress;
            set
            {
                if (Equals(_incidentAddress, value)) return;
                _incidentAddress = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> IncidentDescription
        {
            get => _incidentDescription;
            set
            {
                if (Equals(_incidentDescription, value)) return;
                _incidentDescription = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region METHODS

        #region ViewLoading
        public override Task LoadAsync()
        {
            // LoadProfile is async void and is not awaited, so the task returned here does not
            // wait for the policy fetch. IsBusy is what tracks that load.
            LoadProfile();

            return base.LoadAsync();
        }
        private async void LoadProfile()
        {
            IsBusy = true;
            // Swaps in a field-by-field copy of the profile that the constructor restored, with a
            // fresh GenderSelection. The lookups and fallbacks below read this copy.
            UserProfile = new UserModel
            {
                ServerID = UserProfile.ServerID,
                MainMemberID = UserProfile.MainMemberID,
                Name = UserProfile.Name,
                Surname = UserProfile.Surname,
                ImagePath = UserProfile.ImagePath,
                UserId = UserProfile.UserId,

                GenderSelection = new GenderModel(),
                MobilePhoneNumber = UserProfile.MobilePhoneNumber,
                HomeAddress = UserProfile.HomeAddress,
                EmailAddress = UserProfile.EmailAddress,
                Gender = UserProfile.Gender,
                IdNumber = UserProfile.IdNumber,
                IdType = UserProfile.IdType,
                Relationship = UserProfile.Relationship,
                Language = UserProfile.Language,
                DateOfBirth = UserProfile.DateOfBirth,
                HomePhoneNumber = UserProfile.HomePhoneNumber,
                WorkPhoneNumber = UserProfile.WorkPhoneNumber,
                MedicalAidName = UserProfile.MedicalAidName,
                MedicalAidNumber = UserProfile.MedicalAidNumber,
                MedicalAidScheme = UserProfile.MedicalAidScheme,
                WorkAddress = UserProfile.WorkAddress,
                EmergencyContactName1 = UserProfile.EmergencyContactName1,
                EmergencyContactNumber1 = UserProfile.EmergencyContactNumber1,
                EmergencyContactName2 = UserProfile.EmergencyContactName2,
                EmergencyContactNumber2 = UserProfile.EmergencyContactNumber2,
                Occupation = UserProfile.Occupation,
                BusinessName = UserProfile.BusinessName,
                VatNumber = UserProfile.VatNumber,
                BloodType = UserProfile.BloodType,
                BloodDonorNumber = UserProfile.BloodDonorNumber,
                Allergies = UserProfile.Allergies,
                HomeLatitude = UserProfile.HomeLatitude,
                HomeLongitude = UserProfile.HomeLongitude,
                ImageString = UserProfile.ImageString,
                PolicyNumber = UserProfile.PolicyNumber
            };

            var tmpProfile = UserProfile;
            var policyInformationDTO = new PolicyInformationDTO();
            string policyAdminSystem = AppSettingsManager.Settings["PolicyAdminSystem"];

            // Exactly one id is sent. For example, UserId 42 with isDependant true and DependantId
            // 7 gives MemberId 0 and DependantId 7. Without the dependant flag it gives MemberId
            // 42 and DependantId 0.
            int memberId = Preferences.Get("UserId", 0);
            int depandantid = 0;
            if (Preferences.Get("isDependant", false))
            {
                depandantid = Preferences.Get("DependantId", 0);
                memberId = 0;
            }
            {
                var policyViewRequest = new PolicyViewRequestModel();

                policyViewRequest.MemberId = memberId;
                policyViewRequest.DependantId = depandantid;
                policyViewRequest.PolicyAdminSystem = policyAdminSystem;
                policyViewRequest.PolicyNumber = tmpProfile.PolicyNumber;
                // The policy number comes from the stored profile. The reply, which may be null,
                // decides which branch fills the form.
                policyInformationDTO = await _policyService.GetFastTrackPolicyInfo(policyViewRequest);
            }

            if (policyInformationDTO != null)
            {
                PolicyModel = policyInformationDTO;

                // These fields use the profile value when the policy value is null or empty. Name
                // then becomes the profile's name and surname joined by one space.
                Name.Value = string.IsNullOrEmpty(PolicyModel.ClientName) ? tmpProfile.Name + " " + tmpProfile.Surname : PolicyModel.ClientName;

                IdNumber.Value = string.IsNullOrEmpty(PolicyModel.ClientIDNumber) ? tmpProfile.IdNumber : PolicyModel.ClientIDNumber;

                Cellphone.Value = string.IsNullOrEmpty(PolicyModel.CellNumber) ? tmpProfile.MobilePhoneNumber : PolicyModel.CellNumber;

                EmailAddress.Item1.Value = string.IsNullOrEmpty(PolicyModel.Email) ? tmpProfile.EmailAddress : PolicyModel.Email;

                Address.Value = string.IsNullOrEmpty(PolicyModel.ClientAddress) ? tmpProfile.HomeAddress : PolicyModel.ClientAddress;

                DateOfLoss.Value = DateTime.UtcNow;

                // From here only null falls back, because ?? is used. An empty RiskAddress of ""
                // is kept, so IncidentAddress later fails its not-empty rule and the user must
                // type an address.
                PolicyNumber.Value = PolicyModel.PolicyNumber ?? "";

                // A null excess is shown as "0" so the claim always carries some excess text.
                Excess.Value = PolicyModel.Excess ?? "0";

                IncidentAddress.Value = PolicyModel.RiskAddress ?? tmpProfile.HomeAddress;

            }
            else
            {
                // With no policy reply every field comes from the profile, and the policy number
                // is left blank.
                Name.Value = tmpProfile.Name + " " + tmpProfile.Surname;

                IdNumber.Value = tmpProfile.IdNumber;

                Cellphone.Value = tmpProfile.MobilePhoneNumber;

                EmailAddress.Item1.Value = tmpProfile.EmailAddress;

                Address.Value = tmpProfile.HomeAddress;

                DateOfLoss.Value = DateTime.UtcNow;

                PolicyNumber.Value = "";

                Excess.Value = "0";

                IncidentAddress.Value = tmpProfile.HomeAddress;
            }

            // Cleared on both branches. OnAppearing sets the flag, and this is where it is turned
            // off.
            IsBusy = false;
        }
        /// <summary>
        /// Sets the busy flag when the page shows. LoadProfile clears it once the fields are
        /// filled.
        /// </summary>
        public void OnAppearing()
        {
            IsBusy = true;
        }
        #endregion

        #region VALIDATION

        public void AddValidationRules()
        {
            Name.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Name Required" });

            IdNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "ID/Passport number Required" });

            Cellphone.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Phone Number Required" });
            // Configured with a minimum of 8 and a maximum of 10. An empty number fails both this
            // rule and the one above, so both can report.
            Cellphone.Validations.Add(new IsLenghtValidRule<string>() { ValidationMessage = "Phone Number should have a maximun of 10 digits and minimun of 8", MaximunLenght = 10, MinimunLenght = 8 });

            EmailAddress.Item1.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Email Required" });
            EmailAddress.Item1.Validations.Add(new IsValidEmailRule<string> { ValidationMessage = "Invalid Email" });

            Address.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Address is Required" });

            IncidentAddress.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Address is Required" });

            IncidentDescription.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Incident description is Required" });
        }

        /// <summary>
        /// Each Validate runs into its own local before the &amp;&amp; chain. Every field then
        /// shows its message at once; with a short-circuit the fields after the first failure would
        /// go unchecked. PolicyNumber, Excess and DateOfLoss have no rules and are not checked.
        /// </summary>
        private bool AreFieldsValid()
        {
            bool isName = Name.Validate();
            bool isIdNumber = IdNumber.Validate();
            bool isPhoneValid = Cellphone.Validate();
            bool isEmailValid = EmailAddress.Validate();
            bool isAddressValid = Address.Validate();
            bool isIncidentAddressValid = IncidentAddress.Validate();
            bool isDescriptionValid = IncidentDescription.Validate();

            return isName && isIdNumber && isPhoneValid && isEmailValid && isAddressValid && isIncidentAddressValid && isDescriptionValid;
        }


        #endregion

        #region BUTTONS CLICKED

        private async Task SubmitClaimClicked(object obj)
        {
            string response = "";
            string claimSentMessage = "Claim sent!";

            // Returns before the try block, so a failed check shows the alert and keeps the user
            // on the form without navigating.
            if (!AreFieldsValid())
            {
                await Application.Current.MainPage.DisplayAlert("Geyser Claim (FastTrack)", "Please review required information.", "Ok");
                return;
            }

            try
            {
                // Only the field values go into the request. DateOfLoss is not part of it.
                ProcessFastTrackGeyserRequest request = new ProcessFastTrackGeyserRequest
                {
                    ClientName = Name.Value,
                    MemberIDNumber = IdNumber.Value,
                    CellNumber = Cellphone.Value,
                    ClientEmail = EmailAddress.Item1.Value,
                    ClientAddress = Address.Value,
                    PolicyNumber = PolicyNumber.Value,
                    Excess = Excess.Value,
                    IncidentDescription = IncidentDescription.Value,
                    RiskAddress = IncidentAddress.Value
                };

                // The request travels as a JSON string inside ClaimRequest, so the outer claim
                // carries nested JSON text instead of an object.
                var claimRequest = JsonConvert.SerializeObject(request);

                // Type, LossType and Id are fixed for this claim kind. The client, tenant, scheme
                // and programme ids come from DefaultSettings.
                var fastTrackClaim = new FastTrackClaim()
                {
                    Type = "FastTrackGeyserClaim",
                    LossType = 6,
                    Id = 0,
                    ClientCode = DefaultSettings.ClientCode,
                    TenantId = DefaultSettings.HaloNext_TenantId,
                    SchemeId = DefaultSettings.HaloNext_SchemeId,
                    SchemeProgrammeId = DefaultSettings.HaloNext_SchemeProgrammeId,
                    ClaimRequest = claimRequest
                };

                response = await _claimService.ProcessFastTrackClaimn(fastTrackClaim);

                // "Claim sent!" is shown only for a reference number; any other reply is the
                // service's failure text and is shown as it is.
                await _messageService.ShowAsync("Geyser Claim (FastTrack)", response.StartsWith("Reference number: ") ? claimSentMessage : response);

            }
            catch (Exception err)
            {

                // Any exception in the try block ends here with a generic message. This includes
                // building the request, serializing it, sending it or showing the result, and the
                // exception details are not displayed.
                await _messageService.ShowAsync("Geyser Claim (FastTrack)", "An error occured. Please Contact our call centre for assistance.");

            }
            finally
            {
                // Runs after success and after a caught error, so the user is taken home either
                // way. The leading "//" makes it an absolute Shell route to HomePage.
                await Shell.Current.GoToAsync("//HomePage");
            }
        }

        #endregion

        #endregion
    }
}
