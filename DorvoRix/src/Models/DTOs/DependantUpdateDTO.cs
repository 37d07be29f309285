/*
 * Holds a flat set of dependant fields, all strings. It has clientID, tmpIndex and vatnumber,
 * which DependantDTO lacks, and it omits that type's serverID, full_name, coordinates and image.
 * Shared fields use the same JSON keys as DependantDTO, so copying between the two must go by key,
 * because several C# names differ: Emailaddress and BusinessName here against EmailAddress and
 * Businessname there.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class DependantUpdateDTO
    {
        /// <summary>
        /// memberID is the only identifier shared with DependantDTO; clientID and tmpIndex exist
        /// only in this shape.
        /// </summary>
        [AliasAs("memberID")]
        [JsonProperty(PropertyName = "memberID")]
        public string MemberID { get; set; }

        [AliasAs("clientID")]
        [JsonProperty(PropertyName = "clientID")]
        public string ClientID { get; set; }

        /// <summary>
        /// tmpIndex is a string, not a number, so whatever the caller sets is sent as text with no
        /// range check.
        /// </summary>
        [AliasAs("tmpIndex")]
        [JsonProperty(PropertyName = "tmpIndex")]
        public string TmpIndex { get; set; }

        [AliasAs("relationship")]
        [JsonProperty(PropertyName = "relationship")]
        public string Relationship { get; set; }

        [AliasAs("name")]
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [AliasAs("surname")]
        [JsonProperty(PropertyName = "surname")]
        public string Surname { get; set; }

        [AliasAs("cellphone")]
        [JsonProperty(PropertyName = "cellphone")]
        public string Cellphone { get; set; }

        [AliasAs("workphone")]
        [JsonProperty(PropertyName = "workphone")]
        public string Workphone { get; set; }

        [AliasAs("homephone")]
        [JsonProperty(PropertyName = "homephone")]
        public string Homephone { get; set; }

        /// <summary>
        /// Date of birth is sent exactly as the caller formats it; nothing here converts or checks
        /// it.
        /// </summary>
        [AliasAs("dateofbirth")]
        [JsonProperty(PropertyName = "dateofbirth")]
        public string Dateofbirth { get; set; }

        /// <summary>
        /// The key emailaddress matches DependantDTO, but the property there is spelled
        /// EmailAddress, so copying by property name would miss this pair.
        /// </summary>
        [AliasAs("emailaddress")]
        [JsonProperty(PropertyName = "emailaddress")]
        public string Emailaddress { get; set; }

        [AliasAs("occupation")]
        [JsonProperty(PropertyName = "occupation")]
        public string Occupation { get; set; }

        [AliasAs("businessname")]
        [JsonProperty(PropertyName = "businessname")]
        public string BusinessName { get; set; }

        [AliasAs("idnumber")]
        [JsonProperty(PropertyName = "idnumber")]
        public string IdNumber { get; set; }

        [AliasAs("idtype")]
        [JsonProperty(PropertyName = "idtype")]
        public string Idtype { get; set; }

        [AliasAs("gender")]
        [JsonProperty(PropertyName = "gender")]
        public string Gender { get; set; }

        [AliasAs("language")]
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        [AliasAs("medaidname")]
        [JsonProperty(PropertyName = "medaidname")]
        public string Medaidname { get; set; }

        [AliasAs("medaidnumber")]
        [JsonProperty(PropertyName = "medaidnumber")]
        public string Medaidnumber { get; set; }

        [AliasAs("medaidscheme")]
        [JsonProperty(PropertyName = "medaidscheme")]
        public string Medaidscheme { get; set; }

        [AliasAs("bloodtype")]
        [JsonProperty(PropertyName = "bloodtype")]
        public string Bloodtype { get; set; }

        [AliasAs("donornumber")]
        [JsonProperty(PropertyName = "donornumber")]
        public string Donornumber { get; set; }

        [AliasAs("allergies")]
        [JsonProperty(PropertyName = "allergies")]
        public string Allergies { get; set; }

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

        [AliasAs("homeaddress")]
        [JsonProperty(PropertyName = "homeaddress")]
        public string Homeaddress { get; set; }

        [AliasAs("workaddress")]
        [JsonProperty(PropertyName = "workaddress")]
        public string Workaddress { get; set; }

        /// <summary>
        /// vatnumber has no counterpart in DependantDTO, so copying data out of that type cannot
        /// fill it.
        /// </summary>
        [AliasAs("vatnumber")]
        [JsonProperty(PropertyName = "vatnumber")]
        public string Vatnumber { get; set; }

    }
}
