/*
 * Models a list of driver's licence records: DriverLicensesList wraps a driverLcenses array of
 * DriversLicenseDTO. Each record has integer IDs, personal details, validity dates, PDP fields, up
 * to three vehicle classes and a photo string. Every field except the IDs stays as text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class DriverLicensesList
    {
        /// <summary>
        /// The list starts empty, so code that loops over DriverLcenses on a new object, or after a
        /// payload with no key, sees zero items instead of null.
        /// </summary>
        public DriverLicensesList()
        {
            DriverLcenses = new List<DriversLicenseDTO>();
        }

        [AliasAs("driverLcenses")]
        [JsonProperty(PropertyName = "driverLcenses")]
        public List<DriversLicenseDTO> DriverLcenses { get; set; }
    }

    public class DriversLicenseDTO
    {
        /// <summary>
        /// These IDs are ints, unlike the string IDs in DependantDTO. A missing key leaves 0, and a
        /// value Newtonsoft cannot read as an integer makes deserialization throw.
        /// </summary>
        [AliasAs("haloDriversLicenceID")]
        [JsonProperty(PropertyName = "haloDriversLicenceID")]
        public int HaloDriversLicenceID { get; set; }

        [AliasAs("haloMemberID")]
        [JsonProperty(PropertyName = "haloMemberID")]
        public int HaloMemberID { get; set; }

        [AliasAs("haloDependantID")]
        [JsonProperty(PropertyName = "haloDependantID")]
        public int HaloDependantID { get; set; }

        [AliasAs("iDNumber")]
        [JsonProperty(PropertyName = "iDNumber")]
        public string IDNumber { get; set; }

        [AliasAs("surname")]
        [JsonProperty(PropertyName = "surname")]
        public string Surname { get; set; }

        [AliasAs("initials")]
        [JsonProperty(PropertyName = "initials")]
        public string Initials { get; set; }

        [AliasAs("gender")]
        [JsonProperty(PropertyName = "gender")]
        public string Gender { get; set; }

        /// <summary>
        /// There is only one restrictions field here; despite its number suffix, it has no second
        /// slot.
        /// </summary>
        [AliasAs("driverRestrictions1")]
        [JsonProperty(PropertyName = "driverRestrictions1")]
        public string DriverRestrictions1 { get; set; }

        /// <summary>
        /// Birth, validity and issue dates are all strings, so comparing ValidTo with today's date
        /// needs parsing first.
        /// </summary>
        [AliasAs("dateOfBirth")]
        [JsonProperty(PropertyName = "dateOfBirth")]
        public string DateOfBirth { get; set; }

        [AliasAs("certificateNumber")]
        [JsonProperty(PropertyName = "certificateNumber")]
        public string CertificateNumber { get; set; }

        [AliasAs("countryOfIssue")]
        [JsonProperty(PropertyName = "countryOfIssue")]
        public string CountryOfIssue { get; set; }

        [AliasAs("issueNumber")]
        [JsonProperty(PropertyName = "issueNumber")]
        public string IssueNumber { get; set; }

        [AliasAs("validFrom")]
        [JsonProperty(PropertyName = "validFrom")]
        public string ValidFrom { get; set; }

        [AliasAs("validTo")]
        [JsonProperty(PropertyName = "validTo")]
        public string ValidTo { get; set; }

        [AliasAs("pDPCategory")]
        [JsonProperty(PropertyName = "pDPCategory")]
        public string PDPCategory { get; set; }

        [AliasAs("pDPValidTo")]
        [JsonProperty(PropertyName = "pDPValidTo")]
        public string PDPValidTo { get; set; }

        /// <summary>
        /// Each class number has three fields that share a suffix: code, restrictions and first
        /// issue date. Only classes 1 to 3 are defined, so any further class data in a payload has
        /// no property to land in, and Newtonsoft skips it by default.
        /// </summary>
        [AliasAs("class1VehicleCode")]
        [JsonProperty(PropertyName = "class1VehicleCode")]
        public string Class1VehicleCode { get; set; }

        [AliasAs("class1VehicleRestrictions")]
        [JsonProperty(PropertyName = "class1VehicleRestrictions")]
        public string Class1VehicleRestrictions { get; set; }

        [AliasAs("class1FirstIssueDate")]
        [JsonProperty(PropertyName = "class1FirstIssueDate")]
        public string Class1FirstIssueDate { get; set; }

        [AliasAs("class2VehicleCode")]
        [JsonProperty(PropertyName = "class2VehicleCode")]
        public string Class2VehicleCode { get; set; }

        [AliasAs("class2VehicleRestrictions")]
        [JsonProperty(PropertyName = "class2VehicleRestrictions")]
        public string Class2VehicleRestrictions { get; set; }

        [AliasAs("class2FirstIssueDate")]
        [JsonProperty(PropertyName = "class2FirstIssueDate")]
        public string Class2FirstIssueDate { get; set; }

        [AliasAs("class3VehicleCode")]
        [JsonProperty(PropertyName = "class3VehicleCode")]
        public string Class3VehicleCode { get; set; }

        [AliasAs("class3VehicleRestrictions")]
        [JsonProperty(PropertyName = "class3VehicleRestrictions")]
        public string Class3VehicleRestrictions { get; set; }

        [AliasAs("class3FirstIssueDate")]
        [JsonProperty(PropertyName = "class3FirstIssueDate")]
        public string Class3FirstIssueDate { get; set; }


        /// <summary>
        /// The photo is held as a string, like DependantDTO.ImageString, not as bytes.
        /// </summary>
        [AliasAs("licencePhoto")]
        [JsonProperty(PropertyName = "licencePhoto")]
        public string LicencePhoto { get; set; }
    }

}
