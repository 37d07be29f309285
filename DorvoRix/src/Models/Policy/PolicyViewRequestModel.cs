/*
 * Request for a single policy view, sent under camelCase keys by both Refit and Newtonsoft. The
 * three ids are plain integers, so any id left unset goes out as 0 rather than being omitted.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Policy
{
    public class PolicyViewRequestModel
    {
        [AliasAs("memberId")]
        [JsonProperty(PropertyName = "memberId")]
        public int MemberId { get; set; }
        [AliasAs("dependantId")]
        [JsonProperty(PropertyName = "dependantId")]
        public int DependantId { get; set; }
        [AliasAs("appId")]
        [JsonProperty(PropertyName = "appId")]
        public int AppId { get; set; }
        [AliasAs("policyAdminSystem")]
        [JsonProperty(PropertyName = "policyAdminSystem")]
        public string PolicyAdminSystem { get; set; }
        [AliasAs("policyNumber")]
        [JsonProperty(PropertyName = "policyNumber")]
        public string PolicyNumber { get; set; }
    }
}
