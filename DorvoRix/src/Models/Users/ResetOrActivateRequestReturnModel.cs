/*
 * Outcome of a reset or activation request: a success flag and a message, keyed by the property
 * names.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Users
{
    public class ResetOrActivateRequestReturnModel
    {
        [AliasAs("Successful")]
        [JsonProperty(PropertyName = "Successful")]
        public bool Successful { get; set; }
        [AliasAs("Message")]
        [JsonProperty(PropertyName = "Message")]
        public string Message  { get; set; }
    }
}
