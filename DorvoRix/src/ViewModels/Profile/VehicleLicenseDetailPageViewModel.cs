/*
 * Shows a vehicle licence passed in through Shell query navigation. The Content query value is
 * unescaped, stored and then parsed at once into a VehicleLicenseDTO, which is exposed through
 * License. The header image and the profile image are loaded the same way as on the profile
 * screen: the header from app settings, the profile image from Preferences. The per-field string
 * properties here are not filled from License by this code.
 */
using System;
using DorvoRix.Features.Settings;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;
using Newtonsoft.Json;
using Refit;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace DorvoRix.ViewModels.Profile
{
    /// <summary>
    /// QueryProperty routes the Shell query parameter named "Content" into the Content property, so
    /// its setter runs when the page is navigated to with that parameter.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [QueryProperty(nameof(Content), nameof(Content))]
    public class VehicleLicenseDetailPageViewModel : BaseViewModel
    {

        private string headerImagePath;
        private string profileBase64Image;
       
        /// <summary>
        /// Same defaults as the profile view model: a prefixed header path and the base64 image
        /// saved under "ImageString", or the DefaultSettings image when none is saved.
        /// </summary>
        public VehicleLicenseDetailPageViewModel()
        {
            HeaderImagePath = (App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"]);
            string defaultImage = DefaultSettings.DefaultProfileImage;
            ProfileBase64Image = Preferences.Get("ImageString", defaultImage);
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



        public string Content
        {
            get => content;
            set
            {
                // The incoming escaped value is compared with the stored unescaped text, so an
                // escaped payload such as "%7B%7D" never equals the stored "{}" and is parsed
                // again.
                if (string.Equals(content, value, StringComparison.Ordinal))
                    return;
                // Null becomes an empty string before unescaping; the unescaped text is what gets
                // stored.
                content = Uri.UnescapeDataString(value ?? string.Empty);
                OnPropertyChanged();
                // Each new value is parsed straight away. An empty or "null" payload makes parsedLicense
                // null, so reading its fields throws from inside this setter.
                loadContent(content);
            }
        }



        /// <summary>
        /// Public field backing License; a write to it directly raises no change notification.
        /// </summary>
        public VehicleLicenseDTO license;

        public VehicleLicenseDTO License
        {
            get => license;
            set => SetProperty(ref license, value);
        }

        /// <summary>
        /// Backing fields for the per-field properties below; loadContent fills only License, so
        /// these stay null unless set elsewhere.
        /// </summary>
        private string licenceNumber;
        private string controlNumber;
        private string registerNumber;
        private string vehicleDescription;
        private string seriesName;
        private string vehicleColour;
        private string vinNumber;
        private string engineNumber;


        public string LicenceNumber
        {
            get => licenceNumber;
            set
            {
                if (string.Equals(licenceNumber, value, StringComparison.Ordinal))
                    return;
                licenceNumber = value;
                OnPropertyChanged();
            }
        }
        public string ControlNumber
        {
            get => controlNumber;
            set
            {
                if (string.Equals(controlNumber, value, StringComparison.Ordinal))
                    return;
                controlNumber = value;
                OnPropertyChanged();
            }
        }
        public string RegisterNumber
        {
            get => registerNumber;
            set
            {
                if (string.Equals(registerNumber, value, StringComparison.Ordinal))
                    return;
                registerNumber = value;
                OnPropertyChanged();
            }
        }
        public string VehicleDescription
        {
            get => vehicleDescription;
            set
            {
                if (string.Equals(vehicleDescription, value, StringComparison.Ordinal))
                    return;
                vehicleDescription = value;
                OnPropertyChanged();
            }
        }
        public string SeriesName
        {
            get => seriesName;
            set
            {
                if (string.Equals(seriesName, value, StringComparison.Ordinal))
                    return;
                seriesName = value;
                OnPropertyChanged();
            }
        }

 
        public string VehicleColour
        {
            get => vehicleColour;
            set
            {
                if (string.Equals(vehicleColour, value, StringComparison.Ordinal))
                    return;
                vehicleColour = value;
                OnPropertyChanged();
            }
        }
        public string VinNumber
        {
            get => vinNumber;
            set
            {
                if (string.Equals(vinNumber, value, StringComparison.Ordinal))
                    return;
                vinNumber = value;
                OnPropertyChanged();
            }
        }
        public string EngineNumber
        {
            get => engineNumber;
            set
            {
                if (string.Equals(engineNumber, value, StringComparison.Ordinal))
                    return;
                engineNumber = value;
                OnPropertyChanged();
            }
        }



        /// <summary>
        /// Starts as an empty string, so the first non-empty query value always differs from it and
        /// passes the setter's check.
        /// </summary>
        string content = "";



        /// <summary>
        /// Deserialises the unescaped JSON and assigns a fresh VehicleLicenseDTO through
        /// SetProperty, so bindings on License see a new instance.
        /// </summary>
        private void loadContent(string licenseJson)
        {

            VehicleLicenseDTO parsedLicense = JsonConvert.DeserializeObject<VehicleLicenseDTO>(licenseJson);
            // Copies eight fields one by one; any other fields of the parsed DTO are not carried
            // into License.
            License = new VehicleLicenseDTO
            {
            ControlNumber = parsedLicense.ControlNumber,
            LicenceNumber = parsedLicense.LicenceNumber,
            RegisterNumber = parsedLicense.RegisterNumber,
            VehicleDescription = parsedLicense.VehicleDescription,
            SeriesName = parsedLicense.SeriesName,
            VehicleColour = parsedLicense.VehicleColour,
            VinNumber = parsedLicense.VinNumber,
            EngineNumber = parsedLicense.EngineNumber

        };

        }


    }


}
