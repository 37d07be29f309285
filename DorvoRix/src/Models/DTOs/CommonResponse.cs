/*
 * Carries a success flag and a message string, the shape of a response with no richer payload.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class CommonResponse
    {
        [AliasAs("isSuccessful")]
        [JsonProperty(PropertyName = "isSuccessful")]
        public bool IsSuccessful { get; set; }

        [AliasAs("message")]
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
