/*
 * Windscreen claim form data: loss date, repair or replacement choice, OEM or alternative choice,
 * claimant contact details and the chosen policy vehicle. Names are snake_case or camelCase,
 * identical for Refit and JSON, and Preserve keeps all members through linking.
 */
using DorvoRix.Models.DTOs;
using Xamarin.Forms.Internals;
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Claims
{
    [Preserve(AllMembers = true)]
    public class FastTrackWindscreenModel
    {

        /// <summary>
        /// Creates an empty vehicle so SelectedVehicle is never null on a new instance, and
        /// bindings to its fields do not hit a null path.
        /// </summary>
        public FastTrackWindscreenModel() {
            SelectedVehicle = new PolicyInformationVehicleDTO();
        }

        /// <summary>
        /// The loss date is a free-form string; no format is enforced here.
        /// </summary>
        [AliasAs("date_of_loss")]
        [JsonProperty(PropertyName ="date_of_loss")]
        public string Date_of_loss { get; set; }

        /// <summary>
        /// Stored as a string, so any value the form supplies passes through unchecked.
        /// </summary>
        [AliasAs("repair_replacement")]
        [JsonProperty(PropertyName = "repair_replacement")]
        public string Repair_replacement { get; set; }

        [AliasAs("oem_alternative")]
        [JsonProperty(PropertyName = "oem_alternative")]
        public string Oem_alternative { get; set; }

        [AliasAs("name")]
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [AliasAs("idNumber")]
        [JsonProperty(PropertyName = "idNumber")]
        public string IdNumber { get; set; }

        [AliasAs("cellnumber")]
        [JsonProperty(PropertyName = "cellnumber")]
        public string Cellnumber { get; set; }

        [AliasAs("address")]
        [JsonProperty(PropertyName = "address")]
        public string Address { get; set; }

        [AliasAs("email")]
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// Serialized as a nested object under selectedVehicle.
        /// </summary>
        [AliasAs("selectedVehicle")]
        [JsonProperty(PropertyName = "selectedVehicle")]
        public PolicyInformationVehicleDTO SelectedVehicle { get; set; }
    
    }
}
