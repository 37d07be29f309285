/*
 * Request to update the profile photo of a member or dependant, carrying the image as a string
 * under imageString.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Users
{
    public class UpdateProfilePhotoRequest
    {
        [AliasAs("memberID")]
        [JsonProperty(PropertyName = "memberID")]
        public string MemberID { get; set; }
        [AliasAs("dependantID")]
        [JsonProperty(PropertyName = "dependantID")]
        public string DependantID { get; set; }
        [AliasAs("imageString")]
        [JsonProperty(PropertyName = "imageString")]
        public string ImageString { get; set; }
    }
}
