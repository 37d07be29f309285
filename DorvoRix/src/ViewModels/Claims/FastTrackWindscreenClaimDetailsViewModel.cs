/*
 * Drives a fast-track windscreen claim form: it prefills the claimant and vehicle fields from
 * policy data and the stored profile, checks them, and submits them as a claim. The constructor
 * reads the cached profile from preferences into the shared user model and attaches validation
 * rules to each field. LoadAsync then starts LoadProfile, which requests the fast-track policy,
 * fills the vehicle list and pre-populates the fields, using policy values first and profile
 * values where the policy value is empty. Picking a vehicle copies its details into the vehicle
 * fields. SubmitClaimClicked validates the fields, serialises them into a claim request, sends it,
 * shows the reply and returns to the home page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Boxed.Mapping;
using DorvoRix.Features.Api.ApiGateway;
using DorvoRix.Features.Api.Claims;
using DorvoRix.Features.Api.Policy;
using DorvoRix.Features.Api.Tests;
using DorvoRix.Features.Settings;
using DorvoRix.Framework;
using DorvoRix.Framework.Validators;
using DorvoRix.Framework.Validators.Rules;
using DorvoRix.Helpers;
using DorvoRix.Models.Claims;
using DorvoRix.Models.Common;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using DorvoRix.Models.Profile;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorvoRix.ViewModels.Claims
{
    /// <summary>
    /// Keeps every member through linking, because the page reaches the bindable properties and
    /// commands only by name at run time. The class holds the claim form's state between loading
    /// and submitting.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class FastTrackWindscreenClaimDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Each read of these service properties asks DependencyService for a registered
        /// implementation. When none is registered it builds a new concrete service, so repeated
        /// reads in that case give separate instances.
        /// </summary>
        public IPolicyService _policyService => DependencyService.Get<IPolicyService>() ?? new PolicyService();
        public IClaimService _claimService => DependencyService.Get<IClaimService>() ?? new ClaimService();
        public ITestService _testService => DependencyService.Get<ITestService>() ?? new TestService();
        public IFtcService _ftcService => DependencyService.Get<IFtcService>() ?? new FtcService();
        public IApiGatewayService _apiGatewayService => DependencyService.Get<IApiGatewayService>() ?? new ApiGatewayService();

        /// <summary>
        /// Resolved once in the constructor and used for the result messages and the photo action
        /// sheet. Unlike the services above, it has no fallback if no implementation is registered.
        /// </summary>
        private readonly IMessageService _messageService;
        private readonly IMapper<PersonalInfoDTO, UserModel> mapToUser = new BoxedMapperMemberToUser();
        private readonly IMapper<UserModel, PersonalInfoDTO> mapToMember = new BoxedMapperUserToMember();


        private string headerImagePath;
        private string profileImage;
        private string profileBase64Image;
        private string _userProfileModelString;
        /// <summary>
        /// Profile shared by the constructor, UserProfileModelString and LoadProfile. Each of them
        /// can replace it, and LoadProfile reads the latest one as the fallback source for the
        /// contact fields.
        /// </summary>
        private UserModel _userModel;
        private PolicyInformationModel _policyModel;
        private Command _profileImageTappedCommand;
        /// <summary>
        /// Vehicle chosen from Vehicles. Setting it overwrites the three vehicle fields below.
        /// </summary>
        private PolicyInformationVehicleModel _selectedVehicle;
        private string _selectedRepairType;
        private string _selectedReplacementType;
        private ObservableCollection<PolicyInformationVehicleModel> _vehicles;
        private ObservableCollection<string> _repairReplacement;
        private ObservableCollection<string> _replacementType;
        /// <summary>
        /// Form fields, each wrapping a value with its own list of validation rules. Fields without
        /// rules, such as policy number and excess, still go into the request but are never checked
        /// before submit.
        /// </summary>
        private ValidatableObject<string> _name;
        private ValidatableObject<string> _idNumber;
        private ValidatableObject<string> _cellphone;
        private ValidatablePair<string> _emailAddress;
        private ValidatableObject<string> _address;
        private ValidatableObject<DateTime> _dateOfLoss;
        private ValidatableObject<string> _policyNumber;
        private ValidatableObject<string> _excess;
        private ValidatableObject<string> _makeAndModel;
        private ValidatableObject<string> _regNumber;
        private ValidatableObject<string> _vinNumber;
        private ValidatableObject<string> _oemAlternative;
        private ValidatableObject<string> _repairOrReplacement;
        
        /// <summary>
        /// Order matters here: the profile must be deserialised and every field created before any
        /// rule can be added, and LoadProfile later relies on all fields being non-null.
        /// </summary>
        public FastTrackWindscreenClaimDetailsViewModel()
        {
            _messageService = DependencyService.Get<IMessageService>();
            // The header path is stored already joined with the base URL. The profile image is
            // stored as the bare setting and gets the base URL added by its getter.
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            ProfileImage    = AppSettingsManager.Settings["DefaultProfileImage"];
            ProfileImageTappedCommand = new Command(OnActionSheetSimpleClicked);

            // The "UserInfo" preference holds the profile as JSON. It falls back to an empty
            // string when the key is absent, which gives null, so an empty UserModel is kept for
            // LoadProfile to read members of.
            var userProfile = Preferences.Get("UserInfo", "");
            _userModel = new UserModel();
            // Task.Run(...).Result blocks the constructing thread until deserialisation finishes.
            // A null result is replaced with an empty model, so later member reads never meet a
            // null profile.
            _userModel = Task.Run(() => JsonConvert.DeserializeObject<UserModel>(userProfile)).Result ?? new UserModel();

            _name = new ValidatableObject<string>();
            _idNumber = new ValidatableObject<string>();
            _cellphone = new ValidatableObject<string>();
            _emailAddress = new ValidatablePair<string>();
            _address = new ValidatableObject<string>();
            // Starts as local time; LoadProfile later overwrites it with UTC time.
            _dateOfLoss = new ValidatableObject<DateTime>()
            {
                Value = DateTime.Now
            };
            
            _policyNumber = new ValidatableObject<string>();
            _excess = new ValidatableObject<string>();
            _makeAndModel = new ValidatableObject<string>();
            _regNumber = new ValidatableObject<string>();
            _vinNumber = new ValidatableObject<string>();
            _oemAlternative = new ValidatableObject<string>();
            _repairOrReplacement = new ValidatableObject<string>();
            


            // Rules are appended in order, so a field with several rules, such as cellphone, is
            // checked against each of them in the order added here.
            _name.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "A value is required."
            });

            _idNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "ID/Passport number Required"
            });

            _cellphone.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Phone Number Required"
            });

            // Length bounds cover 8 to 10 characters inclusive as given here. For example,
            // "0821234567" (10) is within range and "12345" (5) falls short of the minimum.
            _cellphone.Validations.Add(new IsLenghtValidRule<string>
            {
                ValidationMessage = "Phone Number should have a maximun of 10 digits and minimun of 8",
                MaximunLenght = 10,
                MinimunLenght = 8
            });

            // Only the pair's first item gets rules; the second item of the email pair has none in
            // this class.
            _emailAddress.Item1.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Email Required"
            });
            _emailAddress.Item1.Validations.Add(new IsValidEmailRule<string>
            {
                ValidationMessage = "Invalid Email"
            });

            _address.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Address is Required"
            });
            
            _makeAndModel.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Make and Model is Required"
            });
            
            _regNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Registration number is Required"
            });
            
            _vinNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "VIN Number is Required"
            });
        }

        #region Commands

        /// <summary>
        /// This property body runs on every read, so each binding read creates a new AsyncCommand
        /// that wraps SubmitClaimClicked.
        /// </summary>
        public ICommand SubmitClaimCommand => new AsyncCommand(SubmitClaimClicked);
        public Command ProfileImageTappedCommand
        {
            get { return _profileImageTappedCommand; }
            set
            {
                if (Equals(_profileImageTappedCommand, value)) return;
                _profileImageTappedCommand = value;
                OnPropertyChanged();
            }
        }

        #endregion 


        #region Variables

        /// <summary>
        /// The setter copies the vehicle's make, registration and VIN into the form fields so the
        /// user can edit them without changing the vehicle item.
        /// </summary>
        public PolicyInformationVehicleModel SelectedVehicle
        {
            get
            {
                return _selectedVehicle;

            }
            set
            {
                if (_selectedVehicle != value)
                {
                    _selectedVehicle = value;
                    OnPropertyChanged();
                    // Setting null, for example when the selection is cleared, writes null into
                    // all three vehicle fields through the null-conditional access.
                    MakeAndModel.Value = value?.MakeAndModel.Value;
                    RegNumber.Value = value?.RegNumber.Value;
                    VinNumber.Value = value?.VinNumber.Value;
                }
            }
        }

        /// <summary>
        /// Holds the choice from RepairReplacement. It goes into the request without validation, so
        /// it may be null at submit.
        /// </summary>
        public string SelectedRepairType
        {
            get
            {
                return _selectedRepairType;

            }
            set
            {
                if (_selectedRepairType != value)
                {
                    _selectedRepairType = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Holds the choice from ReplacementType and is sent as OemAlternative. Like the repair
        /// type, it is not validated.
        /// </summary>
        public string SelectedReplacementType
        {
            get
            {
                return _selectedReplacementType;

            }
            set
            {
                if (_selectedReplacementType != value)
                {
                    _selectedReplacementType = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Source list for the vehicle picker. LoadProfile replaces it as a whole rather than
        /// editing it, and this setter raises the change for that swap.
        /// </summary>
        public ObservableCollection<PolicyInformationVehicleModel> Vehicles
        {
            get
            {
                return _vehicles;
            }
            set
            {
                if (Equals(_vehicles, value)) return;
                _vehicles = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Picker options "Repair" and "Replacement", created by LoadProfile.
        /// </summary>
        public ObservableCollection<string> RepairReplacement
        {
            get
            {
                return _repairReplacement;
            }
            set
            {
                if (Equals(_repairReplacement, value)) return;
                _repairReplacement = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<string> ReplacementType
        {
            get
            {
                return _replacementType;
            }
            set
            {
                if (Equals(_replacementType, value)) return;
                _replacementType = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Reads and writes the same _userModel that the constructor fills. SetProperty raises the
        /// change only when the reference differs.
        /// </summary>
        public UserModel UserProfile
        {
            get => _userModel;
            set => SetProperty(ref _userModel, value); 
        }

        public PolicyInformationModel PolicyModel
        {
            get => _policyModel;
            set => SetProperty(ref _policyModel, value); 
        }

        public string HeaderImagePath
        {
            get => headerImagePath;
            set
            {
                if (string.Equals(headerImagePath, value, StringComparison.Ordinal)) return;
                headerImagePath = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting "pic.png" stores "pic.png" but reads back as App.BaseImageUrl + "pic.png". The
        /// equality check compares against the stored value, not the prefixed one.
        /// </summary>
        public string ProfileImage
        {
            get => App.BaseImageUrl + profileImage;
            set
            {
                if (string.Equals(profileImage, value, StringComparison.Ordinal)) return;
                profileImage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting this property reloads the profile from preferences rather than storing the given
        /// string.
        /// </summary>
        public string UserProfileModelString
        {
            get => _userProfileModelString;

            set
            {
                // The backing field is never assigned, so it stays null. This early return
                // therefore happens only when null is set, and any other value triggers a reload.
                if (string.Equals(_userProfileModelString, value, StringComparison.Ordinal)) return;

                // Re-reads the same "UserInfo" preference as the constructor and replaces the
                // profile. The change is raised under this property's name, not under UserProfile.
                var userProfile = Preferences.Get("UserInfo", "");
                _userModel = Task.Run(() => JsonConvert.DeserializeObject<UserModel>(userProfile)).Result ?? new UserModel();
                OnPropertyChanged();
            }
        }  

        /// <summary>
        /// Each field property raises a change for its public name and also for its backing field's
        /// name. Replacing the whole object swaps its rule list too, so a new object has only the
        /// rules it carries.
        /// </summary>
        public ValidatableObject<string> Name
        {
            get { return _name; }
            set
            {
                if (Equals(_name, value)) return;
                _name = value;
                OnPropertyChanged();
                OnPropertyChanged("_name");
            }
        }

        public ValidatableObject<string> IdNumber
        {
            get { return _idNumber; }
            set
            {
                if (Equals(_idNumber, value)) return;
                _idNumber = value;
                OnPropertyChanged();
                OnPropertyChanged("_idNumber");
            }
        }

        public ValidatableObject<string> Cellphone
        {
            get { return _cellphone; }
            set
            {
                if (Equals(_cellphone, value)) return;
                _cellphone = value;
                OnPropertyChanged();
                OnPropertyChanged("_cellphone");
            }
        }

        public ValidatablePair<string> EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                if (Equals(_emailAddress, value)) return;
                _emailAddress = value;
                OnPropertyChanged();
                OnPropertyChanged("_emailAddress");
            }
        }

        public ValidatableObject<string> Address
        {
            get { return _address; }
            set
            {
                if (Equals(_address, value)) return;
                _address = value;
                OnPropertyChanged();
                OnPropertyChanged("_address");
            }
        }

        /// <summary>
        /// Holds a DateTime rather than a string. It is turned into a short date string only when
        /// the request is built.
        /// </summary>
        public ValidatableObject<DateTime> DateOfLoss
        {
            get { return _dateOfLoss; }
            set
            {
                if (Equals(_dateOfLoss, value)) return;
                _dateOfLoss = value;
                OnPropertyChanged();
                OnPropertyChanged("_dateOfLoss");

            }
        }

        public ValidatableObject<string> PolicyNumber
        {
            get { return _policyNumber; }
            set
            {
                if (Equals(_policyNumber, value)) return;
                _policyNumber = value;
                OnPropertyChanged();
                OnPropertyChanged("_policyNumber");

            }
        }

        public ValidatableObject<string> Excess
        {
            get { return _excess; }
            set
            {
                if (Equals(_excess, value)) return;
                _excess = value;
                OnPropertyChanged();
                OnPropertyChanged("_excess");

            }
        }

        public ValidatableObject<string> MakeAndModel
        {
            get { return _makeAndModel; }
            set
            {
                if (Equals(_makeAndModel, value)) return;
                _makeAndModel = value;
                OnPropertyChanged();
                OnPropertyChanged("_makeAndModel");

            }
        }

        public ValidatableObject<string> RegNumber
        {
            get { return _regNumber; }
            set
            {
                if (Equals(_regNumber, value)) return;
                _regNumber = value;
                OnPropertyChanged();
                OnPropertyChanged("_regNumber");

            }
        }

        public ValidatableObject<string> VinNumber
        {
            get { return _vinNumber; }
            set
            {
                if (Equals(_vinNumber, value)) return;
                _vinNumber = value;
                OnPropertyChanged();
                OnPropertyChanged("_vinNumber");

            }
        }

        public ValidatableObject<string> OemAlternative
        {
            get { return _oemAlternative; }
            set
            {
                if (Equals(_oemAlternative, value)) return;
                _oemAlternative = value;
                OnPropertyChanged();
                OnPropertyChanged("_oemAlternative");

            }
        }

        public ValidatableObject<string> RepairOrReplacement
        {
            get { return _repairOrReplacement; }
            set
            {
                if (Equals(_repairOrReplacement, value)) return;
                _repairOrReplacement = value;
                OnPropertyChanged();
                OnPropertyChanged("_repairOrReplacement");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts LoadProfile without awaiting it. LoadProfile is async void, so this returns at
        /// its first await and base.LoadAsync runs while the policy request is still pending.
        /// </summary>
        public override Task LoadAsync()
        {
            LoadProfile();
            return base.LoadAsync();
        }

        /// <summary>
        /// Fills the form from the fast-track policy, using the profile as fallback. IsBusy is
        /// raised at the start and cleared only after every field and picker list is set.
        /// </summary>
        private async void LoadProfile()
        {
            IsBusy = true;
            // Rebuilds the profile as a copy of the current one with a fresh GenderSelection.
            // Because a new reference is assigned, UserProfile raises its change event.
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

            // Local alias for the copied profile, used for the request's policy number and as the
            // fallback for each contact field.
            var tmpProfile = UserProfile;

            PolicyInformationDTO policyDetails = new PolicyInformationDTO();
            // Names the policy administration system the lookup is sent to; it is passed through
            // unchanged in the request.
            string policyAdminSystem = AppSettingsManager.Settings["PolicyAdminSystem"];

            // A request names exactly one holder. For a dependant, MemberId is forced to 0 and
            // DependantId is sent; otherwise DependantId stays 0.
            var memberId = Preferences.Get("UserId", 0);
            int depandantid = 0;
            if (Preferences.Get("isDependant", false))
            {
                depandantid = Preferences.Get("DependantId", 0);
                memberId = 0;
            }
            PolicyViewRequestModel policyViewRequest = new PolicyViewRequestModel();
            policyViewRequest.MemberId = memberId;
            policyViewRequest.DependantId = depandantid;
            policyViewRequest.PolicyNumber = tmpProfile.PolicyNumber;
            policyViewRequest.PolicyAdminSystem = policyAdminSystem;
            // The only await in LoadProfile. Everything below runs after the policy service
            // answers.
            policyDetails = await _policyService.GetFastTrackPolicyInfo(policyViewRequest);

            PolicyInformationModel policyInfo = new PolicyInformationModel();
            // A null response leaves policyInfo with empty members, so every contact field then
            // falls back to the profile and the vehicle list gets the placeholder.
            if (policyDetails != null)
            {
                policyInfo.CellNumber = policyDetails.CellNumber;
                policyInfo.ClientAddress = policyDetails.ClientAddress;
                policyInfo.ClientIDNumber = policyDetails.ClientIDNumber;
                policyInfo.ClientName = policyDetails.ClientName;
                policyInfo.PolicyNumber = policyDetails.PolicyNumber;
                policyInfo.RiskAddress = policyDetails.RiskAddress;
                policyInfo.Excess = policyDetails.Excess;
                policyInfo.Email = policyDetails.Email;

                // Converts each vehicle DTO into a model whose three values are validatable, so it
                // can feed SelectedVehicle. Order from the service is kept.
                if (policyDetails.Vehicles != null)
                {
                    policyInfo.Vehicles = new List<PolicyInformationVehicleModel>();
                    foreach (PolicyInformationVehicleDTO vehicle in policyDetails.Vehicles)
                    {
                        PolicyInformationVehicleModel existingVehicle = new PolicyInformationVehicleModel();
                        existingVehicle.MakeAndModel.Value = vehicle.MakeAndModel;
                        existingVehicle.RegNumber.Value = vehicle.RegNumber;
                        existingVehicle.VinNumber.Value = vehicle.VinNumber;
                        policyInfo.Vehicles.Add(existingVehicle);
                    }
                }
            }
            // Assigning the model before the checks below lets the placeholder step edit
            // PolicyModel.Vehicles in place.
            PolicyModel = policyInfo;


            // When the policy has no vehicle list, a single placeholder titled "Add New Vehicle"
            // with empty registration and VIN is added so the picker is never empty. An empty but
            // non-null list from the service gets no placeholder.
            if (PolicyModel.Vehicles == null)
            {
                PolicyInformationVehicleModel emptyVehicle = new PolicyInformationVehicleModel();
                emptyVehicle.MakeAndModel.Value = "Add New Vehicle";
                emptyVehicle.RegNumber.Value = String.Empty;
                emptyVehicle.VinNumber.Value = String.Empty;
                PolicyModel.Vehicles = new List<PolicyInformationVehicleModel>() { emptyVehicle };
            }

            // After the step above, Vehicles is never null at this point, so the empty-list
            // fallback is not used in practice.
            Vehicles = new ObservableCollection<PolicyInformationVehicleModel>(PolicyModel.Vehicles ?? new List<PolicyInformationVehicleModel>());

            // Policy values win whenever they are not empty. For example, an empty ClientName with
            // profile Name "Ann" and Surname "Lee" gives "Ann Lee". If both profile parts are
            // null, the result is a single space.
            Name.Value = string.IsNullOrEmpty(PolicyModel.ClientName) ? tmpProfile.Name + " " + tmpProfile.Surname : PolicyModel.ClientName;
            IdNumber.Value = string.IsNullOrEmpty(PolicyModel.ClientIDNumber) ? tmpProfile.IdNumber : PolicyModel.ClientIDNumber;
            Cellphone.Value = string.IsNullOrEmpty(PolicyModel.CellNumber) ? tmpProfile.MobilePhoneNumber : PolicyModel.CellNumber;
            EmailAddress.Item1.Value = String.IsNullOrEmpty(PolicyModel.Email) ? tmpProfile.EmailAddress : PolicyModel.Email;
            Address.Value = String.IsNullOrEmpty(PolicyModel.ClientAddress) ? tmpProfile.HomeAddress : PolicyModel.ClientAddress;
            // Replaces the constructor's local time with UTC, which can fall on a different
            // calendar date near midnight. That date is what ToShortDateString sends.
            DateOfLoss.Value = DateTime.UtcNow;
            // A missing policy number becomes an empty string and a missing excess becomes "0", so
            // the request never carries null for either.
            PolicyNumber.Value = PolicyModel.PolicyNumber ?? "";
            Excess.Value = PolicyModel.Excess ?? "0";
            // Clears the vehicle fields after the list is rebuilt, so nothing is filled until the
            // user picks a vehicle and the SelectedVehicle setter copies its values.
            MakeAndModel.Value = "";
            RegNumber.Value = "";
            VinNumber.Value = "";
            // The picker lists are rebuilt on every load. The exact strings chosen here are what
            // get sent as RepairReplacement and OemAlternative.
            RepairReplacement = new ObservableCollection<string>()
            {
                "Repair",
                "Replacement"
            };

            // Options for the replacement kind; the chosen string becomes the request's
            // OemAlternative.
            ReplacementType = new ObservableCollection<string>()
            {
                "Oem",
                "Alternative",
            };
            IsBusy = false;
        }

        /// <summary>
        /// Adds the same rules the constructor already attaches, except for Name. Each call appends
        /// another copy to each field's list rather than replacing the existing ones.
        /// </summary>
        public void AddValidationRules()
        {
            IdNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "ID/Passport number Required"
            });

            Cellphone.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Phone Number Required"
            });

            Cellphone.Validations.Add(new IsLenghtValidRule<string>
            {
                ValidationMessage = "Phone Number should have a maximun of 10 digits and minimun of 8",
                MaximunLenght = 10,
                MinimunLenght = 8
            });

            EmailAddress.Item1.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Email Required"
            });
            EmailAddress.Item1.Validations.Add(new IsValidEmailRule<string>
            {
                ValidationMessage = "Invalid Email"
            });

            Address.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Address is Required"
            });
            
            MakeAndModel.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Make and Model is Required"
            });
            
            RegNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Registration number is Required"
            });
            
            VinNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "VIN Number is Required"
            });
        }


        /// <summary>
        /// Calls Validate on all eight checked fields before combining the results. Because no call
        /// is skipped, every invalid field gets its message at once instead of only the first one.
        /// </summary>
        private bool AreFieldsValid()
        {
            bool isName = Name.Validate();
            bool isidNumber = IdNumber.Validate();
            bool isCellphone = Cellphone.Validate();
            bool isEmail = EmailAddress.Validate();
            bool isAddress = Address.Validate();
            bool isMakeAndModel = MakeAndModel.Validate();
            bool isReg = RegNumber.Validate();
            bool isVin = VinNumber.Validate();

            // Policy number, excess, date of loss and the two picker choices are not part of this
            // check.
            return isName && isidNumber && isCellphone && isEmail && isAddress && isMakeAndModel && isReg && isVin;
        }

        /// <summary>
        /// Submit flow: validate, build and send the claim, show the reply, then navigate home. A
        /// validation failure returns before the try, so the user stays on the form with its
        /// values.
        /// </summary>
        async Task SubmitClaimClicked(object obj)
        {
            IsBusy = true;
        
            string response = "";

            // IsBusy is cleared before the alert so the form is usable again while the alert is
            // shown.
            if (!AreFieldsValid())
            {
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Windscreen Claim (FastTrack)", "Please review required information.", "Ok");
                return;
            }

            try
            {
                int submissionFailed = 0;
                try
                {
                    // Copies the field values into the request. The date of loss becomes a short
                    // date string in the current culture, and the two picker choices go in as
                    // selected, possibly null.
                    var request = new ProcessFastTrackWindscreenRequest()
                    {
                        ClientName = this.Name.Value,
                        MemberIDNumber = this.IdNumber.Value,
                        CellNumber = this.Cellphone.Value,
                        ClientEmail = this.EmailAddress.Item1.Value,
                        ClientAddress = this.Address.Value,
                        PolicyNumber = this.PolicyNumber.Value,
                        Excess = this.Excess.Value,
                        DateOfLoss = this.DateOfLoss.Value.ToShortDateString(),
                        MakeAndModel = this.MakeAndModel.Value,
                        RegNumber = this.RegNumber.Value,
                        VinNumber = this.VinNumber.Value,
                        RepairReplacement = this.SelectedRepairType,
                        OemAlternative = this.SelectedReplacementType,
                    };

                    // The claim details travel as a JSON string inside the outer claim, not as
                    // nested objects.
                    var claimRequest = JsonConvert.SerializeObject(request);

                    // Envelope for the serialised request: fixed type and loss-type values, a zero
                    // Id, and client, tenant, scheme and programme identifiers from
                    // DefaultSettings.
                    var fastTrackClaim = new FastTrackClaim
                    {
                        Type = "FastTrackWindscreenClaim",
                        LossType = 7,
                        Id = 0,
                        ClientCode = DefaultSettings.ClientCode,
                        TenantId = Features.Settings.DefaultSettings.HaloNext_TenantId,
                        SchemeId = Features.Settings.DefaultSettings.HaloNext_SchemeId,
                        SchemeProgrammeId = Features.Settings.DefaultSettings.HaloNext_SchemeProgrammeId,
                        ClaimRequest = claimRequest,
                    };

                    // The service's reply string is shown to the user unchanged as the claim
                    // result.
                    response = await _claimService.ProcessFastTrackClaimn(fastTrackClaim);
                    IsBusy = false;

                    // This message is inside the inner try, so a failure while showing it also
                    // leads to the generic error message below.
                    await _messageService.ShowAsync("Windscreen Claim (FastTrack)", response);

                }
                catch (Exception ex)
                {
                    // Any exception from building, sending or showing the claim is reduced to this
                    // flag. The exception itself is not logged or shown.
                    submissionFailed = 1;
                }

                // Shows the error outside the inner catch. A failure here still goes through the
                // finally block, so navigation happens either way.
                if (submissionFailed == 1)
                {
                    IsBusy = false;
                    await _messageService.ShowAsync("Windscreen Claim (FastTrack)", "An error occured. Please Contact our call centre for assistance.");

                }
            }
            finally
            {
                // Runs after both success and failure once validation has passed, so the user
                // always lands on the home route after an attempted submission.
                await Xamarin.Forms.Shell.Current.GoToAsync("//HomePage");
            }
        }
        
        /// <summary>
        /// Bound through ProfileImageTappedCommand. It shows an edit sheet with a Cancel button and
        /// a single "Select From Gallery" option.
        /// </summary>
        private async void OnActionSheetSimpleClicked(object sender)
        {
            var buttons = new List<string>()
            {
                "Select From Gallery",
            }.ToArray();

            // The returned string is the tapped button's title and is compared against each option
            // by exact text.
            var action = await _messageService.ShowActionSheet("Profile Photo: Edit", "Cancel", null, buttons);
            if (action == "Select From Gallery")
            {
            }
            if (action == "Take Photo")
            {
            }
        }

        #endregion
    }
}
