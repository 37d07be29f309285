using DorvoRix.Models.Claims;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Claims
{
    /// <summary>
    /// The windscreen and geyser calls declare no Authorization header and return the raw response
    /// as a string; callers parse it themselves. FastTrack has a model and a pre-serialised string
    /// overload.
    /// </summary>
    public interface IClaimAPI
    {
        //Gateway/Claims/FastTrackWindscreen
        [Post("/Claims/FastTrackWindscreen")]
        Task<string> ProcessFastTrackWindscreenAsync(ProcessFastTrackWindscreenRequest request);

        //Gateway/Claims/FastTrackGeyser
        [Post("/Claims/FastTrackGeyser")]
        Task<string> ProcessFastTrackGeyserAsync(ProcessFastTrackGeyserRequest request);

        //Gateway/Claims/FastTrack
        [Post("/Claims/FastTrack")]
        Task<string> ProcessFastTrackAsync([Header("Authorization")] string authToken, [Body] FastTrackClaim request);

        //Gateway/Claims/FastTrack
        [Post("/Claims/FastTrack")]
        Task<string> ProcessFastTrackAsync([Header("Authorization")] string authToken, [Body] string request);
    }
}
