/*
 * Data shapes for a policy lookup result: a wrapper holds a result object, which carries a success
 * flag, a description and a list of per-item policy records. Numeric fields are nullable, so
 * absent values stay null rather than becoming zero. The five item descriptions go through the
 * StringDescription converter.
 */
using System.Collections.Generic;

namespace DorvoRix.Models.Policy
{
    public class PolicyModel
    {
        public TialPolicyResultModel PolicyResult { get; set; }
    }

    public class TialPolicyResultModel
    {
        /// <summary>
        /// Starts Policies as an empty list so a new result can be enumerated before anything is
        /// added.
        /// </summary>
        public TialPolicyResultModel()
        {
            Policies = new List<TialPolicyModel>();
        }

        public List<TialPolicyModel> Policies { get; set; }
        public bool Success { get; set; }
        public string ResultDescription { get; set; }
    }

    public class TialPolicyModel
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
        /// <summary>
        /// Held as nullable integers rather than booleans, so a missing value reads as null, not
        /// false.
        /// </summary>
        public int? IsMotor { get; set; }
        public int? IsProperty { get; set; }
        public string ItemMasterGuid { get; set; }
        public string PolicyMasterGuid { get; set; }
    }
}
