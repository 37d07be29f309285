/*
 * Exposes the REST pool and logging services, each resolved from DependencyService whenever it is
 * read.
 */
using DorvoRix.Features.Common;
using DorvoRix.Features.Logging;
using Xamarin.Forms;

namespace DorvoRix.Features.Api.ApiGateway
{
    public class ApiGatewayService : IApiGatewayService
    {
        public IRestPoolService RestPoolService => DependencyService.Get<IRestPoolService>() ?? new RestPoolService();
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();
    }
}
