/*
 * Carries a member or dependant profile update as flat string fields. Each property has two names.
 * Refit uses AliasAs when the object is sent as a form-encoded body, and Newtonsoft uses
 * JsonProperty for a JSON body. In this class the two names match on every property, so either
 * transport sends the same key. Most keys are lowercase words run together, unlike the camelCase
 * keys PersonalInfoDTO uses for the same kinds of data, so copying between the two classes has to
 * be done field by field.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class MemberUpdateDTO
    {

        [AliasAs("memberID")]
        [JsonProperty(PropertyName = "memberID")]
        public string MemberID { get; set; }


        [AliasAs("clientID")]
        [JsonProperty(PropertyName = "clientID")]
        public string ClientID { get; set; }


        /// <summary>
        /// Sent as text like every field in this class, so any number must be converted by the
        /// caller before it is set.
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
        public string WorkPhone { get; set; }


        [AliasAs("homephone")]
        [JsonProperty(PropertyName = "homephone")]
        public string HomePhone { get; set; }


        /// <summary>
        /// The date of birth travels as plain text; nothing here enforces a format, so the caller
        /// decides how it is written.
        /// </summary>
        [AliasAs("dateofbirth")]
        [JsonProperty(PropertyName = "dateofbirth")]
        public string Dateofbirth { get; set; }


        [AliasAs("emailaddress")]
        [JsonProperty(PropertyName = "emailaddress")]
        public string Emailaddress { get; set; }


        [AliasAs("occupation")]
        [JsonProperty(PropertyName = "occupation")]
        public string Occupation { get; set; }


        [AliasAs("businessname")]
        [JsonProperty(PropertyName = "businessname")]
        public string Businessname { get; set; }


        [AliasAs("idnumber")]
        [JsonProperty(PropertyName = "idnumber")]
        public string Idnumber { get; set; }


        [AliasAs("idtype")]
        [JsonProperty(PropertyName = "idtype")]
        public string Idtype { get; set; }


        [AliasAs("gender")]
        [JsonProperty(PropertyName = "gender")]
        public string Gender { get; set; }


        [AliasAs("language")]
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }


        /// <summary>
        /// These three medical aid fields correspond to medicalAidName, medicalAidNumber and
        /// medicalAidScheme in PersonalInfoDTO.
        /// </summary>
        [AliasAs("medaidname")]
        [JsonProperty(PropertyName = "medaidname")]
        public string Medaidname { get; set; }


        [AliasAs("medaidnumber")]
        [JsonProperty(PropertyName = "medaidnumber")]
        public string Medaidnumber { get; set; }


        [AliasAs("medaidscheme")]
        [JsonProperty(PropertyName = "medaidscheme")]
        public string Medaidscheme { get; set; }


        /// <summary>
        /// The blood type and donor number are free text, and nothing here restricts their values.
        /// </summary>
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
        /// Contacts pair by suffix: Contactname1 goes with Contactnumber1, and Contactname2 goes
        /// with Contactnumber2.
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


        [AliasAs("homeaddress")]
        [JsonProperty(PropertyName = "homeaddress")]
        public string Homeaddress { get; set; }


        [AliasAs("workaddress")]
        [JsonProperty(PropertyName = "workaddress")]
        public string Workaddress { get; set; }


        [AliasAs("vatnumber")]
        [JsonProperty(PropertyName = "vatnumber")]
        public string Vatnumber { get; set; }


        /// <summary>
        /// This key is spelled dependantId with a lowercase d, unlike the ID endings of memberID
        /// and clientID.
        /// </summary>
        [AliasAs("dependantId")]
        [JsonProperty(PropertyName = "dependantId")]
        public string DependantId { get; set; }
    }
}
