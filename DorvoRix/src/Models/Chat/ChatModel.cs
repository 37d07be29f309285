/*
 * Chat session settings: device location, member identity, an open ClientWebSocket, a message
 * separator, and session and notification identifiers. Every property has the same camelCase name
 * for Refit and Newtonsoft JSON, and all values except the socket are strings.
 */
using Newtonsoft.Json;
using Refit;
using System.Net.WebSockets;

namespace DorvoRix.Models.Chat
{
    public class ChatModel
    {
        /// <summary>
        /// Defaults location, member ID and cell phone to the string "0" rather than leaving them
        /// null, so code that reads them before real values arrive gets text, not null. The
        /// session, agent and notification IDs get no default and stay null until assigned.
        /// </summary>
        public ChatModel()
        {
            DeviceLocationLatitude = "0";
            DeviceLocationLongitude = "0";
            MemberId = "0";
            MemberCellPhone = "0";
            // Default separator "--;--", used as given unless overridden.
            ChatMessageSeparator = "--;--";
        }

        [AliasAs("deviceLocationLatitude")]
        [JsonProperty(PropertyName = "deviceLocationLatitude")]
        public string DeviceLocationLatitude { get; set; }

        [AliasAs("deviceLocationLongitude")]
        [JsonProperty(PropertyName = "deviceLocationLongitude")]
        public string DeviceLocationLongitude { get; set; }

        [AliasAs("memberId")]
        [JsonProperty(PropertyName = "memberId")]
        public string MemberId { get; set; }

        [AliasAs("memberCellPhone")]
        [JsonProperty(PropertyName = "memberCellPhone")]
        public string MemberCellPhone { get; set; }

        /// <summary>
        /// Holds the live socket instance alongside the string settings; the model only stores it
        /// and never opens or closes it.
        /// </summary>
        [AliasAs("ws")]
        [JsonProperty(PropertyName = "ws")]
        public ClientWebSocket Ws { get; set; }

        [AliasAs("chatMessageSeparator")]
        [JsonProperty(PropertyName = "chatMessageSeparator")]
        public string ChatMessageSeparator { get; set; }

        [AliasAs("chatSessionId")]
        [JsonProperty(PropertyName = "chatSessionId")]
        public string ChatSessionId { get; set; }

        [AliasAs("chatSessionAgentId")]
        [JsonProperty(PropertyName = "chatSessionAgentId")]
        public string ChatSessionAgentId { get; set; }

        [AliasAs("notificationAppId")]
        [JsonProperty(PropertyName = "notificationAppId")]
        public string NotificationAppId { get; set; }

        [AliasAs("notificationUserId")]
        [JsonProperty(PropertyName = "notificationUserId")]
        public string NotificationUserId { get; set; }

        [AliasAs("notificationGoogleProjectNumber")]
        [JsonProperty(PropertyName = "notificationGoogleProjectNumber")]
        public string NotificationGoogleProjectNumber { get; set; }
    }
}
