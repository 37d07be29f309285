/*
 * Submits a fast-track claim as JSON to the claims API and reduces the result to a single
 * user-facing string.
 */
using DorvoRix.Features.Common;
using DorvoRix.Features.Logging;
using DorvoRix.Features.Settings;
using DorvoRix.Models.Claims;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DorvoRix.Features.Api.Claims
{
    public class ClaimService : IClaimService
    {
        public IRestPoolService RestPoolService => DependencyService.Get<IRestPoolService>() ?? new RestPoolService();
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// Every path returns a string: a reference number line, the error description, or an
        /// exception message, so the caller cannot tell success from failure by type.
        /// </summary>
        public async Task<string> ProcessFastTrackClaimn(FastTrackClaim fastTrackClaim)
        {
            try
            {
                // The request is serialised with Newtonsoft, while the response is read with
                // System.Text.Json, which matches property names case-sensitively by default.
                var request = JsonConvert.SerializeObject(fastTrackClaim);
                var authorizationHeaderToken = DefaultSettings.ClaimsBearerToken;

                string response = await RestPoolService.ClaimAPI.ProcessFastTrackAsync(authorizationHeaderToken, request);
                var fastTrackClaimResponse = System.Text.Json.JsonSerializer.Deserialize<FastTrackClaimStatusResponse>(response);

                // A rejected claim has no reference number; its error description comes back
                // instead.
                if (fastTrackClaimResponse.referenceNumber == null)
                    return fastTrackClaimResponse.errorDescription?.ToString();

                return string.Format("Reference number: {0}", fastTrackClaimResponse.referenceNumber);
            }
            catch (Exception ex)
            {
                // Any failure, including a deserialisation error or a null response, returns the
                // exception's message instead of throwing.
                return ex.Message;
            }
        }
    }
}
