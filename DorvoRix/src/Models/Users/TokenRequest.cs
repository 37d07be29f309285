/*
 * Credentials body for a token request, sent under the lower-case JSON keys username and password.
 */
using Newtonsoft.Json;

namespace DorvoRix.Models.Users
{
    public class TokenRequest
    {
        [JsonProperty(PropertyName = "username")]
        public string Username { get; set; }
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }
    }
}
