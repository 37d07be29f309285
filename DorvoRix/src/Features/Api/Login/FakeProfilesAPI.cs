/*
 * Supplies fake profile data: one API stub that returns a single hard-coded profile, and a list
 * read from an embedded JSON resource.
 */
using DorvoRix.Helpers;
using DorvoRix.Models.DTOs;
using Newtonsoft.Json;
using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Login
{
    public class FakeProfilesAPI : IProfilesAPI
    {
        /// <summary>
        /// The header is ignored, and the task completes at once with one profile that has only an
        /// email set.
        /// </summary>
        public Task<IEnumerable<ProfileDTO>> GetAsync([Header("Authorization")] string authorizationHeader)
        {
            return Task.FromResult((IEnumerable<ProfileDTO>)new List<ProfileDTO>()
            {
                new ProfileDTO
                {
                    Email = "fake@fake.com"
                }
            });
        }
    }

    public static class FakeProfiles
    {
        /// <summary>
        /// Every read loads the embedded resource again and deserialises it into fresh objects.
        /// </summary>
        public static IEnumerable<ProfileDTO> Fakes => JsonConvert.DeserializeObject<IEnumerable<ProfileDTO>>(EmbeddedResourceHelper.Load("DorvoRix.Features.Api.Login.FakeProfiles.json"));
    
    }
}
