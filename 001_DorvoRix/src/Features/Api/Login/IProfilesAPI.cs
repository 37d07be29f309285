using DorvoRix.Models.DTOs;
using DorvoRix.Models.Response;
using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Login
{
    /// <summary>
    /// Posts with no body; the user is identified only by the token, and the result is deserialised
    /// as a list of profiles.
    /// </summary>
    public interface IProfilesAPI
    {
        //Gateway/Users/GetProfiles
        [Post("/Users/GetProfiles")]
        Task<IEnumerable<ProfileDTO>> GetAsync([Header("Authorization")] string authorizationHeader);
    }
}
