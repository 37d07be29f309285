/*
 * Maps a JSON reply's response text and claimNumber through Newtonsoft property names, and keeps
 * both as strings.
 */
using Newtonsoft.Json;

namespace DorvoRix.Models.DTOs
{
    public class FastTrackResponseDTO
    {
        [JsonProperty(PropertyName = "response")]
        public string Response { get; set; }

        [JsonProperty(PropertyName = "claimNumber")]
        public string ClaimNumber { get; set; }
    }
}
