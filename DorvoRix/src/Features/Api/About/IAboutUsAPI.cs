/*
 * Refit GET of a tenant's about text, where the caller supplies the raw Authorization header
 * value.
 */
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.About
{
    public interface IAboutUsAPI
    {
        [Get("/api/tenants/About/{tenantId}")]
        Task<string> GetAboutUsAsync([Header("Authorization")] string authToken, [Query] int tenantId);
    }
}
