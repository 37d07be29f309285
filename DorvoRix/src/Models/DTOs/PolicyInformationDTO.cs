/*
 * Describes a policy: client details, client and risk addresses, the policy number, the excess and
 * the vehicles listed on it. Most fields are mapped under both Refit and Newtonsoft names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class PolicyInformationDTO
    {
        /// <summary>
        /// Vehicles starts as an empty list, so a reply without a vehicles key still gives a list
        /// that can be looped over without a null check.
        /// </summary>
        public PolicyInformationDTO()
        {
            Vehicles = new List<PolicyInformationVehicleDTO>();
        }

        [AliasAs("clientName")]
        [JsonProperty(PropertyName = "clientName")]
        public string ClientName { get; set; }

        [AliasAs("clientIDNumber")]
        [JsonProperty(PropertyName = "clientIDNumber")]
        public string ClientIDNumber { get; set; }

        [AliasAs("cellNumber")]
        [JsonProperty(PropertyName = "cellNumber")]
        public string CellNumber { get; set; }

        [AliasAs("clientAddress")]
        [JsonProperty(PropertyName = "clientAddress")]
        public string ClientAddress { get; set; }

        [AliasAs("riskAddress")]
        [JsonProperty(PropertyName = "riskAddress")]
        public string RiskAddress { get; set; }

        [AliasAs("policyNumber")]
        [JsonProperty(PropertyName = "policyNumber")]
        public string PolicyNumber { get; set; }

        /// <summary>
        /// Excess stays a string, so any amount formatting arrives from the server as it is.
        /// </summary>
        [AliasAs("excess")]
        [JsonProperty(PropertyName = "excess")]
        public string Excess { get; set; }

        [AliasAs("vehicles")]
        [JsonProperty(PropertyName = "vehicles")]
        public List<PolicyInformationVehicleDTO> Vehicles { get; set; }

        /// <summary>
        /// Email carries only a JSON name and has no AliasAs, unlike the other properties.
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }
    }
}
