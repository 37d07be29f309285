using DorvoRix.Features.Common;
using DorvoRix.Features.Logging;

namespace DorvoRix.Features.Api.ApiGateway
{
    /// <summary>
    /// Access to the gateway clients and the log for the scan and claim pages.
    /// </summary>
    public interface IApiGatewayService
    {
        IRestPoolService RestPoolService { get; }
        ILoggingService LoggingService { get; }
    }
}
