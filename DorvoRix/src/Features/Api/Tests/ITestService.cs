/*
 * Service-level contract for the test claims: a policy lookup by ID number returns a DTO, and both
 * claim submissions return their result as a string.
 */
using DorvoRix.Models.Claims;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Tests
{
    public interface ITestService
    {
        Task<PolicyInformationDTO> GetPolicyInfo(string IdNumber);
        Task<string> ProcessFastTrackGeyserClaimn(ProcessFastTrackGeyserRequest request);
        Task<string> ProcessFastTrackWindscreenClaim(ProcessFastTrackWindscreenRequest request);

    }
}
