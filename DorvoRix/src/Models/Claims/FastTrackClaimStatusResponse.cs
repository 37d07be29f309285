/*
 * Loosely typed shape for a claim status response, with lowercase property names and no
 * serialization attributes. Several values are typed object: caseNumber, status, referenceNumber,
 * errorDescription and the caseNotes items. Callers must inspect or cast those before use, unlike
 * the typed ClaimStatusUpdateModel.
 */
using System;
using System.Collections.Generic;


namespace DorvoRix.Models.Claims
{
    /// <summary>
    /// Shares its fields with ClaimStatusUpdateModel, but keeps case number, status and reference
    /// as object.
    /// </summary>
    public class ClaimStatus
    {
        public int id { get; set; }
        public object caseNumber { get; set; }
        public DateTime createdOnUtc { get; set; }
        public int schemeId { get; set; }
        public int schemeProgrammeId { get; set; }
        public int userId { get; set; }
        public object status { get; set; }
        public int caseStatusId { get; set; }
        public int auditId { get; set; }
        public bool escalated { get; set; }
        public object referenceNumber { get; set; }
        public List<object> caseNotes { get; set; }
    }

    public class FastTrackClaimStatusResponse
    {
        public int fastTrackClaimId { get; set; }
        public string referenceNumber { get; set; }
        public object errorDescription { get; set; }
        public ClaimStatus claimStatus { get; set; }
    }
}
