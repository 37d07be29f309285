using DorvoRix.Models.Chat;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Chat
{
    /// <summary>
    /// Each route has a model and a raw string overload. The string one is sent as the body as
    /// given, so the caller must supply JSON already serialised. No Authorization header is
    /// declared on any method here.
    /// </summary>
    public interface IChatAPI
    {
        /// <summary>
        /// Serialised by Refit's configured content serializer.
        /// </summary>
        [Post("/Chat/GetChatHistory")]
        Task<DorvoRix.Models.DTOs.ChatHistoryDTO> GetChatHistoryAsync([Body] ChatHistoryRequestModel request);

        [Post("/Chat/GetChatHistory")]
        Task<DorvoRix.Models.DTOs.ChatHistoryDTO> GetChatHistoryAsync([Body] string request);


        /// <summary>
        /// Same pair as the history overloads, with a detail request.
        /// </summary>
        [Post("/Chat/GetChatHistoryDetail")]
        Task<DorvoRix.Models.DTOs.ChatHistoryDetailDTO> GetChatHistoryDetailAsync([Body] ChatHistoryDetailRequestModel request);

        [Post("/Chat/GetChatHistoryDetail")]
        Task<DorvoRix.Models.DTOs.ChatHistoryDetailDTO> GetChatHistoryDetailAsync([Body] string request);

    }
}
