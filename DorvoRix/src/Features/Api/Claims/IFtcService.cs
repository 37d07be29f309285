/*
 * Service contract for windscreen and geyser fast-track claims that takes IFtcAPI's request models
 * but returns a string.
 */
using DorvoRix.Models.Claims;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Claims
{
    public interface IFtcService
    {
        Task<string> ProcessFastTrackWindscreenClaim(ProcessFastTrackWindscreenRequest request);
        Task<string> ProcessFastTrackGeyserClaimn(ProcessFastTrackGeyserRequest request);
    }
}
