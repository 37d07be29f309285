/*
 * A chat message whose IsIncoming is worked out on every read by comparing UserId with this
 * device's id; it is not a stored flag.
 */
using System;
using Plugin.DeviceInfo;

namespace DorvoRix.Models.DTOs
{
    public class MessageDTO
    {
        public string Text { get; set; }

        public DateTime MessagDateTime { get; set; }

        public bool IsIncoming => UserId != CrossDeviceInfo.Current.Id;

        public string Name { get; set; }

        public string UserId { get; set; }
    }
}
