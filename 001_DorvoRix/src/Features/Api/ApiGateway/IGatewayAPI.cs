using DorvoRix.Models.Chat;
using DorvoRix.Models.Claims;
using DorvoRix.Models.Policy;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.ApiGateway
{
    /// <summary>
    /// All policy lookups here post to one route; only the Client header value and the declared
    /// result type differ, so that header alone selects the insurer and the response shape.
    /// </summary>
    public interface IGatewayAPI
    {
        //Gateway/Claims/GetPolicyInformation
        [Headers("ApiGateway: 1", "Client: 2")]
        [Post("/Claims/GetPolicyInformation")]
        Task<PolicyViewResultModel> GetTialClientPolicyViewAsync([Header("Authorization")] string authToken, [Body] PolicyViewRequestModel request);


        //Gateway/Claims/GetPolicyInformation
        [Headers("ApiGateway: 1", "Client: 2")]
        [Post("/Claims/GetPolicyInformation")]
        Task<DorvoRix.Models.DTOs.PolicyInformationDTO> GetTialFastTrackPolicyInformationAsync([Header("Authorization")] string authToken, [Body] PolicyViewRequestModel request);


        //Gateway/Claims/GetPolicyInformation
        [Headers("ApiGateway: 1", "Client: 1")]
        [Post("/Claims/GetPolicyInformation")]
        Task<PolicyViewResultModel> GetBravenoClientPolicyViewAsync([Header("Authorization")] string authToken, [Body] PolicyViewRequestModel request);

        //Gateway/Claims/GetPolicyInformation
        [Headers("ApiGateway: 1", "Client: 1")]
        [Post("/Claims/GetPolicyInformation")]
        Task<DorvoRix.Models.DTOs.PolicyInformationDTO> GetNimbusFastTrackPolicyInformationAsync([Header("Authorization")] string authToken, [Body] PolicyViewRequestModel request);


        //Gateway/Claims/GetPolicyInformation
        [Headers("ApiGateway: 1", "Client: 3")]
        [Post("/Claims/GetPolicyInformation")]
        Task<PolicyViewResultModel> GetCardinalClientPolicyViewAsync([Header("Authorization")] string authToken, [Body] PolicyViewRequestModel request);


        //Gateway/Claims/GetPolicyInformation
        [Headers("ApiGateway: 1", "Client: 3")]
        [Post("/Claims/GetPolicyInformation")]
        Task<DorvoRix.Models.DTOs.PolicyInformationDTO> GetCardinalFastTrackPolicyInformationAsync([Header("Authorization")] string authToken, [Body] PolicyViewRequestModel request);


        //Gateway/Users/AddDriversLicenseScan
        [Headers("ApiGateway: 1", "Client: 2")]
        [Post("/Users/AddDriversLicenseScan")]
        Task<DorvoRix.Models.DTOs.CommonResponse> AddDriversLicenseScanAsync([Header("Authorization")] string authToken, [Body] DorvoRix.Models.DTOs.DocumentScanDTO request);

        //Gateway/Users/AddVehicleLicenseScan
        [Headers("ApiGateway: 1", "Client: 2")]
        [Post("/Users/AddVehicleLicenseScan")]
        Task<DorvoRix.Models.DTOs.CommonResponse> AddVehicleLicenseScanAsync([Header("Authorization")] string authToken, [Body] DorvoRix.Models.DTOs.DocumentScanDTO request);


        //Gateway/Chat/GetChatHistory
        [Post("/Chat/GetChatHistory")]
        Task<DorvoRix.Models.DTOs.ChatHistoryDTO> GetChatHistoryAsync([Header("Authorization")] string authToken, [Body] ChatHistoryRequestModel request);

        //Gateway/Chat/GetChatHistoryDetail
        [Post("/Chat/GetChatHistoryDetail")]
        Task<DorvoRix.Models.DTOs.ChatHistoryDetailDTO> GetChatHistoryDetailAsync([Header("Authorization")] string authToken, [Body] ChatHistoryDetailRequestModel request);
    }
}
