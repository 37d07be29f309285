/*
 * Carries a request to send a chat message, where message is a plain string rather than
 * ChatRequestDTO's nested coordinate object. There is no constructor, so command and sentTo start
 * null, and Newtonsoft writes them as null unless the caller sets them.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
   public class SendChatMessageRequestDTO
    {

        [AliasAs("command")]
        [JsonProperty(PropertyName = "command")]
        public string Command { get; set; }

        [AliasAs("message")]
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [AliasAs("sentFromID")]
        [JsonProperty(PropertyName = "sentFromID")]
        public string SentFromID { get; set; }

        [AliasAs("sentFromName")]
        [JsonProperty(PropertyName = "sentFromName")]
        public string SentFromName { get; set; }

        [AliasAs("sentTo")]
        [JsonProperty(PropertyName = "sentTo")]
        public string SentTo { get; set; }
    }
}
