/*
 * Fetches the about-us text for a tenant from the REST API, using a bearer token from the
 * authentication service.
 */
using DorvoRix.Features.Api.Login;
using DorvoRix.Features.Common;
using DorvoRix.Features.Logging;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DorvoRix.Features.Api.About
{
    public class AboutService : IAboutService
    {
        /// <summary>
        /// Each service is looked up from DependencyService on every access; the REST pool falls
        /// back to a new instance when none is registered.
        /// </summary>
        public IRestPoolService RestPoolService => DependencyService.Get<IRestPoolService>() ?? new RestPoolService();
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();
        public IAuthenticationService AuthenticationService => DependencyService.Get<IAuthenticationService>();

        public async Task<string> GetAboutUs(int tenantId)
        {
            // Any failure, whether getting the token or calling the API, is swallowed and a fixed
            // contact message is returned in its place.
            try
            {
                var bearerToken = await AuthenticationService.GetAuthToken();

                return await RestPoolService.AboutUsAPI.GetAboutUsAsync(bearerToken, tenantId);
            }
            catch (Exception)
            {
                return "For any queries or information, please contact your broker.";
            }
        }
    
    }
}
