/*
 * Service contract fetching a tenant's about-us text as a string.
 */
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.About
{
    public interface IAboutService
    {
        Task<string> GetAboutUs(int tenantId);
    }
}
