/*
 * Looks up policy data in two ways. GetPolicyInfo goes through PolicyAPI using an ID or passport
 * number. The other two methods go through GatewayAPI, and the "PolicyAdminSystem" setting picks
 * which endpoint they call. Both service properties are resolved again from DependencyService on
 * every access. Each method catches its own exceptions and hands back null or an unsuccessful
 * result instead, so callers only ever see return values.
 */
namespace DorvoRix.Features.Api.Policy
{
    using System;
    using System.Threading.Tasks;
    using DorvoRix.Features.Common;
    using DorvoRix.Features.Logging;
    using DorvoRix.Features.Settings;
    using DorvoRix.Models.DTOs;
    using DorvoRix.Models.Policy;
    using Xamarin.Forms;

    public class PolicyService : IPolicyService
    {
        /// <summary>
        /// A new RestPoolService is built on each access when none is registered, so two calls in
        /// one method may go through different instances.
        /// </summary>
        public IRestPoolService RestPoolService =>
            DependencyService.Get<IRestPoolService>() ?? new RestPoolService();

        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// Logs and returns null on any failure.
        /// </summary>
        public async Task<PolicyInformationDTO> GetPolicyInfo(string IdNumber)
        {
            try
            {
                // The number is not checked here. A null or empty value is sent to the server
                // unchanged.
                var request = new PolicyInformationRequestModel
                {
                    IdPassportNumber = IdNumber
                };

                // Awaiting inside the try makes a failed request land in the catch below rather
                // than reach the caller as a faulted task.
                return await RestPoolService.PolicyAPI.GetPolicyInformationAsync(request);
            }
            catch (Exception ex)
            {
                LoggingService.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The "PolicyAdminSystem" setting picks one of three gateway endpoints by exact,
        /// case-sensitive name. Every failure path returns a result with Success = false instead of
        /// throwing.
        /// </summary>
        public async Task<PolicyViewResultModel> GetClientPolicyView(PolicyViewRequestModel policyViewRequest)
        {
            try
            {
                // A null request is reported as a result and is checked before any setting is
                // read, so it gives this message whatever the configuration.
                if (policyViewRequest == null)
                {
                    return new PolicyViewResultModel
                    {
                        Success = false,
                        ResultDescription = "Policy request is not valid"
                    };
                }

                // If reading this setting throws, the catch below turns it into "Unable to find
                // policy."
                var policyAdminSystem = AppSettingsManager.Settings["PolicyAdminSystem"];
                // Policy lookups use the fixed configured gateway token, not the user's token.
                var authorizationHeaderToken = DefaultSettings.BearerToken;
                // The match is exact. For example, a setting of "cardinal360" fails all three
                // checks and gets the "not defined" result.
                if (policyAdminSystem == "Cardinal360")
                    return await RestPoolService.GatewayAPI.GetCardinalClientPolicyViewAsync(
                        authorizationHeaderToken,
                        policyViewRequest
                    );
                if (policyAdminSystem == "Nimbus")
                    return await RestPoolService.GatewayAPI.GetNimbisClientPolicyViewAsync(
                        authorizationHeaderToken,
                        policyViewRequest
                    );
                if (policyAdminSystem == "Tial")
                    return await RestPoolService.GatewayAPI.GetTialClientPolicyViewAsync(
                        authorizationHeaderToken,
                        policyViewRequest
                    );

                {
                    // Reached only when the setting matches none of the three names.
                    return new PolicyViewResultModel
                    {
                        Success = false,
                        ResultDescription = "Policy Administration System not defined"
                    };
                }
            }
            catch (Exception)
            {
                // The exception is neither logged nor passed on, so settings failures and gateway
                // failures look the same to the caller.
                return new PolicyViewResultModel
                {
                    Success = false,
                    ResultDescription = "Unable to find policy."
                };
            }
        }

        /// <summary>
        /// Null means any of: a null request, an unrecognised admin system, or an exception.
        /// Callers cannot tell these apart.
        /// </summary>
        public async Task<PolicyInformationDTO> GetFastTrackPolicyInfo(PolicyViewRequestModel policyViewRequest)
        {
            try
            {
                if (policyViewRequest == null) return null;
                // These use the same setting names and the same fixed gateway token as
                // GetClientPolicyView. Only the fast-track endpoints differ.
                var policyAdminSystem = AppSettingsManager.Settings["PolicyAdminSystem"];
                var authorizationHeaderToken = DefaultSettings.BearerToken;
                if (policyAdminSystem == "Cardinal360")
                    return await RestPoolService.GatewayAPI.GetCardinalFastTrackPolicyInformationAsync(
                        authorizationHeaderToken,
                        policyViewRequest
                    );
                if (policyAdminSystem == "Nimbus")
                    return await RestPoolService.GatewayAPI.GetNimbusFastTrackPolicyInformationAsync(
                        authorizationHeaderToken,
                        policyViewRequest
                    );
                if (policyAdminSystem == "Tial")
                    return await RestPoolService.GatewayAPI.GetTialFastTrackPolicyInformationAsync(
                        authorizationHeaderToken,
                        policyViewRequest
                    );
                return null;
            }
            catch (Exception)
            {
                // Unlike GetPolicyInfo, the exception is swallowed here without being logged.
                return null;
            }
        }
    }
}
