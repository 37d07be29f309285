/*
 * Refit contract that GETs /home with a caller-supplied Authorization header and returns landing
 * data.
 */
using DorvoRix.Models.DTOs;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Home
{
    public interface IHomeAPI
    {
        [Get("/home")]
        Task<LandingDTO> GetAsync([Header("Authorization")] string authorizationHeader);
    }
}
