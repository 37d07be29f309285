/*
 * Shows and edits the signed-in user's profile, working from values cached in Xamarin.Essentials
 * Preferences. Shell navigation sets UserID, and its setter deserializes the cached "UserInfo"
 * JSON into the user model. LoadAsync then copies that model into the validatable fields, so the
 * model must be loaded before LoadAsync runs. The update command validates those fields, writes
 * them back into the model, maps it to a DTO and sends it through UserService, then navigates to
 * the profile page. The photo action sheet captures or picks an image, Base64-encodes it, uploads
 * it and caches the string under "ImageString".
 */
using Boxed.Mapping;

using DorvoRix.Framework;
using DorvoRix.Framework.Validators;
using DorvoRix.Framework.Validators.Rules;
using DorvoRix.Helpers;
using DorvoRix.Models.DTOs;

using Newtonsoft.Json;

using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorvoRix.ViewModels.Profile
{
    /// <summary>
    /// QueryProperty routes the "UserID" query parameter into the UserID property, whose setter
    /// loads the model. ProfileEditClicked builds a route carrying that parameter.
    /// Preserve(AllMembers) keeps members that are reached only through bindings from being removed
    /// by the linker.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [QueryProperty(nameof(UserID), nameof(UserID))]
    public class ProfileDetailsViewModel : BaseViewModel
    {
        public ProfileDetailsViewModel()
        {
            // Field initializers run before the constructor body, so the validatable objects
            // already exist when rules are attached here. Replacing one later through its setter
            // would leave the new object without these rules.
            AddValidationRules();

            _messageService = DependencyService.Get<IMessageService>();
            // HeaderImagePath holds the full URL. ProfileImage is given only the configured
            // relative path because its getter adds App.BaseImageUrl.
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            ProfileImage = AppSettingsManager.Settings["DefaultProfileImage"];

            string defaultImage = Features.Settings.DefaultSettings.DefaultProfileImage;
            // Preferences.Get returns the supplied default when the key is absent, so a device
            // with no cached photo shows the default Base64 image.
            ProfileBase64Image = Preferences.Get("ImageString", defaultImage);
            // With no cached name parts this yields the literal "Name Surname".
            ProfileName = Preferences.Get("UserName", "Name") + " " + Preferences.Get("UserSurname", "Surname");
            MobileNumber = Preferences.Get("UserMobileNumber", "+27 (-)-- ----");

            ImageTapCommand = new Command(ImageClicked);
            ProfileImageTappedCommand = new Command(OnActionSheetSimpleClicked);
        }

        private readonly IMessageService _messageService;

        /// <summary>
        /// An expression-bodied property builds a new AsyncCommand on every read, so each binding
        /// read receives a fresh instance wrapping UpdateProfileClicked.
        /// </summary>
        public ICommand UpdateProfileCommand => new AsyncCommand(UpdateProfileClicked);

        private ICommand followCommand;
        /// <summary>
        /// This and the other command properties below follow one pattern: the setter ignores an
        /// equal value and otherwise stores it and raises PropertyChanged, so bindings refresh only
        /// on a real change.
        /// </summary>
        public ICommand FollowCommand
        {
            get => followCommand;
            set
            {
                if (Equals(followCommand, value))
                {
                    return;
                }

                followCommand = value;
                OnPropertyChanged(nameof(FollowCommand));
            }
        }

        private ICommand messageCommand;
        public ICommand MessageCommand
        {
            get => messageCommand;
            set
            {
                if (Equals(messageCommand, value))
                {
                    return;
                }

                messageCommand = value;
                OnPropertyChanged(nameof(MessageCommand));
            }
        }

        private ICommand addConnectionCommand;
        public ICommand AddConnectionCommand
        {
            get => addConnectionCommand;
            set
            {
                if (Equals(addConnectionCommand, value))
                {
                    return;
                }

                addConnectionCommand = value;
                OnPropertyChanged(nameof(AddConnectionCommand));
            }
        }

        private ICommand imageTapCommand;
        public ICommand ImageTapCommand
        {
            get => imageTapCommand;
            set
            {
                if (Equals(imageTapCommand, value))
                {
                    return;
                }

                imageTapCommand = value;
                OnPropertyChanged(nameof(ImageTapCommand));
            }
        }

        /// <summary>
        /// A new AsyncCommand is created on each read and opens the edit page through
        /// ProfileEditClicked.
        /// </summary>
        public ICommand ProfileEditCommand => new AsyncCommand(ProfileEditClicked);

        private ICommand profileImageTappedCommand;
        public ICommand ProfileImageTappedCommand
        {
            get => profileImageTappedCommand;
            set
            {
                if (Equals(profileImageTappedCommand, value))
                {
                    return;
                }

                profileImageTappedCommand = value;
                OnPropertyChanged(nameof(ProfileImageTappedCommand));
            }
        }

        private string headerImagePath;
        private string profileImage;
        private string profileBase64Image;

        /// <summary>
        /// These mappers convert between UserModel and the DTO types. mapUserToDto produces the
        /// payload that UpdateProfileClicked sends.
        /// </summary>
        private readonly IMapper<PersonalInfoDTO, Models.Profile.UserModel> mapToUser = new BoxedMapperMemberToUser();
        private readonly IMapper<Models.Profile.UserModel, PersonalInfoDTO> mapToMember = new BoxedMapperUserToMember();
        private readonly IMapper<Models.Profile.UserModel, DependantDTO> mapUserToDependant = new BoxedMapperUserToDependant();
        private readonly IMapper<DependantDTO, Models.Profile.UserModel> mapDependantToUser = new BoxedMapperDependantToUser();
        private readonly IMapper<Models.Profile.UserModel, UserModelDto> mapUserToDto = new BoxedMapperUserToUserModelDto();

        private string _userProfileModelString;
        private Models.Profile.UserModel _userModel;

        /// <summary>
        /// UpdateProfileClicked swaps this text while submitting and restores "Update" on both of
        /// its exit paths.
        /// </summary>
        private string profileUpdateButtonText = "Update";
        public string ProfileUpdateButtonText
        {
            get => profileUpdateButtonText;
            set
            {
                if (profileUpdateButtonText == value)
                {
                    return;
                }

                profileUpdateButtonText = value;
                OnPropertyChanged(nameof(ProfileUpdateButtonText));
                OnPropertyChanged(nameof(profileUpdateButtonText));
            }
        }

        /// <summary>
        /// Equal references return early. Otherwise SetProperty stores the value and notifies
        /// bindings. The UserID and UserProfileModelString setters write _userModel directly and
        /// raise no notification for UserProfile.
        /// </summary>
        public Models.Profile.UserModel UserProfile
        {
            get => _userModel;
            set
            {
                if (_userModel == value)
                {
                    return;
                }

                SetProperty(ref _userModel, value);
            }
        }

        public string HeaderImagePath
        {
            get => headerImagePath;
            set
            {
                if (headerImagePath == value)
                {
                    return;
                }

                headerImagePath = value;
                OnPropertyChanged(nameof(HeaderImagePath));
            }
        }

        /// <summary>
        /// The getter prepends App.BaseImageUrl on every read, while the setter compares and stores
        /// only the relative part. For example, setting "a.png" makes reads return BaseImageUrl +
        /// "a.png".
        /// </summary>
        public string ProfileImage
        {
            get => App.BaseImageUrl + profileImage;
            set
            {
                if (profileImage == value)
                {
                    return;
                }

                profileImage = value;
                OnPropertyChanged(nameof(ProfileImage));
            }
        }

        /// <summary>
        /// Holds the photo bytes as Base64 text. It is filled from Preferences in the constructor
        /// and from a new photo by the picker methods.
        /// </summary>
        public string ProfileBase64Image
        {
            get => profileBase64Image;
            set
            {
                if (profileBase64Image == value)
                {
                    return;
                }

                profileBase64Image = value;
                OnPropertyChanged(nameof(ProfileBase64Image));
            }
        }

        private string mobileNumber;
        public string MobileNumber
        {
            get => mobileNumber; set
            {
                if (mobileNumber == value)
                {
                    return;
                }

                mobileNumber = value;
                OnPropertyChanged(nameof(MobileNumber));
            }
        }

        private string profileName;
        public string ProfileName
        {
            get => profileName;
            set
            {
                if (profileName == value)
                {
                    return;
                }

                profileName = value;
                OnPropertyChanged(nameof(ProfileName));
            }
        }

        /// <summary>
        /// The assigned string only decides whether a reload happens. The model is always read from
        /// the "UserInfo" preference, and the string is never stored in _userProfileModelString.
        /// </summary>
        public string UserProfileModelString
        {
            get { return _userProfileModelString; }

            set
            {
                if (_userProfileModelString == value)
                    return;

                var userProfile = Preferences.Get("UserInfo", "");

                // Task.Run(...).Result deserializes on a thread-pool thread and blocks the setter
                // until it finishes. A deserialization exception would surface wrapped in an
                // AggregateException.
                _userModel = Task.Run(() =>
                {
                    return JsonConvert.DeserializeObject<Models.Profile.UserModel>(userProfile);
                }).Result;

                // Only UserProfileModelString is announced here. Bindings to UserProfile are
                // refreshed later, when LoadProfile assigns through the UserProfile setter.
                OnPropertyChanged(nameof(UserProfileModelString));
            }
        }

        private string userID;
        /// <summary>
        /// Set by Shell from the query string. The id value itself does not pick the record: the
        /// model always comes from the cached "UserInfo" JSON.
        /// </summary>
        public string UserID
        {
            get => userID;
            set
            {
                if (userID == value)
                    return;

                userID = value;
                OnPropertyChanged(nameof(UserID));

                var userProfile = Preferences.Get("UserInfo", "");
                _userModel = new Models.Profile.UserModel();
                // This result replaces the UserModel created on the line above. It is the instance
                // LoadProfile later copies from.
                _userModel = Task.Run(() =>
                {
                    return JsonConvert.DeserializeObject<Models.Profile.UserModel>(userProfile);
                }).Result;
            }
        }
        private ValidatableObject<string> relationship = new ValidatableObject<string>();
        public ValidatableObject<string> Relationship
        {
            get => relationship;
            set
            {
                if (relationship == value)
                {
                    return;
                }
                relationship = value;
                OnPropertyChanged(nameof(Relationship));
            }
        }
        private ValidatableObject<string> name = new ValidatableObject<string>();
        public ValidatableObject<string> Name
        {
            get => name;
            set
            {
                if (name == value)
                {
                    return;
                }
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private ValidatableObject<string> surname = new ValidatableObject<string>();
        public ValidatableObject<string> Surname
        {
            get => surname;
            set
            {
                if (surname == value)
                {
                    return;
                }
                surname = value;
                OnPropertyChanged(nameof(Surname));
            }
        }

        private ValidatableObject<string> fullName = new ValidatableObject<string>();
        public ValidatableObject<string> FullName
        {
            get => fullName;
            set
            {
                if (fullName == value)
                {
                    return;
                }
                fullName = value;
                OnPropertyChanged(nameof(FullName));
            }
        }


        private ValidatableObject<string> idNumber = new ValidatableObject<string>();
        public ValidatableObject<string> IdNumber
        {
            get => idNumber;
            set
            {
                if (idNumber == value)
                {
                    return;
                }
                idNumber = value;
                OnPropertyChanged(nameof(IdNumber));
            }
        }

        /// <summary>
        /// The email field is a pair. Its rules are attached to Item1, and Item1.Value is the part
        /// loaded and saved. AreFieldsValid calls Validate on the pair itself.
        /// </summary>
        private ValidatablePair<string> emailAddress = new ValidatablePair<string>();
        public ValidatablePair<string> EmailAddress
        {
            get => emailAddress;
            set
            {
                if (emailAddress == value)
                {
                    return;
                }
                emailAddress = value;
                OnPropertyChanged(nameof(EmailAddress));
            }
        }

        private ValidatableObject<string> alternateNumber = new ValidatableObject<string>();
        public ValidatableObject<string> AlternateNumber
        {
            get => alternateNumber;
            set
            {
                if (alternateNumber == value)
                {
                    return;
                }
                alternateNumber = value;
                OnPropertyChanged(nameof(AlternateNumber));
            }
        }

        private ValidatableObject<string> gender = new ValidatableObject<string>();
        public ValidatableObject<string> Gender
        {
            get => gender;
            set
            {
                if (gender == value)
                {
                    return;
                }
                gender = value;
                OnPropertyChanged(nameof(Gender));
            }
        }

        private ValidatableObject<string> cellphone = new ValidatableObject<string>();
        public ValidatableObject<string> Cellphone
        {
            get => cellphone;
            set
            {
                if (cellphone == value)
                {
                    return;
                }
                cellphone = value;
                OnPropertyChanged(nameof(Cellphone));
            }
        }

        private ValidatableObject<string> imageString = new ValidatableObject<string>();
        public ValidatableObject<string> ImageString
        {
            get => imageString;
            set
            {
                if (imageString == value)
                {
                    return;
                }
                imageString = value;
                OnPropertyChanged(nameof(ImageString));
            }
        }

        public override Task UnloadAsync()
        {
            return base.UnloadAsync();
        }

        /// <summary>
        /// LoadProfile runs synchronously before the base load, so the fields are filled by the
        /// time the base task is returned.
        /// </summary>
        public override Task LoadAsync()
        {
            LoadProfile();
            return base.LoadAsync();
        }

        /// <summary>
        /// Rebuilds UserProfile as a new instance holding the same member values. GenderSelection
        /// is the exception and gets a fresh GenderModel. Assigning a new reference passes the
        /// setter's equality check, so SetProperty notifies bindings. Because the initializer reads
        /// UserProfile, the model must already be loaded.
        /// </summary>
        private void LoadProfile()
        {
            UserProfile = new Models.Profile.UserModel
            {
                ServerID = UserProfile.ServerID,
                MainMemberID = UserProfile.MainMemberID,
                Name = UserProfile.Name,
                Surname = UserProfile.Surname,
                ImagePath = UserProfile.ImagePath,
                UserId = UserProfile.UserId,
                GenderSelection = new Models.Common.GenderModel(),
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
                PolicyNumber = UserProfile.PolicyNumber,
                AlternateNumber = UserProfile.AlternateNumber
            };

            // member is the new copy, and UpdateProfileClicked later writes edits into this same
            // instance.
            var member = UserProfile;

            Name.Value = member.Name;
            Surname.Value = member.Surname;
            IdNumber.Value = member.IdNumber;
            Cellphone.Value = member.MobilePhoneNumber;
            // Email goes into Item1 of the pair, where its rules live.
            EmailAddress.Item1.Value = member.EmailAddress;
            AlternateNumber.Value = member.AlternateNumber;

            // Stored codes become display words: "M" gives Male, "F" gives Female, and anything
            // else, including null, gives Other. UpdateProfileClicked converts the first two back.
            if (member.Gender == "M")
            {
                Gender.Value = "Male";
            }
            else if (member.Gender == "F")
            {
                Gender.Value = "Female";
            }
            else
            {
                Gender.Value = "Other";
            }
        }

        private void ImageClicked(object obj)
        {
        }

        private async Task ProfileEditClicked()
        {
            // The id is stored as an int and defaults to 0. For a stored id of 42 the route is
            // ProfileDetailsEditPage?UserID=42, and Shell passes "42" to a UserID query property.
            var userId = Preferences.Get("UserId", 0);
            await Shell.Current.GoToAsync($"{nameof(Views.Profile.ProfileDetailsEditPage)}?{nameof(UserID)}={userId}");
        }

        /// <summary>
        /// Runs the whole edit submission. It locks the UI, validates, copies the fields into the
        /// model, maps it to a DTO, sends it, reports the server's reply and then navigates away.
        /// </summary>
        async Task UpdateProfileClicked(object obj)
        {
            // Busy state and the button text are set before validation, so the UI is locked for
            // the whole attempt. The failure branch must restore them before returning.
            IsBusy = true;
            IsEnabled = false;
            ProfileUpdateButtonText = "submitting update...";
            string response = "";

            if (!AreFieldsValid())
            {
                ProfileUpdateButtonText = "Update";
                IsBusy = false;
                IsEnabled = true;

                await Application.Current.MainPage.DisplayAlert("Edit Profile", "Please review required information.", "Ok");
                return;
            }

            // main is the same instance as UserProfile, so the edited values are written into the
            // bound model before it is mapped.
            var main = UserProfile;
            main.Name = Name.Value;
            main.Surname = Surname.Value;
            main.IdNumber = IdNumber.Value;
            main.MobilePhoneNumber = Cellphone.Value;
            main.EmailAddress = EmailAddress.Item1.Value;
            main.AlternateNumber = AlternateNumber.Value;
            // At this point the model holds the display word, not the code.
            main.Gender = Gender.Value;

            var dtoUser = mapUserToDto.Map(main);

            // Converts the display word back to its code, for example "Female" becomes "F". For
            // "Other" neither branch runs, and dtoUser.Gender keeps whatever the mapper produced.
            if (Gender.Value == "Male")
                dtoUser.Gender = "M";
            if (Gender.Value == "Female")
                dtoUser.Gender = "F";

            // The id comes from Preferences rather than from the model, and is 0 when nothing is
            // stored.
            dtoUser.Id = Preferences.Get("UserId", 0);

            // The returned string is shown verbatim as the body of the message that follows.
            response = await UserService.UpdatePersonalInfo(dtoUser);

            // The UI is unlocked before the message is shown, and navigation to ProfilePage waits
            // until ShowAsync completes.
            ProfileUpdateButtonText = "Update";
            IsBusy = false;
            IsEnabled = true;

            await _messageService.ShowAsync("Profile Update", response);
            await Shell.Current.GoToAsync($"{nameof(Views.Profile.ProfilePage)}");
        }

        /// <summary>
        /// Each call appends another full set of rules. The constructor calls it once, so each
        /// field starts with only these rules.
        /// </summary>
        public void AddValidationRules()
        {
            Relationship.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Relationship Required" });
            Name.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Name Required" });
            Surname.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Surname Required" });
            IdNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "ID/Passport number Required" });
            Cellphone.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Phone Number Required" });
            // Cellphone carries two rules, non-empty and a length rule bounded by 8 and 10. Both
            // are evaluated when Cellphone.Validate runs.
            Cellphone.Validations.Add(new IsLenghtValidRule<string>
            {
                ValidationMessage = "Phone Number should have a maximum of 10 digits and maximum of 8",
                MaximunLenght = 10,
                MinimunLenght = 8
            });
            AlternateNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Phone Number Required" });
            // AlternateNumber gets the same pair of rules as Cellphone, so it is required as well.
            AlternateNumber.Validations.Add(new IsLenghtValidRule<string>
            {
                ValidationMessage = "Phone Number should have a maximum of 10 digits and maximum of 8",
                MaximunLenght = 10,
                MinimunLenght = 8
            });
            EmailAddress.Item1.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Email Required" });
            EmailAddress.Item1.Validations.Add(new IsValidEmailRule<string> { ValidationMessage = "Invalid Email" });
        }
        /// <summary>
        /// Each Validate result is stored in its own local before combining. This makes every field
        /// run its rules and set its own message, whereas a single &amp;&amp; chain would stop at
        /// the first failure.
        /// </summary>
        private bool AreFieldsValid()
        {
            bool isRelationshipValid = Relationship.Validate();
            bool isNameValid = Name.Validate();
            bool isSurnameValid = Surname.Validate();
            bool isIdNumberValid = IdNumber.Validate();
            bool isCellphoneValid = Cellphone.Validate();
            bool isEmailAddressValid = EmailAddress.Validate();
            bool isAlternateNumberValid = AlternateNumber.Validate();

            return isNameValid && isSurnameValid && isIdNumberValid && isCellphoneValid && isEmailAddressValid && isAlternateNumberValid;
        }


        #region ActionSheet

        /// <summary>
        /// The sheet shows two named buttons plus Cancel. A cancelled or dismissed sheet returns
        /// neither label, so no branch runs. The called methods are async void, so this handler
        /// returns once they start.
        /// </summary>
        async void OnActionSheetSimpleClicked(object sender)
        {
            var buttons = new[] { "Take Photo", "Select From Gallery" };
            var action = await _messageService.ShowActionSheet("Profile Photo: Edit", "Cancel", null, buttons);
            if (action == "Take Photo")
                TakePhoto();
            if (action == "Select From Gallery")
                SelectFromGallery();
        }
        #endregion

        #region Select/Take Photo

        /// <summary>
        /// Lets the user pick a gallery photo and uploads it as the profile image.
        /// </summary>
        async void SelectFromGallery()
        {
            var result = await MediaPicker.PickPhotoAsync(new MediaPickerOptions
            {
                Title = "Please pick a photo",
            });

            // PickPhotoAsync returns null when the user backs out, so nothing is uploaded or
            // cached.
            if (result == null)
                return;

            if (result != null)
            {
                var newFile = await result.OpenReadAsync();
                // The whole file is read from FullPath and Base64-encoded. Assigning
                // ProfileBase64Image updates the bound image before the upload starts.
                byte[] ImageData = System.IO.File.ReadAllBytes(result.FullPath);
                string base64String = System.Convert.ToBase64String(ImageData);
                ProfileBase64Image = base64String;

                string response = await UserService.UpdateLoggedInUserProfilePhoto(ProfileBase64Image);

                // The cache is written after the upload call returns, whatever its response text,
                // so the constructor's next read shows this photo.
                Preferences.Set("ImageString", base64String);
                await _messageService.ShowAsync("Profile Photo Update", response);
            }
        }

        /// <summary>
        /// Captures a new photo with the camera and uploads it in the same way as a gallery pick.
        /// </summary>
        async void TakePhoto()
        {
            // Capture availability is checked first. On devices without capture the user gets a
            // message and nothing else happens.
            if (!MediaPicker.IsCaptureSupported)
            {
                await _messageService.ShowAsync("No Camera", ":( Media Capture is not available.");
                return;
            }

            var photo = await MediaPicker.CapturePhotoAsync(new MediaPickerOptions
            {
                Title = "Please take a photo",
            });

            // A null photo means the capture was cancelled, so nothing is uploaded or cached.
            if (photo == null)
                return;

            if (photo != null)
            {
                var newFile = await photo.OpenReadAsync();

                // Follows the same path as the gallery case: read the bytes, encode them, update
                // the bound image, upload, then cache under "ImageString".
                byte[] ImageData = System.IO.File.ReadAllBytes(photo.FullPath);
                string base64String = System.Convert.ToBase64String(ImageData);
                ProfileBase64Image = base64String;

                string response = await UserService.UpdateLoggedInUserProfilePhoto(ProfileBase64Image);
                Preferences.Set("ImageString", base64String);
                await _messageService.ShowAsync("Profile Photo Update", response);
            }
        }

        #endregion
    }
}
