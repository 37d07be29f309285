/*
 * Request body identifying a user within a tenant, scheme and programme; the tenant is sent both
 * as an integer id and as a Guid string.
 */
using System;
using Newtonsoft.Json;

namespace DorvoRix.Models.Users
{
    public class DependantRequest
    {
        [JsonProperty("userId")]
        public int UserId { get; set; }
        [JsonProperty("tenantId")]
        public int TenantId { get; set; }
        [JsonProperty("tenantGuid")]
        public Guid TenantGuid { get; set; }
        [JsonProperty("schemeId")]
        public int SchemeId { get; set; }
        [JsonProperty("programmeId")]
        public int ProgrammeId { get; set; }
    }
}
