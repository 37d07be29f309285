/*
 * Refit client for chat history that takes no Authorization parameter; history and detail each
 * have a model overload and a raw string overload.
 */
using DorvoRix.Models.Chat;
using DorvoRix.Models.DTOs;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Chat
{
    public interface IChatAPI
    {
        /// <summary>
        /// Refit fills the route placeholder from the memberid property of the request object.
        /// </summary>
        [Get("/BelviDorPanicAPI/getMobileGetChatHistory/{request.memberid}")]
        Task<ChatHistoryDTO> GetChatHistoryAsync(ChatHistoryRequestModel request);

        [Post("/Chat/GetChatHistory")]
        Task<ChatHistoryDTO> GetChatHistoryAsync([Body] string request);

        [Post("/HaloMobile/MobileAJAXServer?method=MobileGetChatHistoryDetailJson")]
        Task<ChatHistoryDetailDTO> GetChatHistoryDetailAsync([Body(BodySerializationMethod.Serialized)] ChatHistoryDetailRequestModel request);

        /// <summary>
        /// Same route as the overload above, but the caller supplies the body text ready-made.
        /// </summary>
        [Post("/HaloMobile/MobileAJAXServer?method=MobileGetChatHistoryDetailJson")]
        Task<ChatHistoryDetailDTO> GetChatHistoryDetailAsync([Body(true)] string request);
    }
}
