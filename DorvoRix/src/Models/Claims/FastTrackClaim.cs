/*
 * Claim submission for the fast-track flow: numeric tenant, scheme and programme IDs, a loss type,
 * client code and a claim payload string. Unset int properties go out as 0.
 */
using Xamarin.Forms.Internals;
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Claims
{
    public class FastTrackClaim
    {
        [AliasAs("Id")]
        [JsonProperty(PropertyName = "Id")]
        public int Id { get; set; }

        [AliasAs("Type")]
        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }

        [AliasAs("LossType")]
        [JsonProperty(PropertyName = "LossType")]
        public int LossType { get; set; }

        [AliasAs("ClientCode")]
        [JsonProperty(PropertyName = "ClientCode")]
        public string ClientCode { get; set; }

        [AliasAs("TenantId")]
        [JsonProperty(PropertyName = "TenantId")]
        public int TenantId { get; set; }

        [AliasAs("SchemeId")]
        [JsonProperty(PropertyName = "SchemeId")]
        public int SchemeId { get; set; }

        [AliasAs("SchemeProgrammeId")]
        [JsonProperty(PropertyName = "SchemeProgrammeId")]
        public int SchemeProgrammeId { get; set; }

        /// <summary>
        /// The Refit alias fastTrackGeyserRequest and the JSON name ClaimRequest differ, so the
        /// field name depends on which serializer writes the request.
        /// </summary>
        [AliasAs("fastTrackGeyserRequest")]
        [JsonProperty(PropertyName = "ClaimRequest")]
        public string ClaimRequest { get; set; }

    }
}
