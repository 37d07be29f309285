/*
 * Holds a member's full personal profile as string fields: identity, contact numbers, medical aid,
 * addresses, two emergency contacts, work details, home coordinates, an image and a policy number.
 * Every property has matching AliasAs and JsonProperty names, so Refit form encoding and
 * Newtonsoft JSON use the same key. All keys are camelCase except full_name. They differ from
 * MemberUpdateDTO's keys for the same kind of data, such as medicalAidName against medaidname, so
 * mapping between the two classes is done by hand.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class PersonalInfoDTO
    {
        /// <summary>
        /// ServerID comes from the serverID key and is a separate value from IdNumber, which holds
        /// the idNumber value.
        /// </summary>
        [AliasAs("serverID")]
        [JsonProperty(PropertyName = "serverID")]
        public string ServerID { get; set; }

        [AliasAs("name")]
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [AliasAs("surname")]
        [JsonProperty(PropertyName = "surname")]
        public string Surname { get; set; }

        /// <summary>
        /// full_name is the only snake_case key in this class; FullName is stored as received and
        /// is not built from Name and Surname here.
        /// </summary>
        [AliasAs("full_name")]
        [JsonProperty(PropertyName = "full_name")]
        public string FullName { get; set; }

        [AliasAs("idNumber")]
        [JsonProperty(PropertyName = "idNumber")]
        public string IdNumber { get; set; }

        [AliasAs("emailAddress")]
        [JsonProperty(PropertyName = "emailAddress")]
        public string EmailAddress { get; set; }

        [AliasAs("language")]
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        [AliasAs("gender")]
        [JsonProperty(PropertyName = "gender")]
        public string Gender { get; set; }

        [AliasAs("idType")]
        [JsonProperty(PropertyName = "idType")]
        public string IdType { get; set; }

        /// <summary>
        /// Kept as text, so the date format is whatever the server or the caller supplies.
        /// </summary>
        [AliasAs("dateOfBirth")]
        [JsonProperty(PropertyName = "dateOfBirth")]
        public string DateOfBirth { get; set; }

        [AliasAs("mobilePhoneNumber")]
        [JsonProperty(PropertyName = "mobilePhoneNumber")]
        public string MobilePhoneNumber { get; set; }

        [AliasAs("homePhoneNumber")]
        [JsonProperty(PropertyName = "homePhoneNumber")]
        public string HomePhoneNumber { get; set; }

        [AliasAs("workPhoneNumber")]
        [JsonProperty(PropertyName = "workPhoneNumber")]
        public string WorkPhoneNumber { get; set; }

        /// <summary>
        /// The medical aid name, number and scheme come as three separate strings.
        /// </summary>
        [AliasAs("medicalAidName")]
        [JsonProperty(PropertyName = "medicalAidName")]
        public string MedicalAidName { get; set; }

        [AliasAs("medicalAidNumber")]
        [JsonProperty(PropertyName = "medicalAidNumber")]
        public string MedicalAidNumber { get; set; }

        [AliasAs("medicalAidScheme")]
        [JsonProperty(PropertyName = "medicalAidScheme")]
        public string MedicalAidScheme { get; set; }

        [AliasAs("homeAddress")]
        [JsonProperty(PropertyName = "homeAddress")]
        public string HomeAddress { get; set; }

        [AliasAs("workAddress")]
        [JsonProperty(PropertyName = "workAddress")]
        public string WorkAddress { get; set; }

        /// <summary>
        /// Contacts pair by suffix: EmergencyContactName1 goes with EmergencyContactNumber1, and
        /// likewise for 2.
        /// </summary>
        [AliasAs("emergencyContactName1")]
        [JsonProperty(PropertyName = "emergencyContactName1")]
        public string EmergencyContactName1 { get; set; }

        [AliasAs("emergencyContactNumber1")]
        [JsonProperty(PropertyName = "emergencyContactNumber1")]
        public string EmergencyContactNumber1 { get; set; }

        [AliasAs("emergencyContactName2")]
        [JsonProperty(PropertyName = "emergencyContactName2")]
        public string EmergencyContactName2 { get; set; }

        [AliasAs("emergencyContactNumber2")]
        [JsonProperty(PropertyName = "emergencyContactNumber2")]
        public string EmergencyContactNumber2 { get; set; }

        [AliasAs("occupation")]
        [JsonProperty(PropertyName = "occupation")]
        public string Occupation { get; set; }

        [AliasAs("businessName")]
        [JsonProperty(PropertyName = "businessName")]
        public string BusinessName { get; set; }

        [AliasAs("vatNumber")]
        [JsonProperty(PropertyName = "vatNumber")]
        public string VatNumber { get; set; }

        [AliasAs("bloodType")]
        [JsonProperty(PropertyName = "bloodType")]
        public string BloodType { get; set; }

        [AliasAs("bloodDonorNumber")]
        [JsonProperty(PropertyName = "bloodDonorNumber")]
        public string BloodDonorNumber { get; set; }

        [AliasAs("allergies")]
        [JsonProperty(PropertyName = "allergies")]
        public string Allergies { get; set; }

        /// <summary>
        /// The coordinates travel as strings, so code that needs numbers must parse them itself.
        /// </summary>
        [AliasAs("homeLatitude")]
        [JsonProperty(PropertyName = "homeLatitude")]
        public string HomeLatitude { get; set; }

        [AliasAs("homeLongitude")]
        [JsonProperty(PropertyName = "homeLongitude")]
        public string HomeLongitude { get; set; }

        /// <summary>
        /// The image travels inside this object as a single string field.
        /// </summary>
        [AliasAs("imageString")]
        [JsonProperty(PropertyName = "imageString")]
        public string ImageString { get; set; }

        /// <summary>
        /// PolicyNumber also appears in PolicyInformationDTO under the same policyNumber key.
        /// </summary>
        [AliasAs("policyNumber")]
        [JsonProperty(PropertyName = "policyNumber")]
        public string PolicyNumber { get; set; }

        /// <summary>
        /// AlternateNumber is a separate field from the mobile, home and work numbers above.
        /// </summary>
        [AliasAs("alternateNumber")]
        [JsonProperty(PropertyName = "alternateNumber")]
        public string AlternateNumber { get; set; }
    }
}
