/*
 * Result shape for a policy list lookup: a success flag, a description and a list of policy
 * records. ApiPolicyModel has the same fields as TialPolicyModel but is a separate type, so a
 * value of one cannot be assigned to the other without copying. No attributes rename the fields,
 * so JSON keys follow the property names.
 */
using System.Collections.Generic;

namespace DorvoRix.Models.Policy
{
    public class PolicyResultModel
    {
        /// <summary>
        /// Starts with an empty Policies list so callers can enumerate it before anything is added.
        /// </summary>
        public PolicyResultModel()
        {
            Policies = new List<ApiPolicyModel>();
        }
        public List<ApiPolicyModel> Policies { get; set; }
        public bool Success { get; set; }
        public string ResultDescription { get; set; }
    }

    public class ApiPolicyModel
    {
        public string InsurerName { get; set; }
        public string ProductName { get; set; }
        public string PolicyNo { get; set; }
        public string OriginalInceptionDate { get; set; }
        public string AnualRenewalDate { get; set; }
        public string PolicyType { get; set; }
        public string PolicyStatus { get; set; }
        public double? TotalPayment { get; set; }
        public string CoverType { get; set; }
        public StringDescription ItemDescription1 { get; set; }
        public StringDescription ItemDescription2 { get; set; }
        public StringDescription ItemDescription3 { get; set; }
        public StringDescription ItemDescription4 { get; set; }
        public StringDescription ItemDescription5 { get; set; }
        public double? SumInsured { get; set; }
        public double? RiskPayment { get; set; }
        public int? IsMotor { get; set; }
        public int? IsProperty { get; set; }
        public string ItemMasterGuid { get; set; }
        public string PolicyMasterGuid { get; set; }
    }
}
