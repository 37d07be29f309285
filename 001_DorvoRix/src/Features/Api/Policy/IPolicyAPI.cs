using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Policy
{
    /// <summary>
    /// Both methods call the same route.
    /// </summary>
    public interface IPolicyAPI
    {
        //Gateway/Policy/GetPolicyInformation
        [Post("/Policy/GetPolicyInformation")]
        Task<PolicyInformationDTO> GetPolicyInformationAsync(PolicyInformationRequestModel request);

        /// <summary>
        /// Raw string variant, for when the caller wants the unparsed response body.
        /// </summary>
        [Post("/Policy/GetPolicyInformation")]
        Task<string> GetPolicyInformationAsyncString(PolicyInformationRequestModel request);
    }
}
