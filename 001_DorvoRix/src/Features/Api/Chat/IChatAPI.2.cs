using DorvoRix.Models.Chat;
using DorvoRix.Models.DTOs;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Chat
{
    public interface IChatAPI
    {
        /// <summary>
        /// Refit fills the placeholder from the memberid property of the request object.
        /// </summary>
        [Get("/BelviDorPanicAPI/getMobileGetChatHistory/{request.memberid}")]
        Task<ChatHistoryDTO> GetChatHistoryAsync(ChatHistoryRequestModel request);

        /// <summary>
        /// The raw string is substituted into the path segment.
        /// </summary>
        [Get("/BelviDorPanicAPI/getMobileGetChatHistory/{request}")]
        Task<ChatHistoryDTO> GetChatHistoryAsync([Body(true)] string request);

        /// <summary>
        /// Both overloads post to the same route; one sends a model, the other a preformatted
        /// string.
        /// </summary>
        [Post("/HaloMobile/MobileAJAXServer?method=MobileGetChatHistoryDetailJson")]
        Task<ChatHistoryDetailDTO> GetChatHistoryDetailAsync([Body(BodySerializationMethod.Serialized)] ChatHistoryDetailRequestModel request);

        [Post("/HaloMobile/MobileAJAXServer?method=MobileGetChatHistoryDetailJson")]
        Task<ChatHistoryDetailDTO> GetChatHistoryDetailAsync([Body(true)] string request);
    }
}
