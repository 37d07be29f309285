/*
 * Shapes the chat history list: ChatHistoryDTO wraps a chatList array of Chatlist entries, each
 * holding a request ID, date, time and agent name as plain strings. Each property has matching
 * Refit AliasAs and Newtonsoft JsonProperty names, so both serializers read and write the same
 * key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class ChatHistoryDTO
    {
        [AliasAs("chatList")]
        [JsonProperty(PropertyName = "chatList")]
        public List<Chatlist> ChatList { get; set; }
    }

    public class Chatlist
    {
        [AliasAs("haloChatRequestID")]
        [JsonProperty(PropertyName = "haloChatRequestID")]
        public string HaloChatRequestID { get; set; }

        [AliasAs("dateString")]
        [JsonProperty(PropertyName = "dateString")]
        public string DateString { get; set; }

        [AliasAs("timeString")]
        [JsonProperty(PropertyName = "timeString")]
        public string TimeString { get; set; }

        [AliasAs("agentName")]
        [JsonProperty(PropertyName = "agentName")]
        public string AgentName { get; set; }
    }
}
