/*
 * Service contract reading chat history for a member and dependant, plus detail for one request.
 */
using DorvoRix.Models.DTOs;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Chat
{
    public interface IChatService
    {
        Task<ChatHistoryDTO> GetChatHistory(int memberId, int dependantId);
        Task<ChatHistoryDetailDTO> GetChatHistoryDetail(int requestID);
    }
}
