/*
 * Request bodies for fast-track geyser and windscreen claims, plus the two enums of choices used
 * by windscreen claims. Each property has a camelCase Refit alias and a PascalCase JSON name. A
 * form-encoded request and a JSON body therefore name the same field differently, e.g. clientName
 * versus ClientName.
 */
using DorvoRix.Models.DTOs;
using Refit;
using Newtonsoft.Json;

namespace DorvoRix.Models.Claims
{
    /// <summary>
    /// Geyser claim: risk address, incident description, client contact details, policy number and
    /// excess, all as strings.
    /// </summary>
    public class ProcessFastTrackGeyserRequest
    {

        [AliasAs("riskAddress")]
        [JsonProperty(PropertyName = "RiskAddress")]
        public string RiskAddress { get; set; }

        [AliasAs("incidentDescription")]
        [JsonProperty(PropertyName = "IncidentDescription")]
        public string IncidentDescription { get; set; }

        [AliasAs("clientName")]
        [JsonProperty(PropertyName = "ClientName")]
        public string ClientName { get; set; }

        [AliasAs("memberIDNumber")]
        [JsonProperty(PropertyName = "MemberIDNumber")]
        public string MemberIDNumber { get; set; }

        [AliasAs("cellNumber")]
        [JsonProperty(PropertyName = "CellNumber")]
        public string CellNumber { get; set; }

        [AliasAs("clientAddress")]
        [JsonProperty(PropertyName = "ClientAddress")]
        public string ClientAddress { get; set; }

        [AliasAs("clientEmail")]
        [JsonProperty(PropertyName = "ClientEmail")]
        public string ClientEmail { get; set; }

        [AliasAs("policyNumber")]
        [JsonProperty(PropertyName = "PolicyNumber")]
        public string PolicyNumber { get; set; }

        /// <summary>
        /// The excess is a string, so no numeric validation or formatting happens in this model.
        /// </summary>
        [AliasAs("excess")]
        [JsonProperty(PropertyName = "Excess")]
        public string Excess { get; set; }

    }

    /// <summary>
    /// Windscreen claim: the same client, policy and excess fields as the geyser request, plus
    /// vehicle make and model, registration and VIN. It adds loss date and the repair and OEM
    /// choices, but has no risk address or incident description.
    /// </summary>
    public class ProcessFastTrackWindscreenRequest
    {

        [AliasAs("clientName")]
        [JsonProperty(PropertyName = "ClientName")]
        public string ClientName { get; set; }

        [AliasAs("memberIDNumber")]
        [JsonProperty(PropertyName = "MemberIDNumber")]
        public string MemberIDNumber { get; set; }

        [AliasAs("cellNumber")]
        [JsonProperty(PropertyName = "CellNumber")]
        public string CellNumber { get; set; }

        [AliasAs("clientAddress")]
        [JsonProperty(PropertyName = "ClientAddress")]
        public string ClientAddress { get; set; }

        [AliasAs("clientEmail")]
        [JsonProperty(PropertyName = "ClientEmail")]
        public string ClientEmail { get; set; }

        [AliasAs("policyNumber")]
        [JsonProperty(PropertyName = "PolicyNumber")]
        public string PolicyNumber { get; set; }

        [AliasAs("excess")]
        [JsonProperty(PropertyName = "Excess")]
        public string Excess { get; set; }

        [AliasAs("makeAndModel")]
        [JsonProperty(PropertyName = "MakeAndModel")]
        public string MakeAndModel { get; set; }

        [AliasAs("regNumber")]
        [JsonProperty(PropertyName = "RegNumber")]
        public string RegNumber { get; set; }

        [AliasAs("vinNumber")]
        [JsonProperty(PropertyName = "VinNumber")]
        public string VinNumber { get; set; }

        /// <summary>
        /// The date stays a string; its format is whatever the caller puts in.
        /// </summary>
        [AliasAs("dateOfLoss")]
        [JsonProperty(PropertyName = "DateOfLoss")]
        public string DateOfLoss { get; set; }

        /// <summary>
        /// A string here, although ClaimRepairReplacementType below defines numbered choices;
        /// nothing in this class converts between them.
        /// </summary>
        [AliasAs("repairReplacement")]
        [JsonProperty(PropertyName = "RepairReplacement")]
        public string RepairReplacement { get; set; }

        [AliasAs("oemAlternative")]
        [JsonProperty(PropertyName = "OemAlternative")]
        public string OemAlternative { get; set; }

    }

    /// <summary>
    /// Values start at 1, so default(ClaimRepairReplacementType) is 0 and matches no named member;
    /// an unset field is distinguishable from a real choice.
    /// </summary>
    public enum ClaimRepairReplacementType
    {
        Repair = 1,
        Replacement = 2
    }

    /// <summary>
    /// Numbered from 1 as well, so 0 means no choice made.
    /// </summary>
    public enum ClaimOemAlternativeType
    {
        Oem = 1,
        Alternative = 2
    }
}
