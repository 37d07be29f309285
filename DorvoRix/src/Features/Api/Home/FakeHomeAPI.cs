/*
 * Stands in for the home API, returning a landing DTO filled with profiles from the embedded fake
 * data.
 */
using DorvoRix.Features.Api.Login;
using DorvoRix.Helpers;
using DorvoRix.Models.DTOs;
using Newtonsoft.Json;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Home
{
    public class FakeHomeAPI : IHomeAPI
    {
        /// <summary>
        /// The authorization header is ignored, and the result is passed through
        /// FakeNetwork.ReturnAsync.
        /// </summary>
        public Task<LandingDTO> GetAsync([Header("Authorization")] string authorizationHeader) =>
            FakeNetwork.ReturnAsync(new LandingDTO
            {
                PopularProfiles = FakeProfiles.Fakes,
            });
    }
}
