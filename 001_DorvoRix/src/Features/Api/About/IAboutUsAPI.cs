using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.About
{
    /// <summary>
    /// Refit interface; the tenant id fills the route segment, and the token is sent unchanged as
    /// the Authorization header, so it must already carry its scheme.
    /// </summary>
    public interface IAboutUsAPI
    {
        //Gateway/Users/GetAboutUs
        [Get("/Users/GetAboutUs/{tenantId}")]
        Task<string> GetAboutUsAsync([Header("Authorization")] string authToken, int tenantId);
    }
}
