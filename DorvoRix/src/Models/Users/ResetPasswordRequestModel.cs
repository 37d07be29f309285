/*
 * Bodies for password reset and account activation. Reset sends only the phone number; activation
 * sends the phone, the new password under the key pwd, and the code.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Users
{
    public class ResetPasswordRequestModel
    {
        [AliasAs("phone")]
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }
    }

    public class ActivateAccountRequestModel
    {
        [AliasAs("phone")]
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }
        [AliasAs("pwd")]
        [JsonProperty(PropertyName = "pwd")]
        public string Pwd { get; set; }
        [AliasAs("code")]
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
    }
}
