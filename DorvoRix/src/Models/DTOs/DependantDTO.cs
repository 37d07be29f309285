/*
 * Describes a dependant's full profile: identity, phone numbers, medaid fields, two named
 * contacts, home coordinates and an image. Every field is a string, so nothing is parsed or
 * validated here. Compared with DependantUpdateDTO it adds serverID, full_name, the coordinates
 * and imageString, and it lacks clientID, tmpIndex and vatnumber. Shared keys match exactly, but
 * some C# names differ in case, such as EmailAddress here and Emailaddress there.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class DependantDTO
    {
        /// <summary>
        /// ServerID and MemberID are separate keys and nothing here links them. The update shape
        /// sends memberID without serverID.
        /// </summary>
        [AliasAs("serverID")]
        [JsonProperty(PropertyName = "serverID")]
        public string ServerID { get; set; }

        [AliasAs("memberID")]
        [JsonProperty(PropertyName = "memberID")]
        public string MemberID { get; set; }

        [AliasAs("relationship")]
        [JsonProperty(PropertyName = "relationship")]
        public string Relationship { get; set; }

        [AliasAs("name")]
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [AliasAs("surname")]
        [JsonProperty(PropertyName = "surname")]
        public string Surname { get; set; }

        /// <summary>
        /// full_name arrives next to name and surname but is not derived from them here. Changing
        /// Name or Surname leaves FullName as it was until new data is read.
        /// </summary>
        [AliasAs("full_name")]
        [JsonProperty(PropertyName = "full_name")]
        public string FullName { get; set; }

        [AliasAs("idnumber")]
        [JsonProperty(PropertyName = "idnumber")]
        public string IdNumber { get; set; }

        [AliasAs("emailaddress")]
        [JsonProperty(PropertyName = "emailaddress")]
        public string EmailAddress { get; set; }

        [AliasAs("language")]
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        [AliasAs("gender")]
        [JsonProperty(PropertyName = "gender")]
        public string Gender { get; set; }

        [AliasAs("idtype")]
        [JsonProperty(PropertyName = "idtype")]
        public string Idtype { get; set; }

        /// <summary>
        /// Dates stay as raw strings: whatever format the payload uses is passed through, and
        /// callers must parse it themselves.
        /// </summary>
        [AliasAs("dateofbirth")]
        [JsonProperty(PropertyName = "dateofbirth")]
        public string Dateofbirth { get; set; }

        [AliasAs("cellphone")]
        [JsonProperty(PropertyName = "cellphone")]
        public string Cellphone { get; set; }

        [AliasAs("homephone")]
        [JsonProperty(PropertyName = "homephone")]
        public string Homephone { get; set; }

        [AliasAs("workphone")]
        [JsonProperty(PropertyName = "workphone")]
        public string Workphone { get; set; }

        [AliasAs("medaidname")]
        [JsonProperty(PropertyName = "medaidname")]
        public string Medaidname { get; set; }

        [AliasAs("medaidnumber")]
        [JsonProperty(PropertyName = "medaidnumber")]
        public string Medaidnumber { get; set; }

        [AliasAs("medaidscheme")]
        [JsonProperty(PropertyName = "medaidscheme")]
        public string Medaidscheme { get; set; }

        [AliasAs("homeaddress")]
        [JsonProperty(PropertyName = "homeaddress")]
        public string Homeaddress { get; set; }

        [AliasAs("workaddress")]
        [JsonProperty(PropertyName = "workaddress")]
        public string Workaddress { get; set; }

        /// <summary>
        /// The contact fields pair by their number suffix: contactname1 goes with contactnumber1,
        /// and contactname2 with contactnumber2.
        /// </summary>
        [AliasAs("contactname1")]
        [JsonProperty(PropertyName = "contactname1")]
        public string Contactname1 { get; set; }

        [AliasAs("contactnumber1")]
        [JsonProperty(PropertyName = "contactnumber1")]
        public string Contactnumber1 { get; set; }

        [AliasAs("contactname2")]
        [JsonProperty(PropertyName = "contactname2")]
        public string Contactname2 { get; set; }

        [AliasAs("contactnumber2")]
        [JsonProperty(PropertyName = "contactnumber2")]
        public string Contactnumber2 { get; set; }

        [AliasAs("occupation")]
        [JsonProperty(PropertyName = "occupation")]
        public string Occupation { get; set; }

        [AliasAs("businessname")]
        [JsonProperty(PropertyName = "businessname")]
        public string Businessname { get; set; }

        [AliasAs("bloodtype")]
        [JsonProperty(PropertyName = "bloodtype")]
        public string Bloodtype { get; set; }

        [AliasAs("donornumber")]
        [JsonProperty(PropertyName = "donornumber")]
        public string Donornumber { get; set; }

        [AliasAs("allergies")]
        [JsonProperty(PropertyName = "allergies")]
        public string Allergies { get; set; }

        /// <summary>
        /// Coordinates are strings, so an empty or non-numeric value deserializes without error and
        /// only fails when a caller converts it.
        /// </summary>
        [AliasAs("homelatitude")]
        [JsonProperty(PropertyName = "homelatitude")]
        public string Homelatitude { get; set; }

        /// <summary>
        /// Newtonsoft and Refit match on the JSON key text. The C# property can be renamed freely,
        /// but the string must stay exactly as written, spelling included.
        /// </summary>
        [AliasAs("homelLongitude")]
        [JsonProperty(PropertyName = "homelLongitude")]
        public string HomelLongitude { get; set; }

        /// <summary>
        /// The image is held as text in the same object, unlike DocumentScanModel_byteArray, which
        /// holds image data as bytes.
        /// </summary>
        [AliasAs("imageString")]
        [JsonProperty(PropertyName = "imageString")]
        public string ImageString { get; set; }
    }
}
