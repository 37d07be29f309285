/*
 * Backs a driver's licence detail page. The licence arrives as a JSON string through the
 * navigation query value Content. Its setter percent-decodes the text, raises a change for Content
 * and passes the text to loadContent. loadContent deserializes the JSON into a DriversLicenseDTO
 * and publishes a copy through License. The constructor sets the header image URL and profile
 * image first, because the object must exist before any query value can be applied to it. Every
 * setter returns early on an unchanged value, so change notifications fire only when something
 * actually changes.
 */
using DorvoRix.Features.Settings;
using DorvoRix.Models.DTOs;
using Newtonsoft.Json;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Profile
{
    /// <summary>
    /// The linker keeps every member, because bindings and the QueryProperty attribute look members
    /// up by name through reflection, and a stripped setter would silently never be called.
    /// </summary>
    [Preserve(AllMembers = true)]
    [QueryProperty(nameof(Content), nameof(Content))]
    public class DriversLicenseDetailPageViewModel : BaseViewModel
    {
        #region Fields
        private string headerImagePath;
        private string profileBase64Image;

        /// <summary>
        /// Starts as an empty string rather than null. The Content setter compares incoming values
        /// against this stored text.
        /// </summary>
        private string content = "";
        /// <summary>
        /// Public, so code can write the licence here directly. A direct write bypasses the License
        /// setter and raises no change notification.
        /// </summary>
        public DriversLicenseDTO license;

        /// <summary>
        /// These identifiers and the strings below back properties that follow one pattern:
        /// compare, store, then notify. Strings are compared with ordinal equality, so two nulls
        /// count as equal but null and an empty string do not.
        /// </summary>
        private int haloDriversLicenceID;
        private int haloMemberID;
        private int haloDependantID;

        private string iDNumber;
        private string surname;
        private string initials;
        private string gender;
        private string driverRestrictions1;
        private string dateOfBirth;
        private string certificateNumber;
        private string countryOfIssue;
        private string issueNumber;
        private string validFrom;
        private string validTo;
        private string pDPCategory;
        private string pDPValidTo;
        private string class1VehicleCode;
        private string class1VehicleRestrictions;
        private string class1FirstIssueDate;

        private string class2VehicleCode;
        private string class2VehicleRestrictions;
        private string class2FirstIssueDate;

        private string class3VehicleCode;
        private string class3VehicleRestrictions;
        private string class3FirstIssueDate;
        #endregion

        #region Constructors                     
        /// <summary>
        /// Runs before any query property is applied, so the header and profile image are ready
        /// even when no Content is ever supplied.
        /// </summary>
        public DriversLicenseDetailPageViewModel()
        {
           
            // Plain concatenation with no separator added, so the setting's value is appended
            // exactly as stored to App.BaseImageUrl.
            HeaderImagePath = $"{App.BaseImageUrl}{AppSettingsManager.Settings["HeaderBackgroundVisualElement"]}";
            var defaultImage = DefaultSettings.DefaultProfileImage;
            // Preferences.Get returns the stored "ImageString" value, or
            // DefaultSettings.DefaultProfileImage when the key has never been saved.
            ProfileBase64Image = Preferences.Get("ImageString", defaultImage);
        }

        #endregion

        #region Properties
        public string HeaderImagePath
        {
            get => headerImagePath;
            set
            {
                // Ordinal comparison means a value differing only in case still counts as a change
                // and raises a notification.
                if (string.Equals(headerImagePath, value, StringComparison.Ordinal))
                    return;

                headerImagePath = value;
                OnPropertyChanged(nameof(HeaderImagePath));
            }
        }
        public string ProfileBase64Image
        {
            get => profileBase64Image;
            set
            {
                if (string.Equals(profileBase64Image, value, StringComparison.Ordinal))
                    return;

                profileBase64Image = value;
                OnPropertyChanged(nameof(ProfileBase64Image));
            }
        }

        /// <summary>
        /// Entry point for the licence data. Setting this property is what triggers parsing, so the
        /// License property stays empty until a value is assigned here.
        /// </summary>
        public string Content
        {
            get => content;
            set
            {
                // The incoming raw value is compared with the stored text, which has already been
                // decoded. So re-sending the same escaped string is not caught here and causes the
                // JSON to be parsed again.
                if (string.Equals(content, value, StringComparison.Ordinal))
                    return;
                // Percent-escapes are decoded, so a caller can escape the JSON to fit it in a
                // query string. For example, %7B%22Surname%22%3A%22X%22%7D becomes
                // {"Surname":"X"}. A null value is turned into an empty string before decoding.
                content = Uri.UnescapeDataString(value ?? string.Empty);
                OnPropertyChanged(nameof(Content));
                // Called after the change notification, so a handler for Content sees the new text
                // before License is replaced.
                loadContent(content);
            }
        }
        /// <summary>
        /// Holds the parsed licence that loadContent produces. Unlike the other properties, this
        /// one hands both the assignment and the change notification to SetProperty.
        /// </summary>
        public DriversLicenseDTO License
        {
            get => license;
            set
            {
                // Uses object.Equals, so whether two DTOs count as the same depends on
                // DriversLicenseDTO's own equality. Without an override of Equals, this is
                // reference equality, and each new copy from loadContent always passes through.
                if (Equals(license, value))
                    return;
                this.SetProperty(ref license, value);
            }
        }

        /// <summary>
        /// These three identifiers are compared by value, so setting a property to the number it
        /// already holds raises nothing.
        /// </summary>
        public int HaloDriversLicenceID
        {
            get => haloDriversLicenceID;
            set
            {
                if (haloDriversLicenceID == value)
                    return;
                haloDriversLicenceID = value;
                OnPropertyChanged(nameof(HaloDriversLicenceID));
            }
        }
        public int HaloMemberID
        {
            get => haloMemberID;
            set
            {
                if (haloMemberID == value)
                    return;
                haloMemberID = value;
                OnPropertyChanged(nameof(HaloMemberID));
            }
        }
        public int HaloDependantID
        {
            get => haloDependantID;
            set
            {
                if (haloDependantID == value)
                    return;
                haloDependantID = value;
                OnPropertyChanged(nameof(HaloDependantID));
            }
        }
        /// <summary>
        /// Uses the same ordinal early return as the other string properties. loadContent does not
        /// write to this property or its siblings below; it only replaces License.
        /// </summary>
        public string IDNumber
        {
            get => iDNumber;
            set
            {
                if (string.Equals(iDNumber, value, StringComparison.Ordinal))
                    return;
                iDNumber = value;
                OnPropertyChanged(nameof(IDNumber));
            }
        }
        public string Surname
        {
            get => surname;
            set
            {
                if (string.Equals(surname, value, StringComparison.Ordinal))
                    return;
                surname = value;
                OnPropertyChanged(nameof(Surname));
            }
        }
        public string Initials
        {
            get => initials;
            set
            {
                if (string.Equals(initials, value, StringComparison.Ordinal))
                    return;
                initials = value;
                OnPropertyChanged(nameof(Initials));
            }
        }
        public string Gender
        {
            get => gender;
            set
            {
                if (string.Equals(gender, value, StringComparison.Ordinal))
                    return;
                gender = value;
                OnPropertyChanged(nameof(Gender));
            }
        }
        public string DriverRestrictions1
        {
            get => driverRestrictions1;
            set
            {
                if (string.Equals(driverRestrictions1, value, StringComparison.Ordinal))
                    return;
                driverRestrictions1 = value;
                OnPropertyChanged(nameof(DriverRestrictions1));
            }
        }
        public string DateOfBirth
        {
            get => dateOfBirth;
            set
            {
                if (string.Equals(dateOfBirth, value, StringComparison.Ordinal))
                    return;
                dateOfBirth = value;
                OnPropertyChanged(nameof(DateOfBirth));
            }
        }
        public string CertificateNumber
        {
            get => certificateNumber;
            set
            {
                if (string.Equals(certificateNumber, value, StringComparison.Ordinal))
                    return;
                certificateNumber = value;
                OnPropertyChanged(nameof(CertificateNumber));
            }
        }
        public string CountryOfIssue
        {
            get => countryOfIssue;
            set
            {
                if (string.Equals(countryOfIssue, value, StringComparison.Ordinal))
                    return;
                countryOfIssue = value;
                OnPropertyChanged(nameof(CountryOfIssue));
            }
        }
        public string IssueNumber
        {
            get => issueNumber;
            set
            {
                if (string.Equals(issueNumber, value, StringComparison.Ordinal))
                    return;
                issueNumber = value;
                OnPropertyChanged(nameof(IssueNumber));
            }
        }
        public string ValidFrom
        {
            get => validFrom;
            set
            {
                if (string.Equals(validFrom, value, StringComparison.Ordinal))
                    return;
                validFrom = value;
                OnPropertyChanged(nameof(ValidFrom));
            }
        }
        public string ValidTo
        {
            get => validTo;
            set
            {
                if (string.Equals(validTo, value, StringComparison.Ordinal))
                    return;
                validTo = value;
                OnPropertyChanged(nameof(ValidTo));
            }
        }
        public string PDPCategory
        {
            get => pDPCategory;
            set
            {
                if (string.Equals(pDPCategory, value, StringComparison.Ordinal))
                    return;
                pDPCategory = value;
                OnPropertyChanged(nameof(PDPCategory));
            }
        }
        public string PDPValidTo
        {
            get => pDPValidTo;
            set
            {
                if (string.Equals(pDPValidTo, value, StringComparison.Ordinal))
                    return;
                pDPValidTo = value;
                OnPropertyChanged(nameof(PDPValidTo));
            }
        }
        /// <summary>
        /// The three vehicle classes each have their own set of code, restrictions and first-issue
        /// date properties, which match the Class1, Class2 and Class3 members that loadContent
        /// copies.
        /// </summary>
        public string Class1VehicleCode
        {
            get => class1VehicleCode;
            set
            {
                if (string.Equals(class1VehicleCode, value, StringComparison.Ordinal))
                    return;
                class1VehicleCode = value;
                OnPropertyChanged(nameof(Class1VehicleCode));
            }
        }
        public string Class1VehicleRestrictions
        {
            get => class1VehicleRestrictions;
            set
            {
                if (string.Equals(class1VehicleRestrictions, value, StringComparison.Ordinal))
                    return;
                class1VehicleRestrictions = value;
                OnPropertyChanged(nameof(Class1VehicleRestrictions));
            }
        }
        public string Class1FirstIssueDate
        {
            get => class1FirstIssueDate;
            set
            {
                if (string.Equals(class1FirstIssueDate, value, StringComparison.Ordinal))
                    return;
                class1FirstIssueDate = value;
                OnPropertyChanged(nameof(Class1FirstIssueDate));
            }

        }
        public string Class2VehicleCode
        {
            get => class2VehicleCode;
            set
            {
                if (string.Equals(class2VehicleCode, value, StringComparison.Ordinal))
                    return;
                class2VehicleCode = value;
                OnPropertyChanged(nameof(Class2VehicleCode));
            }
        }
        public string Class2VehicleRestrictions
        {
            get => class2VehicleRestrictions;
            set
            {
                if (string.Equals(class2VehicleRestrictions, value, StringComparison.Ordinal))
                    return;
                class2VehicleRestrictions = value;
                OnPropertyChanged(nameof(Class2VehicleRestrictions));
            }


        }
        public string Class2FirstIssueDate
        {
            get => class2FirstIssueDate;
            set
            {
                if (string.Equals(class2FirstIssueDate, value, StringComparison.Ordinal))
                    return;
                class2FirstIssueDate = value;
                OnPropertyChanged(nameof(Class2FirstIssueDate));
            }

        }
        public string Class3VehicleCode
        {
            get => class3VehicleCode;
            set
            {
                if (string.Equals(class3VehicleCode, value, StringComparison.Ordinal))
                    return;
                class3VehicleCode = value;
                OnPropertyChanged(nameof(Class3VehicleCode));
            }
        }
        public string Class3VehicleRestrictions
        {
            get => class3VehicleRestrictions;
            set
            {
                if (string.Equals(class3VehicleRestrictions, value, StringComparison.Ordinal))
                    return;
                class3VehicleRestrictions = value;
                OnPropertyChanged(nameof(Class3VehicleRestrictions));
            }


        }
        public string Class3FirstIssueDate
        {
            get => class3FirstIssueDate;
            set
            {
                if (string.Equals(class3FirstIssueDate, value, StringComparison.Ordinal))
                    return;
                class3FirstIssueDate = value;
                OnPropertyChanged(nameof(Class3FirstIssueDate));
            }

        }
        #endregion

        #region Methods
        /// <summary>
        /// Takes the decoded JSON text from the Content setter and publishes it as a fresh
        /// DriversLicenseDTO through License.
        /// </summary>
        private void loadContent(string licenseJson)
        {
            // Newtonsoft maps JSON keys onto the DTO's members. Keys not present in the JSON keep
            // whatever defaults DriversLicenseDTO gives them, so {"Surname":"X"} yields a licence
            // whose Surname is X and whose other members are left at their defaults. Malformed
            // JSON makes Newtonsoft throw, and that exception propagates out of the Content
            // setter.
            var parsedLicense = JsonConvert.DeserializeObject<DriversLicenseDTO>(licenseJson);
            // Fields are copied one by one into a new DTO, so a field added to DriversLicenseDTO
            // is dropped here unless it is also added to this list. Assigned through the property
            // rather than the field so that bindings on License are told of the new value.
            License = new DriversLicenseDTO()
            {
                HaloDriversLicenceID = parsedLicense.HaloDriversLicenceID,
                HaloMemberID = parsedLicense.HaloMemberID,
                HaloDependantID = parsedLicense.HaloDependantID,
                IDNumber= parsedLicense.IDNumber,
                Surname = parsedLicense.Surname,
                Initials= parsedLicense.Initials,
                Gender = parsedLicense.Gender,
                DriverRestrictions1 = parsedLicense.DriverRestrictions1,
                DateOfBirth = parsedLicense.DateOfBirth,
                CertificateNumber = parsedLicense.CertificateNumber,
                CountryOfIssue = parsedLicense.CountryOfIssue,
                IssueNumber = parsedLicense.IssueNumber,
                ValidFrom = parsedLicense.ValidFrom,
                ValidTo = parsedLicense.ValidTo,
                PDPCategory = parsedLicense.PDPCategory,
                PDPValidTo = parsedLicense.PDPValidTo,
                Class1VehicleCode = parsedLicense.Class1VehicleCode,
                Class1VehicleRestrictions = parsedLicense.Class1VehicleRestrictions,
                Class1FirstIssueDate = parsedLicense.Class1FirstIssueDate,
                Class2VehicleCode = parsedLicense.Class2VehicleCode,
                Class2VehicleRestrictions = parsedLicense.Class2VehicleRestrictions,
                Class2FirstIssueDate = parsedLicense.Class2FirstIssueDate,
                Class3VehicleCode = parsedLicense.Class3VehicleCode,
                Class3VehicleRestrictions = parsedLicense.Class3VehicleRestrictions,
                Class3FirstIssueDate = parsedLicense.Class3FirstIssueDate,
                LicencePhoto = parsedLicense.LicencePhoto
            };
        }

        #endregion
    }
}
