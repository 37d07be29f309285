/*
 * Flat user record covering identity, contact, medical, emergency, business and location details.
 * All fields are strings apart from the integer id and the GenderSelection object, and the empty
 * constructor leaves every string null.
 */
using DorvoRix.Models.Common;
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.Profile
{
    [Preserve(AllMembers = true)]

    public class UserModel
    {
        public UserModel()
        {
        }
        public int UserId { get; set; }
        private string imagePath;
        /// <summary>
        /// Reading returns App.BaseImageUrl followed by the stored path: with base B and stored
        /// p.png it reads Bp.png, so assigning a read value back stores Bp.png and then reads
        /// BBp.png. A null stored path reads as B.
        /// </summary>
        public string ImagePath
        {
            get { return App.BaseImageUrl + imagePath; }
            set { imagePath = value; }
        }

        public GenderModel GenderSelection { get; set; }
        /// <summary>
        /// ServerID and MainMemberID are strings here, unlike the integer ids in DependantModel.
        /// </summary>
        public string ServerID { get; set; }
        public string MainMemberID { get; set; }
        public string Relationship { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string FullName { get; set; }
        public string IdNumber { get; set; }
        public string EmailAddress { get; set; }
        public string Language { get; set; }
        public string Gender { get; set; }
        public string IdType { get; set; }
        public string DateOfBirth { get; set; }
        public string MobilePhoneNumber { get; set; }
        public string HomePhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public string MedicalAidName { get; set; }
        public string MedicalAidNumber { get; set; }
        public string MedicalAidScheme { get; set; }
        public string HomeAddress { get; set; }
        public string WorkAddress { get; set; }
        public string EmergencyContactName1 { get; set; }
        public string EmergencyContactNumber1 { get; set; }
        public string EmergencyContactName2 { get; set; }
        public string EmergencyContactNumber2 { get; set; }
        public string Occupation { get; set; }
        public string BusinessName { get; set; }
        public string VatNumber { get; set; }
        public string BloodType { get; set; }
        public string BloodDonorNumber { get; set; }
        public string Allergies { get; set; }
        /// <summary>
        /// Coordinates are kept as text, so any numeric use must parse them first.
        /// </summary>
        public string HomeLatitude { get; set; }
        public string HomeLongitude { get; set; }
        /// <summary>
        /// Separate from ImagePath and not touched by its base-URL prefixing.
        /// </summary>
        public string ImageString { get; set; }
        public string PolicyNumber { get; set; }
        public string AlternateNumber { get; set; }

    }
}
