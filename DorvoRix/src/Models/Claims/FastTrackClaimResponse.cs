/*
 * Response types for a fast-track claim submission. FastTrackClaimResponse carries the new claim
 * ID, a reference number, an error description and a nested ClaimStatusUpdateModel. That model in
 * turn holds the case record's IDs, status, escalation flag and a list of CaseNote entries. JSON
 * names are mapped with Newtonsoft attributes, and several differ from the C# names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DorvoRix.Models.Claims
{
    public class FastTrackClaimResponse
    {

        /// <summary>
        /// The JSON field fnolClaimId is read into FastTrackClaimId, so renaming the property does
        /// not change the wire name, but editing this attribute does.
        /// </summary>
        [JsonProperty("fnolClaimId")]
        public int FastTrackClaimId { get; set; }

        [JsonProperty("referenceNumber")]
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Snake-case error_description is mapped explicitly; it is null when the response carries
        /// no such field.
        /// </summary>
        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }

        [JsonProperty("claimStatus")]
        public ClaimStatusUpdateModel ClaimStatus { get; set; }

    }

    public class ClaimStatusUpdateModel {

        /// <summary>
        /// Starts CaseNotes as an empty list, so a response without case notes still gives callers
        /// a list they can iterate without a null check.
        /// </summary>
        public ClaimStatusUpdateModel() {

            CaseNotes = new List<CaseNote>();
        }

        [JsonProperty(PropertyName = "Id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "CaseNumber")]
        public string CaseNumber { get; set; }

        /// <summary>
        /// Parsed into a DateTime; the Utc suffix is only in the name, and the attribute sets no
        /// DateTimeKind.
        /// </summary>
        [JsonProperty(PropertyName = "CreatedOnUtc")]
        public DateTime CreatedOnUtc { get; set; }

        [JsonProperty(PropertyName = "SchemeId")]
        public int SchemeId { get; set; }

        [JsonProperty(PropertyName = "SchemeProgrammeId")]
        public int SchemeProgrammeId { get; set; }

        [JsonProperty(PropertyName = "UserId")]
        public int UserId { get; set; }

        [JsonProperty(PropertyName = "Status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "CaseStatusId")]
        public int CaseStatusId { get; set; }

        [JsonProperty(PropertyName = "AuditId")]
        public int AuditId { get; set; }

        [JsonProperty(PropertyName = "Escalated")]
        public bool Escalated { get; set; }

        [JsonProperty(PropertyName = "ReferenceNumber")]
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Newtonsoft matches it by property name, including a camelCase
        /// caseNotes.
        /// </summary>
        public List<CaseNote> CaseNotes { get; set; }

    }

    public class CaseNote {

        [JsonProperty(PropertyName = "Id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "Note")]
        public string Note { get; set; }

        [JsonProperty(PropertyName = "CreatedOnUtc")]
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Both record IDs are Guids, so a JSON value that is not a valid GUID makes
        /// deserialization fail.
        /// </summary>
        [JsonProperty(PropertyName = "CasePermanentRecordId")]
        public Guid CasePermanentRecordId { get; set; }

        [JsonProperty(PropertyName = "AuditId")]
        public int AuditId { get; set; }

        [JsonProperty(PropertyName = "PermanentRecordId")]
        public Guid PermanentRecordId { get; set; }

        [JsonProperty(PropertyName = "UserId")]
        public int UserId { get; set; }
    
    }
}
