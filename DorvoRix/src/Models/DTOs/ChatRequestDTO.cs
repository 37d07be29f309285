/*
 * Builds the request that opens a member chat, with a nested message object carrying latitude and
 * longitude. The constructors prefill every field except the sender ID and name.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class ChatRequestDTO
    {
        /// <summary>
        /// The defaults set command to memberChatRequest and sentTo to "0", so a caller only fills
        /// in the sender. The nested message is created here, so it is not null on a new object.
        /// </summary>
        public ChatRequestDTO()
        {
            Command = "memberChatRequest";
            SentTo = "0";
            Message = new ChatRequestMessageDTO();
        }

        [AliasAs("command")]
        [JsonProperty(PropertyName = "command")]
        public string Command { get; set; }

        [AliasAs("message")]
        [JsonProperty(PropertyName = "message")]
        public ChatRequestMessageDTO Message { get; set; }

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

    public class ChatRequestMessageDTO
    {
        /// <summary>
        /// Coordinates are strings that default to "0", so a request with no location still writes
        /// lat and lng as "0" rather than null.
        /// </summary>
        public ChatRequestMessageDTO()
        {
            Latitude = "0";
            Longitude = "0";
        }
        [AliasAs("lat")]
        [JsonProperty(PropertyName = "lat")]
        public string Latitude { get; set; }

        [AliasAs("lng")]
        [JsonProperty(PropertyName = "lng")]
        public string Longitude { get; set; }
    }
}
