/*
 * Backs the signed-in member's profile screen, filling its displayed fields from stored
 * Preferences values, app settings and fixed defaults when constructed. The dependant list is
 * loaded by LoadDependantsCommand, which calls GetDependants; that method reads a JSON list cached
 * in Preferences under "DependantList", or otherwise fetches the list through UserService and
 * caches any non-empty result. Tapping a dependant, or adding one, serialises a DependantModel to
 * JSON, escapes it and passes it as the "model" query value of a Shell route. Picking a photo
 * replaces ProfileBase64Image for this instance only.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using DorvoRix.Features.Settings;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;
using Newtonsoft.Json;
using Refit;
using Syncfusion.XForms.Buttons;
using Syncfusion.ListView.XForms;
using System.IO;
using DorvoRix.Features.Logging;
using DorvoRix.Models.Users;

namespace DorvoRix.ViewModels.Profile
{
    /// <summary>
    /// Preserve(AllMembers = true) stops the Xamarin linker from stripping members that are reached
    /// only through XAML bindings, such as these commands and properties.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class ProfileViewModel : BaseViewModel
    {

        private ObservableCollection<ProfileModel> dependants;
        private string headerImagePath;
        private string profileImage;
        private string profileBase64Image;
        private string backgroundImage;
        private Command loadDependantsCommand;
        private ICommand profileNameCommand;
        private ICommand followCommand;
        private ICommand messageCommand;
        private ICommand addConnectionCommand;
        private ICommand imageTapCommand;
        private ICommand profileSelectedCommand;
        private ICommand dependantSelectedCommand;
        private ICommand addDependantCommand;
        private ICommand editImageCommand;
        private string name;
        private string mobileNumber;
        private string designation;
        private string state;
        private string country;
        private string about;
        private int postsCount;
        private int followersCount;
        private int followingCount;
        private string memberId;
        /// <summary>
        /// Mirrors the "isDependant" preference: true only when the signed-in user is not a
        /// dependant. It is decided once in the constructor.
        /// </summary>
        private bool _showAdddependantButton;

        /// <summary>
        /// Raises a change only when a different command instance is assigned. It stays null for
        /// dependants, so a control bound to it then has no command to run.
        /// </summary>
        public Command LoadDependantsCommand
        {
            get => loadDependantsCommand;
            set
            {
                if (object.Equals(loadDependantsCommand, value))
                    return;
                loadDependantsCommand = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Resolved from DependencyService on every read rather than stored; the catch block reads
        /// it with ?. so a missing registration skips logging instead of throwing.
        /// </summary>
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        public ProfileViewModel()
        {
            // Stored with App.BaseImageUrl already prefixed, unlike ProfileImage and
            // BackgroundImage, which store a bare name and prefix it in their getters.
            HeaderImagePath = (App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"]);
            ProfileImage = AppSettingsManager.Settings["DefaultProfileImage"];
            BackgroundImage = "Sky-Image.png";
            string defaultImage  = DefaultSettings.DefaultProfileImage;
            // Uses the image saved under "ImageString" when present, otherwise the base64 default
            // from DefaultSettings.
            ProfileBase64Image = Preferences.Get("ImageString", defaultImage);

            // When neither name key is stored, this yields "Name Surname"; the char ' ' is
            // concatenated as a string.
            ProfileName = Preferences.Get("UserName", "Name") +' '+ Preferences.Get("UserSurname", "Surname");
           MobileNumber = Preferences.Get("UserMobileNumber", "+27 (-)-- ----");
            Designation = "Developer";
            State = "Guateng";
            Country = "SA";
            About = "I’m jdoe.";
            PostsCount = 0;
            FollowersCount = 0;
            FollowingCount = 0;
            Dependants = new ObservableCollection<ProfileModel>();
            // Non-dependants get a load command and the add-dependant button; dependants get
            // neither, so their dependant list stays empty.
            bool isDependant = Preferences.Get("isDependant",false);
           if (!isDependant)
                {
                LoadDependantsCommand = new Command(async () => await ExecuteLoadDependantsCommand());
                ShowAdddependantButton = true;
            }
            else
                {
                ShowAdddependantButton = false;
            }
            // These commands are created for every user, whatever the isDependant branch above
            // chose.
            FollowCommand = new Command(FollowClicked);
            MessageCommand = new Command(MessageClicked);
            AddConnectionCommand = new Command(AddConnectionClicked);
            ImageTapCommand = new Command(ImageClicked);
            ProfileSelectedCommand = new Command(ProfileClicked);
            ProfileNameCommand = new Command(ProfileNameClicked);
            DependantSelectedCommand = new Command(DependantClicked);
            AddDependantCommand = new Command(AddDependantClicked);
            EditImageCommand = new Command(EditImageClicked);
        }
 

        /// <summary>
        /// Runs through LoadDependantsCommand. It refills Dependants from GetDependants, marks the
        /// empty state when nothing comes back, logs any exception instead of rethrowing, and
        /// always clears IsBusy.
        /// </summary>
        async Task ExecuteLoadDependantsCommand()
        {
            // Drops a second run that starts while one is still awaiting, so two loads cannot add
            // items to the same collection at once.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // The collection is cleared before the await, so the bound list is briefly empty
                // while data loads.
                Dependants.Clear();
                var items = await GetDependants();
                foreach (var item in items)
                {
                    Dependants.Add(item);
                }

                // Only sets the empty-state flag; nothing in this method sets it back to false
                // when a later load finds items.
                if (items.Count == 0)
                {
                    this.NoRecordVisable = true;
                }


            }
            catch (Exception ex)
            {
                LoggingService?.Debug($"{ex}");
            }
            finally
            {
                // Cleared in finally so a failed load does not leave the guard above blocking
                // every later run.
                IsBusy = false;
            }
        }

   

        public ICommand ProfileNameCommand
        {
            get => profileNameCommand;
            set => SetProperty(ref profileNameCommand, value);
        }
        public ICommand FollowCommand
        {
            get => followCommand;
            set => SetProperty(ref followCommand, value);
        }
        public ICommand MessageCommand
        {
            get => messageCommand;
            set => SetProperty(ref messageCommand, value);
        }
        public ICommand AddConnectionCommand
        {
            get => addConnectionCommand;
            set => SetProperty(ref addConnectionCommand, value);
        }
        public ICommand ImageTapCommand
        {
            get => imageTapCommand;
            set => SetProperty(ref imageTapCommand, value);
        }
        public ICommand ProfileSelectedCommand
        {
            get => profileSelectedCommand;
            set => SetProperty(ref profileSelectedCommand, value);
        }
        public ICommand DependantSelectedCommand
        {
            get => dependantSelectedCommand;
            set => SetProperty(ref dependantSelectedCommand, value);
        }
        public ICommand AddDependantCommand
        {
            get => addDependantCommand;
            set => SetProperty(ref addDependantCommand, value);
        }
        public ICommand EditImageCommand
        {
            get => editImageCommand;
            set => SetProperty(ref editImageCommand, value);
        }
        
        /// <summary>
        /// Compares by reference, so assigning the same collection instance again raises no change;
        /// item changes are reported by the collection itself.
        /// </summary>
        public ObservableCollection<ProfileModel> Dependants
        {
            get
            {
                return dependants;
            }
            set
            {
                if (object.Equals(dependants, value))
                    return;
                dependants = value;
                OnPropertyChanged();
            }
        }
        public string HeaderImagePath
        {
            get
            {
                return headerImagePath;
            }
            set
            {
                if (string.Equals(headerImagePath, value, StringComparison.Ordinal))
                    return;
                headerImagePath = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Stored as a bare file name; the getter prefixes App.BaseImageUrl.
        /// </summary>
        public string ProfileImage
        {
            get
            {
                // The setter compares against the stored bare name, while the getter returns the
                // prefixed value; for example, if the stored name is "a.png", reading gives
                // App.BaseImageUrl + "a.png".
                return App.BaseImageUrl + profileImage;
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
                // The constructor stores "Sky-Image.png", so reads return that name with the base
                // image URL in front of it.
                return App.BaseImageUrl + backgroundImage;
            }
            set
            {
                if (string.Equals(backgroundImage, value, StringComparison.Ordinal))
                    return;
                backgroundImage = value;
                OnPropertyChanged();
            }
        }

        public string ProfileBase64Image
        {
            get
            {
                return profileBase64Image;
            }
            set
            {
                if (string.Equals(profileBase64Image, value, StringComparison.Ordinal))
                    return;
                profileBase64Image = value;
                OnPropertyChanged();
            }
        }

     
        public string ProfileName
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;
                name = value;
                OnPropertyChanged();
            }
        }
        public string MobileNumber
        {
            get => mobileNumber;
            set
            {
                if (string.Equals(mobileNumber, value, StringComparison.Ordinal))
                    return;
                mobileNumber = value;
                OnPropertyChanged();
            }
        }
        public string Designation
        {
            get => designation;
            set
            {
                if (string.Equals(designation, value, StringComparison.Ordinal))
                    return;
                designation = value;
                OnPropertyChanged();
            }
        }
        public string State
        {
            get => state;
            set
            {
                if (string.Equals(state, value, StringComparison.Ordinal))
                    return;
                state = value;
                OnPropertyChanged();
            }
        }
        public string Country
        {
            get => country;
            set
            {
                if (string.Equals(country, value, StringComparison.Ordinal))
                    return;
                country = value;
                OnPropertyChanged();
            }
        }
        public string About
        {
            get => about;
            set
            {
                if (string.Equals(about, value, StringComparison.Ordinal))
                    return;
                about = value;
                OnPropertyChanged();
            }
        }
        public int PostsCount
        {
            get => postsCount;
            set
            {
                if (postsCount == value)
                    return;
                postsCount = value;
                OnPropertyChanged();
            }
        }
        public int FollowersCount
        {
            get => followersCount;
            set
            {
                if (followersCount == value)
                    return;
                followersCount = value;
                OnPropertyChanged();
            }
        }
        public int FollowingCount
        {
            get => followingCount;
            set
            {
                if (followingCount == value)
                    return;
                followingCount = value;
                OnPropertyChanged();
            }
        }
        public string MemberId
        {
            get => memberId;
            set
            {
                if (string.Equals(memberId, value, StringComparison.Ordinal))
                    return;
                memberId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Raises a change only when the value flips, so repeated assignment of the same value
        /// notifies no binding.
        /// </summary>
        public bool ShowAdddependantButton
        {
            get { return _showAdddependantButton; }
            set
            {
                if (_showAdddependantButton == value) return;
                _showAdddependantButton = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns the cached list whenever "DependantList" holds a non-empty JSON list, so the
        /// service is called only when no usable cache exists.
        /// </summary>
        async Task<List<DependantModel>> GetDependants()
        {

            string cachedDependants = Preferences.Get("DependantList", "");
            if (!string.IsNullOrEmpty(cachedDependants))
            {
               
                var items = JsonConvert.DeserializeObject<List<DependantModel>>(cachedDependants);
                // A cached "[]" lands here with Count 0; the key is then cleared and null is
                // returned, rather than an empty list.
                if (items.Count>0)
                    {
               
                return items;
                    }
                else
                    {
                    Preferences.Set("DependantList", "");
                        return null;
                    }
            }

           
            // Falls back to 0 when no user id has been stored, and that value is sent in the
            // request as it is.
            int userid = Preferences.Get("UserId", 0);
            int tenantid = DefaultSettings.GalvaVik_TenantId;
        
  

            // Tenant id comes from DefaultSettings, not from Preferences.
            var dependantsList = await UserService.GetDependantInfoList(new DependantRequest { TenantId = tenantid, UserId = userid });

            List<DependantModel> dependantProfileList = new List<DependantModel>();
            if (dependantsList != null)
            {
                foreach (var dependant in dependantsList)
                {
                    // Each service record becomes one DependantModel linked to the main member;
                    // for example, FirstName "A" and LastName "B" give Name "A B". The raw record
                    // is kept in Dependant.
                    DependantModel dependantProfile = new DependantModel()
                    {
                        MainMemberUserId = userid,
                        UserId = dependant.Id,
                        Name = $"{dependant.FirstName} {dependant.LastName}",
                        ImagePath = dependant.AvatarUrl,
                        Dependant = dependant,
                    };
                    dependantProfileList.Add(dependantProfile);

                }
            }
            // Only a non-empty list is cached, so an empty result leaves the key unset and the
            // next call asks the service again.
            if (dependantProfileList.Count > 0)
            {
                string itemsSerialized = JsonConvert.SerializeObject(dependantProfileList);
                Preferences.Set("DependantList", itemsSerialized);

            }

            return dependantProfileList;

        }

        private async void ProfileNameClicked(object obj)
        {
            // Navigates with the stored user id, or 0 when none is stored.
            await Shell.Current.GoToAsync($"ProfileDetailsPage?UserID={Preferences.Get("UserId", 0)}");
        }
        void FollowClicked(object obj)
        {
            // The command parameter is expected to be the tapped SfButton itself.
            SfButton button = obj as SfButton;
            // Toggles between the two labels; any other text is left unchanged.
            if (button.Text == "FOLLOW")
            {
                button.Text = "FOLLOWED";
            }
            else if (button.Text == "FOLLOWED")
            {
                button.Text = "FOLLOW";
            }
        }
        void MessageClicked(object obj)
        {
        }
        void AddConnectionClicked(object obj)
        {

        }
        void ImageClicked(object obj)
        {

        }
        void ProfileClicked(object obj)
        {
        }

        async void DependantClicked(object obj)
        {



            // The command parameter is expected to be the list view's ItemTappedEventArgs; taps
            // whose item is not a DependantModel return early.
            Syncfusion.ListView.XForms.ItemTappedEventArgs item = obj as Syncfusion.ListView.XForms.ItemTappedEventArgs;
            DependantModel dependantModel = item.ItemData as DependantModel;
            if (dependantModel == null) return;



            // The JSON is escaped so characters such as '&', '=' and '?' stay inside the single
            // "model" query value; serialisation runs on the thread pool.
            string jsonStr = await Task.Run(() => Uri.EscapeDataString(JsonConvert.SerializeObject(dependantModel)));

            await Shell.Current.GoToAsync($"DependantDetailsPage?model=" + jsonStr);


        }

        async void AddDependantClicked(object obj)
        {

            // Only MainMemberUserId is filled, so the add page receives an otherwise default model
            // tied to the current member.
            DependantModel dependantModel = new DependantModel();
            dependantModel.MainMemberUserId = Preferences.Get("UserId", 0);
            string jsonStr = await Task.Run(() => Uri.EscapeDataString(JsonConvert.SerializeObject(dependantModel)));
            await Shell.Current.GoToAsync($"DependantDetailsAddPage?model=" + jsonStr);
 

        }
        private async void EditImageClicked(object obj)
        {

            // The result is null when the user cancels, and then the current image is kept.
            var result = await MediaPicker.PickPhotoAsync(new MediaPickerOptions
            {
                Title = "Please pick a photo"
            });

            if (result != null)
            {
                var stream = await result.OpenReadAsync();
                // The whole file is read from FullPath and base64-encoded in memory.
                byte[] imagedata = File.ReadAllBytes(result.FullPath);
                string base64String = Convert.ToBase64String(imagedata);
                // Updates the bound image only; the "ImageString" preference read in the
                // constructor is not written here.
                this.ProfileBase64Image = base64String;
            }
        }

        private async void Button1_Clicked(object sender, System.EventArgs e)
        {
            var result = await MediaPicker.CapturePhotoAsync();
            if (result != null)
            {
                var stream = await result.OpenReadAsync();
            }
        }

       
    }
}
