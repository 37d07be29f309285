/*
 * Refit contract posting fast-track claims. Windscreen and geyser requests go to the panic routes,
 * and general claims go to the claims route. Each method returns the raw response body as a
 * string.
 */
using DorvoRix.Models.Claims;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Claims
{
    /// <summary>
    /// The BelviDorPanicAPI routes send no Authorization header; the ClaimsAPI routes require one.
    /// </summary>
    public interface IClaimAPI
    {
        [Post("/BelviDorPanicAPI/processFastTrackWindscreen")]
        Task<string> ProcessFastTrackWindscreenAsync([Body(BodySerializationMethod.Serialized)] ProcessFastTrackWindscreenRequest request);

        [Post("/BelviDorPanicAPI/processFastTrackGeyser")]
        Task<string> ProcessFastTrackGeyserAsync([Body(BodySerializationMethod.Serialized)] ProcessFastTrackGeyserRequest request);

        [Post("/api/ClaimsAPI/FastTrack")]
        Task<string> ProcessFastTrackAsync([Header("Authorization")] string authToken,[Body(BodySerializationMethod.Serialized)] FastTrackClaim request);

        /// <summary>
        /// This overload posts to the same route but takes the body as an already built string.
        /// Because it is marked Serialized, that string still passes through the content serializer
        /// rather than going out as raw text.
        /// </summary>
        [Post("/api/ClaimsAPI/FastTrack")]
        Task<string> ProcessFastTrackAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] string request);
    }
}
