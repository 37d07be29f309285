/*
 * Holds the windscreen and geyser fast-track claim entry points; both currently return failed
 * tasks.
 */
using DorvoRix.Features.Api.Login;
using DorvoRix.Features.Common;
using DorvoRix.Features.Logging;
using DorvoRix.Models.Claims;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DorvoRix.Features.Api.Claims
{
    public class FtcService : IFtcService
    {
        public IRestPoolService RestPoolService => DependencyService.Get<IRestPoolService>() ?? new RestPoolService();
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        public Task<string> ProcessFastTrackWindscreenClaim(ProcessFastTrackWindscreenRequest request)
        {
            // Task.FromException returns a faulted task instead of throwing, so the
            // NotSupportedException surfaces only when the caller awaits the result.
            return Task.FromException<string>(new NotSupportedException());
        }

        public Task<string> ProcessFastTrackGeyserClaimn(ProcessFastTrackGeyserRequest request)
        {
            return Task.FromException<string>(new NotSupportedException());
        }
    }
}
