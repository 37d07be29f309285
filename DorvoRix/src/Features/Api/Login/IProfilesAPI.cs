/*
 * Refit contract that GETs /profiles with a caller-supplied Authorization header and returns a
 * sequence of ProfileDTO.
 */
using DorvoRix.Models.DTOs;
using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Login
{
    public interface IProfilesAPI
    {
        [Get("/profiles")]
        Task<IEnumerable<ProfileDTO>> GetAsync([Header("Authorization")] string authorizationHeader);
    }
}
