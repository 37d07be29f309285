/*
 * View-facing chat entry with display strings for sender, time, message and status. It also links
 * the underlying chat history DTO, and Preserve keeps all members through linking.
 */
using DorvoRix.Models.DTOs;
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.Chat
{
    [Preserve(AllMembers = true)]
    public class ChatDetail
    {
        public string Id { get; set; }
        public string ImagePath { get; set; }
        public string SenderName { get; set; }
        public string Time { get; set; }
        public string Message { get; set; }
        public string MessageType { get; set; }
        public string NotificationType { get; set; }
        public string AvailableStatus { get; set; }
        /// <summary>
        /// May be null: nothing in this class creates it.
        /// </summary>
        public ChatHistoryDetailDTO ChatDetails { get; set; }
    }
}
