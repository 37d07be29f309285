/*
 * Chat history as an array of messages; each message's text, type and send time stay as raw
 * strings.
 */
namespace DorvoRix.Models.DTOs
{
    public class ChatMessagesDTO
    {
        public ChatMessageDTO[] messages { get; set; }
    }

    public class ChatMessageDTO
    {
        public string message { get; set; }

        public string messageType { get; set; }

        public string messageSentAt { get; set; }
    }
}
