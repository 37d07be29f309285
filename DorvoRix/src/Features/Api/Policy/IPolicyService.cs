/*
 * Contract for policy lookups: by ID number, a fast-track variant taking a view request, and a
 * client policy view.
 */
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Policy
{
    public interface IPolicyService
    {
        Task<PolicyInformationDTO> GetPolicyInfo(string IdNumber);
        Task<PolicyInformationDTO> GetFastTrackPolicyInfo(PolicyViewRequestModel policyViewRequest);
        Task<PolicyViewResultModel> GetClientPolicyView(PolicyViewRequestModel policyViewRequest);
    }
}
