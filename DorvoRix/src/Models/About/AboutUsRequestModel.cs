/*
 * Request carrying the client ID, named clientID both as a Refit parameter and in JSON.
 */
using Refit;
using Newtonsoft.Json;

namespace DorvoRix.Models.About
{
    public class AboutUsRequestModel
    {
        [AliasAs("clientID")]
        [JsonProperty(PropertyName = "clientID")]
        public string ClientID { get; set; }
    }
}
