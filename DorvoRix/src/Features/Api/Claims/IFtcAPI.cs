/*
 * Refit contract for the panic API routes that cover policy lookup, policy deletion and typed
 * windscreen and geyser fast-track claims. None of its methods send an Authorization header.
 */
using DorvoRix.Models.Claims;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Claims
{
    public interface IFtcAPI
    {
        [Post("/BelviDorPanicAPI/getPolicyInformation")]
        Task<PolicyInformationDTO> GetPolicyInformationAsync([Body(BodySerializationMethod.Serialized)] PolicyInformationRequestModel request);

        [Post("/BelviDorPanicAPI/processFastTrackWindscreen")]
        Task<FastTrackResponseDTO> ProcessFastTrackWindscreenAsync([Body(BodySerializationMethod.Serialized)] ProcessFastTrackWindscreenRequest request);

        [Post("/BelviDorPanicAPI/processFastTrackGeyser")]
        Task<FastTrackResponseDTO> ProcessFastTrackGeyserAsync([Body(BodySerializationMethod.Serialized)] ProcessFastTrackGeyserRequest request);

        /// <summary>
        /// Deletion is a POST that takes the same request model as the lookup and answers with
        /// policy information.
        /// </summary>
        [Post("/BelviDorPanicAPI/deleteFastTrackMemberPolicy")]
        Task<PolicyInformationDTO> DeletePolicyInformationAsync([Body(BodySerializationMethod.Serialized)] PolicyInformationRequestModel request);
    }
}
