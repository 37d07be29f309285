using DorvoRix.Models.DTOs;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Home
{
    /// <summary>
    /// Posts with no body; the token is the only input.
    /// </summary>
    public interface IHomeAPI
    {
        //Gateway/Home/Get
        [Post("/Home/Get")]
        Task<DorvoRix.Models.DTOs.LandingDTO> GetAsync([Header("Authorization")] string authorizationHeader);
    }
}
