/*
 * Backs a page where a user edits an existing dependant (family member) or adds a new one. Shell
 * passes the dependant as URL-escaped JSON in the "model" query value, and the setter deserializes
 * it straight into the backing model. LoadAsync then copies that model into validatable form
 * fields. The update and add commands validate every field and write the values back into the same
 * model, turning gender text into letter codes. They call UserService, clear the cached
 * "DependantList" preference and show the service's reply through the message service. Because
 * LoadProfile reads DependantProfile.Dependant, the query value must be applied before LoadAsync
 * runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using DorvoRix.Features.Settings;
using DorvoRix.Framework;
using DorvoRix.Framework.Validators;
using DorvoRix.Framework.Validators.Rules;
using DorvoRix.Models.Profile;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorvoRix.ViewModels.Profile
{
    /// <summary>
    /// Shell copies the "model" query value of the navigation route into
    /// DependantProfileModelString when it navigates to this page.
    /// </summary>
    [QueryProperty(nameof(DependantProfileModelString), "model")]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class DependantProfileViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved from DependencyService in the constructor and used by both submit handlers to
        /// show the text the user service returns.
        /// </summary>
        private readonly IMessageService _messageService;
        private string _dependantProfileModelString;
        private ProfileModel _profileModel;
        /// <summary>
        /// Shared by the query setter, LoadProfile and both handlers. The query setter writes it
        /// directly without a change notification, and LoadProfile later swaps in a rebuilt copy.
        /// </summary>
        private DependantModel _dependantModel;
        public string ProfileBase64Image
        {
            get => profileBase64Image;
            set
            {
                // The ordinal comparison suppresses the notification when the same text is
                // assigned again.
                if (string.Equals(profileBase64Image, value, StringComparison.Ordinal)) return;

                profileBase64Image = value;
                OnPropertyChanged(nameof(ProfileBase64Image));
            }
        }

        /// <summary>
        /// The starting captions. The submit handlers swap in progress text while busy and then
        /// restore exactly these words.
        /// </summary>
        private string profileUpdateButtonText = "Update";
        private string profileAddButtonText = "Add";
        private string profileBase64Image;

        /// <summary>
        /// Field initializers have already created every ValidatableObject before this body runs,
        /// so AddValidationRules can attach rules to them straight away.
        /// </summary>
        public DependantProfileViewModel()
        {
            AddValidationRules();
            _messageService = DependencyService.Get<IMessageService>();
            UpdateCommand = new Command(UpdateClicked);
            AddProfileCommand = new Command(AddClicked);
            DependantProfile = _dependantModel;
            // Joins the base image URL and the configured file name with no separator. For
            // example, a base of "img/" and a setting of "head.png" give "img/head.png".
            HeaderImagePath = $"{App.BaseImageUrl}{AppSettingsManager.Settings["HeaderBackgroundVisualElement"]}";
        }

        private ICommand updateCommand;
        public ICommand UpdateCommand
        {
            get => updateCommand;
            set
            {
                if (Equals(updateCommand, value)) return;
                updateCommand = value;
                OnPropertyChanged(nameof(UpdateCommand));
            }
        }

        private ICommand addProfileCommand;
        public ICommand AddProfileCommand
        {
            get => addProfileCommand;
            set
            {
                if (Equals(addProfileCommand, value)) return;
                addProfileCommand = value;
                OnPropertyChanged(nameof(AddProfileCommand));
            }
        }

        public DependantModel DependantProfile
        {
            get => _dependantModel;
            set
            {
                if (Equals(_dependantModel, value)) return;
                // SetProperty from the base class stores the value. The Equals check above skips
                // it for the same instance or for two nulls.
                SetProperty(ref _dependantModel, value);
            }
        }

        public ProfileModel Profile
        {
            get => _profileModel;
            set
            {
                if (Equals(_profileModel, value)) return;
                SetProperty(ref _profileModel, value);
            }
        }

        public string DependantProfileModelString
        {
            get => _dependantProfileModelString;
            set
            {
                if (String.Equals(_dependantProfileModelString, value, StringComparison.Ordinal)) return;

                // Reverses the query-string escaping before parsing, so for example each "%20"
                // becomes a space.
                var dependantJson = Uri.UnescapeDataString(value);
                // The parsed model replaces the backing field without raising DependantProfile's
                // change event. Bindings see it only after LoadProfile reassigns DependantProfile.
                _dependantModel = Task.Run(() => JsonConvert.DeserializeObject<DependantModel>(dependantJson)).Result;

                OnPropertyChanged(nameof(DependantProfileModelString));
            }
        }

        private string headerImagePath;
        public string HeaderImagePath
        {
            get => headerImagePath;
            set
            {
                if (String.Equals(headerImagePath, value, StringComparison.Ordinal)) return;

                headerImagePath = value;
                OnPropertyChanged(nameof(HeaderImagePath));
            }
        }

        /// <summary>
        /// Bound to the update button caption. UpdateClicked sets it to progress text and back to
        /// "Update".
        /// </summary>
        public string ProfileUpdateButtonText
        {
            get => profileUpdateButtonText;
            set
            {
                if (String.Equals(profileUpdateButtonText, value, StringComparison.Ordinal)) return;

                profileUpdateButtonText = value;
                OnPropertyChanged(nameof(ProfileUpdateButtonText));
                OnPropertyChanged(nameof(profileUpdateButtonText));
            }
        }

        public string ProfileAddButtonText
        {
            get => profileAddButtonText;
            set
            {
                if (String.Equals(profileAddButtonText, value, StringComparison.Ordinal)) return;

                profileAddButtonText = value;
                OnPropertyChanged(nameof(ProfileAddButtonText));
                OnPropertyChanged(nameof(profileAddButtonText));
            }
        }

        /// <summary>
        /// Each form field is a ValidatableObject whose Value is bound to the UI and whose
        /// Validations list is filled in AddValidationRules.
        /// </summary>
        private ValidatableObject<string> _relationship = new ValidatableObject<string>();
        public ValidatableObject<string> Relationship
        {
            get => _relationship;
            set
            {
                if (Equals(_relationship, value)) return;
                _relationship = value;
                OnPropertyChanged(nameof(Relationship));
            }
        }

        private ValidatableObject<string> _name = new ValidatableObject<string>();
        public ValidatableObject<string> Name
        {
            get => _name;
            set
            {
                if (Equals(_name, value)) return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private ValidatableObject<string> _surname = new ValidatableObject<string>();
        public ValidatableObject<string> Surname
        {
            get => _surname;
            set
            {
                if (Equals(_surname, value)) return;
                _surname = value;
                OnPropertyChanged(nameof(Surname));
            }
        }

        private ValidatableObject<string> _fullName = new ValidatableObject<string>();
        public ValidatableObject<string> FullName
        {
            get => _fullName;
            set
            {
                if (Equals(_fullName, value)) return;
                _fullName = value;
                OnPropertyChanged(nameof(FullName));
            }
        }

        private ValidatableObject<string> _idNumber = new ValidatableObject<string>();
        public ValidatableObject<string> IdNumber
        {
            get => _idNumber;
            set
            {
                if (Equals(_idNumber, value)) return;
                _idNumber = value;
                OnPropertyChanged(nameof(IdNumber));
            }
        }

        /// <summary>
        /// Item1 holds the email and Item2 its confirmation. The pair itself carries a rule that
        /// compares the two.
        /// </summary>
        private ValidatablePair<string> _emailAddress = new ValidatablePair<string>();
        public ValidatablePair<string> EmailAddress
        {
            get => _emailAddress;
            set
            {
                if (Equals(_emailAddress, value)) return;
                _emailAddress = value;
                OnPropertyChanged(nameof(EmailAddress));
            }
        }

        private ValidatableObject<string> _language = new ValidatableObject<string>();
        public ValidatableObject<string> Language
        {
            get => _language;
            set
            {
                if (Equals(_language, value)) return;
                _language = value;
                OnPropertyChanged(nameof(Language));
            }
        }

        private ValidatableObject<string> _gender = new ValidatableObject<string>();
        public ValidatableObject<string> Gender
        {
            get => _gender;
            set
            {
                if (Equals(_gender, value)) return;
                _gender = value;
                OnPropertyChanged(nameof(Gender));
            }
        }

        private ValidatableObject<string> _cellphone = new ValidatableObject<string>();
        public ValidatableObject<string> Cellphone
        {
            get => _cellphone;
            set
            {
                if (Equals(_cellphone, value)) return;
                _cellphone = value;
                OnPropertyChanged(nameof(Cellphone));
            }
        }

        private ValidatableObject<string> _alternateNumber = new ValidatableObject<string>();
        public ValidatableObject<string> AlternateNumber
        {
            get => _alternateNumber;
            set
            {
                if (Equals(_alternateNumber, value)) return;
                _alternateNumber = value;
                OnPropertyChanged(nameof(AlternateNumber));
            }
        }

        private ValidatableObject<string> imageString = new ValidatableObject<string>();
        public ValidatableObject<string> ImageString
        {
            get => imageString;
            set
            {
                if (Equals(imageString, value)) return;
                imageString = value;
                OnPropertyChanged(nameof(ImageString));
            }
        }

        private string profileName;
        /// <summary>
        /// The heading text, built in LoadProfile from first and last name.
        /// </summary>
        public string ProfileName
        {
            get => profileName;
            set
            {
                if (String.Equals(profileName, value, StringComparison.Ordinal)) return;

                profileName = value;
                OnPropertyChanged(nameof(ProfileName));
            }
        }

        //############## functions#############

        public override Task LoadAsync()
        {
            // Runs before the base load, so the form is populated by the time base work starts. It
            // needs the query model set, or DependantProfile is null here.
            LoadProfile();
            return base.LoadAsync();
        }

        void LoadProfile()
        {

            // This builds a new DependantModel and copies the parsed model's members into it, so
            // the main member, tenant, scheme and programme ids are sent with an update.
            DependantProfile = new DependantModel
            {
                Name = DependantProfile.Name,
                ImagePath = DependantProfile.ImagePath,
                UserId = DependantProfile.UserId,
                Dependant = DependantProfile.Dependant,
                Relationship  = DependantProfile.Relationship,
                MainMemberUserId = DependantProfile.MainMemberUserId,
                TenantId = DependantProfile.TenantId,
                SchemeId = DependantProfile.SchemeId,
                ProgrammeId = DependantProfile.ProgrammeId
            };

                // Dependant holds the personal details, while Relationship lives on the outer
                // model; a null Dependant makes the next lines throw.
                var model = DependantProfile.Dependant;

                Relationship.Value = DependantProfile.Relationship;
                Name.Value = model.FirstName;
                Surname.Value = model.LastName;
                IdNumber.Value = model.IDPassportNumber;
                Cellphone.Value = model.Phone;
                // Only Item1 is filled. The confirmation Item2 is not set here, so its not-empty
                // rule and the match rule decide whether a save can pass.
                EmailAddress.Item1.Value = model.Email;
                AlternateNumber.Value = model.AlternateNumber;

            // Maps the stored code to picker text: "M" becomes "Male", "F" becomes "Female", and
            // any other value, including null, becomes "Other".
            if (model.Gender == "M")
            {
                Gender.Value = "Male";
            }
            else if (model.Gender == "F")
            {
                Gender.Value = "Female";
            }
            else
            {
                Gender.Value = "Other";

            }

            // Adding a char to a string gives a string, so "Ann" and "Lee" give "Ann Lee". A null
            // first name leaves a leading space, as in " Lee".
            ProfileName = model.FirstName + ' ' + model.LastName;
        }

        /// <summary>
        /// Submits edits to an existing dependant. The UI is locked first, then the fields are
        /// validated, copied into the model and sent. Unlike AddClicked, it shows the reply and
        /// goes to ProfilePage whatever the service returns.
        /// </summary>
        async void UpdateClicked(object obj)
        {
            IsBusy = true;
            IsEnabled = false;
            ProfileUpdateButtonText = "submitting update...";

            // On failure, busy state and caption are restored before the alert, so the user can
            // correct fields and press again.
            if (!AreFieldsValid())
            {
                IsBusy = false;
                IsEnabled = true;
                ProfileUpdateButtonText = "Update";
                await Application.Current.MainPage.DisplayAlert("Edit Dependant", "Please review required information.", "Ok");
                return;
            }

            var profile = DependantProfile.Dependant;

            profile.FirstName = Name.Value;
            profile.LastName = Surname.Value;
            profile.IDPassportNumber = IdNumber.Value;
            profile.Phone = Cellphone.Value;
            profile.Email = EmailAddress.Item1.Value;
            profile.AlternateNumber = AlternateNumber.Value;
            // The picker text is stored first, then replaced by a letter code. "Male" becomes "M"
            // and "Female" becomes "F", while "Other" is kept as the word "Other".
            profile.Gender= Gender.Value;
            if (Gender.Value == "Male")
                profile.Gender = "M";
            if (Gender.Value == "Female")
                profile.Gender = "F";

            // Relationship sits on the outer model, not on Dependant, so it is written separately.
            DependantProfile.Relationship = Relationship.Value;
            DependantProfile.Dependant = profile;
            var response = await UserService.UpdatetDependantInfo(DependantProfile);

            // Cleared unconditionally after an update, whatever the service replied.
            Preferences.Set("DependantList", "");
            IsBusy = false;
            IsEnabled = true;
            ProfileUpdateButtonText = "Update";

            await _messageService.ShowAsync("Update Family Member", response);
            // Navigates only after the message call completes, so the reply is shown before
            // leaving.
            await Shell.Current.GoToAsync("ProfilePage");
        }

        /// <summary>
        /// Creates a new dependant from the loaded model and form fields. It also fills the linking
        /// ids from the stored user and default settings, overriding any ids LoadProfile copied.
        /// </summary>
        async void AddClicked(object obj)
        {
            IsBusy = true;
            IsEnabled = false;
            ProfileAddButtonText = "submitting...";

            if (!AreFieldsValid())
            {
                IsBusy = false;
                IsEnabled = true;
                ProfileAddButtonText = "Add";
                await Application.Current.MainPage.DisplayAlert("Add Dependant", "Please review required information", "Ok");
                return;
            }

            // Requires the query-supplied model, because the new dependant's details are written
            // into its Dependant object.
            var profile = DependantProfile.Dependant;

            profile.FirstName = Name.Value;
            profile.LastName = Surname.Value;
            profile.IDPassportNumber = IdNumber.Value;
            profile.Phone = Cellphone.Value;
            profile.Email = EmailAddress.Item1.Value;
            profile.AlternateNumber = AlternateNumber.Value;
            profile.Gender = Gender.Value;
            DependantProfile.Dependant = profile;

            if (Gender.Value == "Male")
                DependantProfile.Dependant.Gender = "M";
            if (Gender.Value == "Female")
                DependantProfile.Dependant.Gender = "F";

            DependantProfile.Relationship = Relationship.Value;
            // The main member is the logged-in user id kept in preferences. If none is stored, 0
            // is sent.
            DependantProfile.MainMemberUserId = Preferences.Get("UserId", 0);
            // The dependant's own user id is taken from the nested Dependant's Id.
            DependantProfile.UserId = DependantProfile.Dependant.Id;
            // Tenant, scheme and programme come from fixed DefaultSettings values, not from the
            // parsed model.
            DependantProfile.TenantId = DefaultSettings.GalvaVik_TenantId;
            DependantProfile.SchemeId = DefaultSettings.GalvaVik_SchemeId;
            DependantProfile.ProgrammeId = DefaultSettings.GalvaVik_SchemeProgrammeId;

            var response = await UserService.AddDependantInfo(DependantProfile);
            // Only the exact string "Success" is treated as success. On any other response the
            // form stays open with the button enabled again, so the user can correct and resend.
            if (response == "Success")
            {
                // The cached dependant list is cleared, so the new dependant is loaded with it.
                Preferences.Set("DependantList", "");
                IsBusy = false;
                IsEnabled = true;
                ProfileAddButtonText = "Add";

                await _messageService.ShowAsync("Add Family Member", response);
                await Shell.Current.GoToAsync("ProfilePage");
            }
            else
            {
                IsBusy = false;
                IsEnabled = true;
                ProfileAddButtonText = "Add";
                await _messageService.ShowAsync("Add Family Member", response);
            }
        }

        /// <summary>
        /// Attaches rules in the order they are checked. Relationship, name, surname and ID must be
        /// non-empty. Both phone numbers must be non-empty and within the rule's length bounds of 8
        /// to 10. The email must be non-empty and well formed, the confirmation must be non-empty,
        /// and the pair must match.
        /// </summary>
        public void AddValidationRules()
        {
            Relationship.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Relationship Required" });
            Name.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Name Required" });
            Surname.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Surname Required" });
            IdNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "ID/Passport number Required" });
            Cellphone.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Phone Number Required" });
            Cellphone.Validations.Add(new IsLenghtValidRule<string> { ValidationMessage = "Phone Number should have a maximun of 10 digits and minimun of 8", MaximunLenght = 10, MinimunLenght = 8 });
            AlternateNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Phone Number Required" });
            AlternateNumber.Validations.Add(new IsLenghtValidRule<string> { ValidationMessage = "Phone Number should have a maximun of 10 digits and minimun of 8", MaximunLenght = 10, MinimunLenght = 8 });
            EmailAddress.Item1.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Email Required" });
            EmailAddress.Item1.Validations.Add(new IsValidEmailRule<string> { ValidationMessage = "Invalid Email" });
            EmailAddress.Item2.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Confirm Email Required" });
            // This rule is on the pair, not on Item1 or Item2, so EmailAddress.Validate in
            // AreFieldsValid is what applies it.
            EmailAddress.Validations.Add(new MatchPairValidationRule<string> { ValidationMessage = "Email and confirm email don't match" });

        }

        private bool AreFieldsValid()
        {
            // The non-short-circuit & makes every Validate run, so each invalid field shows its
            // message even after an earlier one fails. Language, Gender, FullName and ImageString
            // are not checked here.
            return Relationship.Validate() & Name.Validate() & Surname.Validate() & IdNumber.Validate() & Cellphone.Validate() & EmailAddress.Validate() & AlternateNumber.Validate();
        }

        async void EditImageClicked(object obj)
        {
            // Opens the gallery picker. A cancelled pick returns null and the block below is
            // skipped.
            var result = await MediaPicker.PickPhotoAsync(new MediaPickerOptions
            {
                Title = "Please pick a photo"
            });

            if (result != null)
            {
                var stream = await result.OpenReadAsync();
                // Reads the picked file's bytes from its path and encodes them as Base64 text.
                byte[] ImageData = System.IO.File.ReadAllBytes(result.FullPath);
                string base64String = Convert.ToBase64String(ImageData);
            }
        }

        private async void Button1_Clicked(object sender, EventArgs e)
        {
            // Same flow as EditImageClicked, but the photo comes from the camera.
            var result = await MediaPicker.CapturePhotoAsync();

            if (result != null)
            {
                var stream = await result.OpenReadAsync();
                byte[] ImageData = System.IO.File.ReadAllBytes(result.FullPath);
                string base64String = Convert.ToBase64String(ImageData);
            }
        }
    }
}
