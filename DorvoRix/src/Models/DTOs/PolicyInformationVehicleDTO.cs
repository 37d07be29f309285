/*
 * One vehicle on a policy: its make and model, registration number and VIN. Each is kept as a
 * string under matching Refit and Newtonsoft keys.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class PolicyInformationVehicleDTO
    {
        [AliasAs("makeAndModel")]
        [JsonProperty(PropertyName = "makeAndModel")]
        public string MakeAndModel { get; set; }

        [AliasAs("regNumber")]
        [JsonProperty(PropertyName = "regNumber")]
        public string RegNumber { get; set; }

        [AliasAs("vinNumber")]
        [JsonProperty(PropertyName = "vinNumber")]
        public string VinNumber { get; set; }
    }
}
