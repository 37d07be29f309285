/*
 * Request for chat history, identifying the member and dependant as memberID and dependantID for
 * Refit and JSON alike.
 */
using Refit;
using Newtonsoft.Json;

namespace DorvoRix.Models.Chat
{
    public class ChatHistoryRequestModel
    {
        [AliasAs("memberID")]
        [JsonProperty(PropertyName = "memberID")]
        public string MemberID { get; set; }

        [AliasAs("dependantID")]
        [JsonProperty(PropertyName = "dependantID")]
        public string DependantID { get; set; }

    }
}
