/*
 * Request for one chat history entry's details, keyed by requestID in both Refit and JSON.
 */
using Refit;
using Newtonsoft.Json;

namespace DorvoRix.Models.Chat
{
    public class ChatHistoryDetailRequestModel
    {
        [AliasAs("requestID")]
        [JsonProperty(PropertyName = "requestID")]
        public string RequestID { get; set; }

    }
}
