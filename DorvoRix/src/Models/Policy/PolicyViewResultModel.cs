/*
 * Result of a policy view request. Building a result builds a PolicyView, whose own constructor
 * creates an empty PolicyInformation list, so callers can walk the entries without null checks.
 */
using System.Collections.Generic;

namespace DorvoRix.Models.Policy
{
    public class PolicyViewResultModel
    {
        public PolicyViewResultModel()
        {
            PolicyView = new PolicyView();
        }
        public PolicyView PolicyView { get; set; }
        public bool Success { get; set; }
        public string ResultDescription { get; set; }
    }

    public class PolicyView
    {
        public PolicyView()
        {
            PolicyInformation = new List<PolicyInformation>();
        }

        public List<PolicyInformation> PolicyInformation { get; set; }
        public bool DataExtracted { get; set; }
    }
}
