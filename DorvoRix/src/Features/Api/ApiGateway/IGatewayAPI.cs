/*
 * Declares a Refit client for the API gateway, where Refit generates the implementation and turns
 * each method into one HTTP POST. The route comes from the method's attribute, the caller's token
 * string is sent as given in the Authorization header, and the request model is serialized into
 * the body. Policy view lookups are grouped per provider, followed by document scan uploads and
 * chat history.
 */
using DorvoRix.Models.Chat;
using DorvoRix.Models.Claims;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Policy;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.ApiGateway
{
    public interface IGatewayAPI
    {
        #region Tial
        /// <summary>
        /// Client policy view calls return the full PolicyViewResultModel, while the fast-track
        /// calls take the same request model but return only a PolicyInformationDTO.
        /// </summary>
        [Post("/api/TialAPI/GetClientPolicyView")]
        Task<PolicyViewResultModel> GetTialClientPolicyViewAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] PolicyViewRequestModel request);

        [Post("/api/TialAPI/GetFastTrackPolicyView")]
        Task<PolicyInformationDTO> GetTialFastTrackPolicyInformationAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] PolicyViewRequestModel request);
        #endregion

        #region Nimbus

        [Post("/api/Nimbis/ClientPolicyView")]
        Task<PolicyViewResultModel> GetNimbisClientPolicyViewAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] PolicyViewRequestModel request);

        [Post("/api/Nimbis/FastTrackPolicyView")]
        Task<PolicyInformationDTO> GetNimbusFastTrackPolicyInformationAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] PolicyViewRequestModel request);
        /// <summary>
        /// Unlike its neighbours, this route has no /api prefix. The two static headers are added
        /// to every call alongside the per-call Authorization header, and the body uses the plain
        /// Body attribute instead of naming a serialization method.
        /// </summary>
        [Headers("ApiGateway: 1", "Client: 1")]
        [Post("/Claims/GetPolicyInformation")]
        Task<PolicyViewResultModel> GetBravenoClientPolicyViewAsync([Header("Authorization")] string authToken, [Body] PolicyViewRequestModel request);
        #endregion

        #region Cardinal

        [Post("/api/Cardinal/ClientPolicyView")]
        Task<PolicyViewResultModel> GetCardinalClientPolicyViewAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] PolicyViewRequestModel request);

        [Post("/api/Cardinal/FastTrackPolicyView")]
        Task<PolicyInformationDTO> GetCardinalFastTrackPolicyInformationAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] PolicyViewRequestModel request);

        #endregion

        #region DocumentScan
        /// <summary>
        /// Both scan uploads send the same DocumentScanDTO body, differ only by route and return a
        /// CommonResponse.
        /// </summary>
        [Post("/api/DocumentScan/DriversLicense")]
        Task<CommonResponse> AddDriversLicenseScanAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] DocumentScanDTO request);

        [Post("/api/DocumentScan/VehicleLicense")]
        Task<CommonResponse> AddVehicleLicenseScanAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] DocumentScanDTO request);
        #endregion

        #region Chat

        /// <summary>
        /// Uses the same chat models as IChatAPI, but on gateway routes that take the caller's
        /// token.
        /// </summary>
        [Post("/api/HaloAPI/ChatHistory")]
        Task<ChatHistoryDTO> GetChatHistoryAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] ChatHistoryRequestModel request);

        [Post("/api/HaloAPI/ChatHistoryDetail")]
        Task<ChatHistoryDetailDTO> GetChatHistoryDetailAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] ChatHistoryDetailRequestModel request);
        #endregion
    }
}
