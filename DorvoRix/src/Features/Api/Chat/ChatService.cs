/*
 * Loads chat history lists and single chat details from the gateway API, authorising each call
 * with the stored bearer token from DefaultSettings.
 */
using DorvoRix.Features.Common;
using DorvoRix.Features.Logging;
using DorvoRix.Features.Settings;
using DorvoRix.Models.Chat;
using DorvoRix.Models.DTOs;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DorvoRix.Features.Api.Chat
{
    public class ChatService : IChatService
    {
        public IRestPoolService RestPoolService => DependencyService.Get<IRestPoolService>() ?? new RestPoolService();
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// Both ids are sent as strings in the request model. The token comes from settings rather
        /// than the authentication service, and any API failure propagates to the caller.
        /// </summary>
        public async Task<ChatHistoryDTO> GetChatHistory(int memberId, int dependantId)
        {
            var request = new ChatHistoryRequestModel
            {
                MemberID = memberId.ToString(),
                DependantID = dependantId.ToString()
            };

            var authorizationHeaderToken = DefaultSettings.HaloBearerToken;
            return await RestPoolService.GatewayAPI.GetChatHistoryAsync(authorizationHeaderToken, request);
        }

        /// <summary>
        /// A single request id is converted to a string, sent with the same stored bearer token,
        /// and the detail DTO is returned as received.
        /// </summary>
        public async Task<ChatHistoryDetailDTO> GetChatHistoryDetail(int requestID)
        {
            var request = new ChatHistoryDetailRequestModel
            {
                RequestID = requestID.ToString()
            };

            var authorizationHeaderToken = DefaultSettings.HaloBearerToken;
            return await RestPoolService.GatewayAPI.GetChatHistoryDetailAsync(authorizationHeaderToken, request);
        }
    }
}
