using DorvoRix.Models.Claims;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Claims
{
    /// <summary>
    /// Same route names as in the claim and policy interfaces, but typed results. The base address
    /// set when the client is built decides which host receives these calls. No Authorization
    /// header is declared here.
    /// </summary>
    public interface IFtcAPI
    {
        //Gateway/Policy/GetPolicyInformation
        [Post("/Policy/GetPolicyInformation")]
        Task<DorvoRix.Models.DTOs.PolicyInformationDTO> GetPolicyInformationAsync(DorvoRix.Models.Policy.PolicyInformationRequestModel request);

        //Gateway/FastTrack/FastTrackWindscreen
        [Post("/FastTrack/FastTrackWindscreen")]
        Task<DorvoRix.Models.DTOs.FastTrackResponseDTO> ProcessFastTrackWindscreenAsync(ProcessFastTrackWindscreenRequest request);

        //Gateway/FastTrack/FastTrackGeyser
        [Post("/FastTrack/FastTrackGeyser")]
        Task<DorvoRix.Models.DTOs.FastTrackResponseDTO> ProcessFastTrackGeyserAsync(ProcessFastTrackGeyserRequest request);

        //Gateway/Policy/DeletePolicyInformation
        [Post("/Policy/DeletePolicyInformation")]
        Task<DorvoRix.Models.DTOs.PolicyInformationDTO> DeletePolicyInformationAsync(DorvoRix.Models.Policy.PolicyInformationRequestModel request);
    }
}
