/*
 * Service contract submitting a fast-track claim and returning the outcome as a string.
 */
using DorvoRix.Models.Claims;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Claims
{
    public interface IClaimService
    {
        Task<string> ProcessFastTrackClaimn(FastTrackClaim fastTrackClaim);
    }
}
