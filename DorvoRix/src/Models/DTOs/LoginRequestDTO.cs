/*
 * Newtonsoft writes the login phone, pwd and clientId fields under exactly those JSON keys.
 */
using Newtonsoft.Json;

namespace DorvoRix.Models.DTOs
{
    public class LoginRequestDTO
    {
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        [JsonProperty(PropertyName = "pwd")]
        public string Pwd { get; set; }

        [JsonProperty(PropertyName = "clientId")]
        public string ClientId { get; set; }
    }
}
