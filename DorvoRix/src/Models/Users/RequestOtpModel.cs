/*
 * Body for an OTP request. Every field starts with a non-null default, so a field left unset is
 * sent as its default value rather than as null. The tenant is given both as an integer id and as
 * a Guid.
 */
using System;
using Newtonsoft.Json;

namespace DorvoRix.Models.Users
{
    public class RequestOtpModel
    {
        [JsonProperty(PropertyName = "keyword")]
        public string Keyword { get; set; } = string.Empty;
        [JsonProperty(PropertyName = "userRole")]
        public string UserRole { get; set; } = string.Empty;
        [JsonProperty(PropertyName = "tenantId")]
        public int TenantId { get; set; } = 0;
        [JsonProperty(PropertyName = "tenantGuid")]
        public Guid TenantGuid { get; set; } = Guid.Empty;
        [JsonProperty(PropertyName = "schemeId")]
        public int SchemeId { get; set; } = 0;
        [JsonProperty(PropertyName = "programmeId")]
        public int ProgrammeId { get; set; } = 0;
        [JsonProperty(PropertyName = "applicationId")]
        public int ApplicationId { get; set; } = 0;
    }
}
