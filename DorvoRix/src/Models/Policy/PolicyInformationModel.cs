/*
 * Request and response shapes for policy information calls. Each property on the request and
 * response types carries both a Refit AliasAs name, used when the object is sent as query or form
 * fields, and a matching Newtonsoft JsonProperty name for JSON bodies, so both paths use the same
 * camelCase key. Vehicle entries wrap their three fields in ValidatableObject so each can be
 * validated on its own.
 */
using DorvoRix.Framework.Validators;
using Newtonsoft.Json;
using Refit;
using System.Collections.Generic;

namespace DorvoRix.Models.Policy
{
    public class PolicyInformationModel
    {
        /// <summary>
        /// Starts Vehicles empty, so a model built here, or read from JSON without a vehicles key,
        /// has a non-null list to enumerate.
        /// </summary>
        public PolicyInformationModel()
        {
            Vehicles = new List<PolicyInformationVehicleModel>();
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
        [AliasAs("excess")]
        [JsonProperty(PropertyName = "excess")]
        public string Excess { get; set; }
        [AliasAs("vehicles")]
        [JsonProperty(PropertyName = "vehicles")]
        public List<PolicyInformationVehicleModel> Vehicles { get; set; }
        [AliasAs("email")]
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }
    }

    public class PolicyInformationRequestModel
    {
        [AliasAs("idPassportNumber")]
        [JsonProperty(PropertyName = "idPassportNumber")]
        public string IdPassportNumber { get; set; }
    }

    public class FastTrackPolicyInformationRequestModel
    {
        [AliasAs("policyNumber")]
        [JsonProperty(PropertyName = "policyNumber")]
        public string PolicyNumber { get; set; }
    }


    public class PolicyInformationVehicleModel
    {
        /// <summary>
        /// Each property gets its own ValidatableObject at construction, so a new vehicle has three
        /// non-null wrappers for bindings and validation to use.
        /// </summary>
        public ValidatableObject<string> MakeAndModel { get; set; } = new ValidatableObject<string>();
        public ValidatableObject<string> RegNumber { get; set; } = new ValidatableObject<string>();
        public ValidatableObject<string> VinNumber { get; set; } = new ValidatableObject<string>();
    }
}
