/*
 * Refit contract for the fast-track claims test endpoints. Every method POSTs a serialized body to
 * a path under /FastTrackClaimsTestApi. They fetch policy information, submit windscreen or geyser
 * claims, and delete a member policy.
 */
using DorvoRix.Models.Claims;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Tests
{
    public interface ITestFtcAPI
    {
        
        [Post("/FastTrackClaimsTestApi/getPolicyInformation")]
        Task<PolicyInformationDTO> GetPolicyInformationAsync([Body(BodySerializationMethod.Serialized)] PolicyInformationRequestModel request);

        [Post("/FastTrackClaimsTestApi/processFastTrackWindscreen")]
        Task<FastTrackResponseDTO> ProcessFastTrackWindscreenAsync([Body(BodySerializationMethod.Serialized)] ProcessFastTrackWindscreenRequest request);

        [Post("/FastTrackClaimsTestApi/processFastTrackGeyser")]
        Task<FastTrackResponseDTO> ProcessFastTrackGeyserAsync([Body(BodySerializationMethod.Serialized)] ProcessFastTrackGeyserRequest request);
        


        /// <summary>
        /// Takes the same request type and returns the same DTO type as GetPolicyInformationAsync,
        /// but targets the delete path.
        /// </summary>
        [Post("/FastTrackClaimsTestApi/deleteFastTrackMemberPolicy")]
        Task<PolicyInformationDTO> DeletePolicyInformationAsync([Body(BodySerializationMethod.Serialized)] PolicyInformationRequestModel request);
    }
}
