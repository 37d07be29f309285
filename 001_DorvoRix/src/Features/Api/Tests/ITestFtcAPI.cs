using DorvoRix.Models.Claims;
using DorvoRix.Models.DTOs;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Tests
{
    /// <summary>
    /// Same contract as IFtcAPI, with the same routes and types, so it can be pointed at a
    /// different base address.
    /// </summary>
    public interface ITestFtcAPI
    {
        //Gateway/Policy/GetPolicyInformation
        [Post("/Policy/GetPolicyInformation")]
        Task<PolicyInformationDTO> GetPolicyInformationAsync(DorvoRix.Models.Policy.PolicyInformationRequestModel request);

        //Gateway/FastTrack/FastTrackWindscreen
        [Post("/FastTrack/FastTrackWindscreen")]
        Task<FastTrackResponseDTO> ProcessFastTrackWindscreenAsync(ProcessFastTrackWindscreenRequest request);

        //Gateway/FastTrack/FastTrackGeyser
        [Post("/FastTrack/FastTrackGeyser")]
        Task<FastTrackResponseDTO> ProcessFastTrackGeyserAsync(ProcessFastTrackGeyserRequest request);

        //Gateway/Policy/DeletePolicyInformation
        [Post("/Policy/DeletePolicyInformation")]
        Task<PolicyInformationDTO> DeletePolicyInformationAsync(DorvoRix.Models.Policy.PolicyInformationRequestModel request);

    }
}
