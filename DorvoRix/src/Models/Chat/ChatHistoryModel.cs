/*
 * Wraps a chat history DTO; the constructor creates an empty one, so Chats is non-null unless a
 * caller later sets it to null.
 */
using DorvoRix.Models.DTOs;
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Chat
{
    public class ChatHistoryModel
    {
        public ChatHistoryModel()
        {
            Chats = new ChatHistoryDTO();
        }
        public ChatHistoryDTO Chats { get; set; }
    }
}
