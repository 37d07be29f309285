/*
 * Calls the TestFtcAPI endpoints: a policy lookup by ID or passport number, and fast-track
 * windscreen and geyser claim submissions. Errors are logged and turned into null or the exception
 * message instead of being thrown. Unlike the other API services, these calls send no bearer
 * token.
 */
namespace DorvoRix.Features.Api.Tests
{
    using System.Threading.Tasks;
    using DorvoRix.Features.Common;
    using DorvoRix.Features.Logging;
    using DorvoRix.Models.Claims;
    using DorvoRix.Models.DTOs;
    using DorvoRix.Models.Policy;
    using Xamarin.Forms;

    public class TestService : ITestService
    {
        /// <summary>
        /// Resolved on each access, with a new RestPoolService created when none is registered.
        /// </summary>
        public IRestPoolService RestPoolService => DependencyService.Get<IRestPoolService>() ?? new RestPoolService();
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// Logs any exception and returns null.
        /// </summary>
        public async Task<PolicyInformationDTO> GetPolicyInfo(string IdNumber)
        {
            try
            {
                var request = new PolicyInformationRequestModel
                {
                    IdPassportNumber = IdNumber
                };

                return await RestPoolService.TestFtcAPI.GetPolicyInformationAsync(request);
            }
            catch (System.Exception ex)
            {
                LoggingService.Error(ex);
                return null;
            }
        }

        /// <summary>
        ///     requirement for testing purposes
        /// </summary>
        public async Task<string> ProcessFastTrackWindscreenClaim(ProcessFastTrackWindscreenRequest request)
        {
            try
            {
                var response = await RestPoolService.TestFtcAPI.ProcessFastTrackWindscreenAsync(request);

                // A missing ClaimNumber or Response both give the same fixed text, so callers
                // can't tell which one was absent; a null response throws and its message is
                // returned.
                if (response.ClaimNumber == null || response.Response == null) return "test response is null";
                return response.Response;
            }
            catch (System.Exception ex)
            {
                LoggingService.Error(ex);
                return ex.Message;
            }
        }

        /// <summary>
        ///     requirement for testing purposes
        /// </summary>
        public async Task<string> ProcessFastTrackGeyserClaimn(ProcessFastTrackGeyserRequest request)
        {
            try
            {
                // Same handling as the windscreen claim, sent to the geyser endpoint.
                var response = await RestPoolService.TestFtcAPI.ProcessFastTrackGeyserAsync(request);

                if (response.ClaimNumber == null || response.Response == null) return "test response is null";
                return response.Response;
            }
            catch (System.Exception ex)
            {
                LoggingService.Error(ex);
                return ex.Message;
            }
        }
    }
}
