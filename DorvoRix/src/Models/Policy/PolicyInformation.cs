/*
 * Models policy details as a three-level tree. PolicyInformation holds header fields and a list of
 * PolicyItem groups, and each group is a cover type with its own list of
 * PolicyCoverTypeItemDetails. The constructors create the lists empty, so a new tree can be walked
 * without null checks. Amounts are nullable doubles, so a missing amount reads as null rather than
 * 0.
 */
using System.Collections.Generic;

namespace DorvoRix.Models.Policy
{
    public class PolicyInformation
    {
        public PolicyInformation()
        {
            PolicyItems = new List<PolicyItem>();
        }
        public string InsurerName { get; set; }
        public string ProductName { get; set; }
        public string PolicyType { get; set; }
        public string PolicyNo { get; set; }
        public string OriginalInceptionDate { get; set; }
        public string AnualRenewalDate { get; set; }
        public string PolicyStatus { get; set; }
        public double? TotalPayment { get; set; }
        public string PolicyMasterGuid { get; set; }
        public string Frequency { get; set; }
        public List<PolicyItem> PolicyItems { get; set; }
    }

    public class PolicyItem
    {
        public PolicyItem()
        {
            PolicyCoverTypeItemDetails = new List<PolicyCoverTypeItemDetails>();
        }
        public string CoverType { get; set; }
        /// <summary>
        /// CoverTypeCount is set separately from the details list; nothing here keeps it equal to
        /// PolicyCoverTypeItemDetails.Count.
        /// </summary>
        public int CoverTypeCount { get; set; }
        public List<PolicyCoverTypeItemDetails> PolicyCoverTypeItemDetails { get; set; }
    }

    public class PolicyCoverTypeItemDetails
    {
        public double? RiskPayment { get; set; }
        public string ItemDescription1 { get; set; }
        public string ItemDescription2 { get; set; }
        public string ItemDescription3 { get; set; }
        public string ItemDescription4 { get; set; }
        public string ItemDescription5 { get; set; }
        public double? SumInsured { get; set; }

        public string CoverType { get; set; }
    }
}
