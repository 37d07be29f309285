using System;
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.Chat
{
    /// <summary>
    /// One chat bubble: the text, when it was sent, and whether it came from the call centre
    /// (received) or from the member.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ChatMessage
    {
        public string Message { get; set; }
        public DateTime Time { get; set; }
        public bool IsReceived { get; set; }
    }
}
