/*
 * Refit contract that fetches policy information by POSTing a serialized request.
 */
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Policy
{
    public interface IPolicyAPI
    {
        
        [Post("/BelviDorPanicAPI/getPolicyInformation")]
        Task<PolicyInformationDTO> GetPolicyInformationAsync([Body(BodySerializationMethod.Serialized)] PolicyInformationRequestModel request);

        /// <summary>
        /// Same path and body as the method above, but Refit returns the raw response text instead
        /// of deserializing it into PolicyInformationDTO.
        /// </summary>
        [Post("/BelviDorPanicAPI/getPolicyInformation")]
        Task<string> GetPolicyInformationAsyncString([Body(BodySerializationMethod.Serialized)] PolicyInformationRequestModel request);
    }
}
