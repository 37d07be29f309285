/*
 * Chat message payload: command, text, sender ID and name, and recipient. The JSON names are set
 * explicitly for Newtonsoft; there are no Refit aliases, so only JSON naming is controlled.
 */
using Newtonsoft.Json;

namespace DorvoRix.Models.Chat
{
    public class ChatMessageModel
    {
        [JsonProperty(PropertyName = "command")]
        public string Command { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "sentFromID")]
        public string SentFromID { get; set; }

        [JsonProperty(PropertyName = "sentFromName")]
        public string SentFromName { get; set; }

        [JsonProperty(PropertyName = "sentTo")]
        public string SentTo { get; set; }

    }
}
