/*
 * Holds one chat's message thread: ChatHistoryDetailDTO wraps a messages array of
 * ChatMessageDetail items, each holding text, type and sent time as strings.
 */
using Newtonsoft.Json;
using Refit;
using System.Collections.Generic;

namespace DorvoRix.Models.DTOs
{
    public class ChatHistoryDetailDTO
    {
        /// <summary>
        /// The list starts empty rather than null, so a payload with no messages key still gives a
        /// collection that can be looped over.
        /// </summary>
        public ChatHistoryDetailDTO()
        {
            Messages = new List<ChatMessageDetail>();
        }

        [AliasAs("messages")]
        [JsonProperty(PropertyName = "messages")]
        public List<ChatMessageDetail> Messages { get; set; }
    }

    public class ChatMessageDetail
    {
        [AliasAs("message")]
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [AliasAs("messageType")]
        [JsonProperty(PropertyName = "messageType")]
        public string MessageType { get; set; }

        [AliasAs("messageSentAt")]
        [JsonProperty(PropertyName = "messageSentAt")]
        public string MessageSentAt { get; set; }
    }
}
