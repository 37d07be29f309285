/*
 * Request naming a member by id, sent as memberID on both paths.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Users
{
    public class DependantInfoRequestModel
    {
        [AliasAs("memberID")]
        [JsonProperty(PropertyName = "memberID")]
        public string MemberID { get; set; }
    }
}
