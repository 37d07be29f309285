/*
 * Result of an OTP login: a success flag, a status code and a message, plus the user record and
 * the token response. Keys are the PascalCase property names themselves.
 */
using Newtonsoft.Json;

namespace DorvoRix.Models.Users
{
    public class OtpLoginReturnModel
    {  
        [JsonProperty(PropertyName = "Successful")]
        public bool Successful { get; set; }
        [JsonProperty(PropertyName = "StatusCode")]
        public int StatusCode { get; set; }
        [JsonProperty(PropertyName = "Message")]
        public string Message { get; set; }
        [JsonProperty(PropertyName = "User")]
        public DTOs.UserModelDto User { get; set; }
        [JsonProperty(PropertyName = "TokenResponse")]
        public TokenResponse TokenResponse { get; set; }
    }
}
