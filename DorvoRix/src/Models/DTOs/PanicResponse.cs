/*
 * Reports whether a panic was sent, with an optional message, error text and panic type.
 */
using Newtonsoft.Json;

namespace DorvoRix.Models.DTOs
{
    public class PanicResponse
    {
        /// <summary>
        /// Failure shorthand: this always marks the send as failed and leaves Message and PanicType
        /// null.
        /// </summary>
        public PanicResponse(string errorDescription = null)
        {
            SentSuccessfully = false;
            ErrorDescription = errorDescription;
        }

        /// <summary>
        /// PanicType defaults to AppPanic when the caller gives none; passing null explicitly
        /// stores null.
        /// </summary>
        public PanicResponse(bool sentSuccessfully, string message = null, string error = null, string panicType = "AppPanic")
        {
            Message = message;
            PanicType = panicType;
            ErrorDescription = error;
            SentSuccessfully = sentSuccessfully;
        }

        [JsonProperty("sentSuccessfully")]
        public bool SentSuccessfully { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("panicType")]
        public string PanicType { get; set; }

        [JsonProperty("errorDescription")]
        public string ErrorDescription { get; set; }
    }
}
