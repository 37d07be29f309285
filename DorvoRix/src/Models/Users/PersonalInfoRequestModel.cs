/*
 * Request naming a member and one of their dependants, with both ids sent as strings.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Users
{
    public class PersonalInfoRequestModel
    {
        [AliasAs("memberID")]
        [JsonProperty(PropertyName = "memberID")]
        public string MemberID { get; set; }
        [AliasAs("dependantID")]
        [JsonProperty(PropertyName = "dependantID")]
        public string DependantID { get; set; }
    }
}
