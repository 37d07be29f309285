/*
 * Drives one-time-password sign-in against the login API and manages the bearer token that the
 * other API services send. OtpLogInRequestAsync asks the server to send a code for a username,
 * using the tenant id and GUID from app settings. VerifyOtpAsync submits the code and, on success,
 * writes the user id, token and dependant flag into Xamarin.Essentials Preferences and records the
 * signed-in user in memory. GetAuthToken returns the stored token, or requests one with the
 * configured API credentials and caches it when none is stored. These Preferences keys are the
 * shared state that PanicService and UserService read.
 */
namespace DorvoRix.Features.Api.Login
{
    using System;
    using System.IdentityModel.Tokens.Jwt;
    using System.Threading.Tasks;
    using DorvoRix.Features.Common;
    using DorvoRix.Features.Logging;
    using DorvoRix.Features.Settings;
    using DorvoRix.Models.Users;
    using Microsoft.IdentityModel.Tokens;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class AuthenticationService : IAuthenticationService
    {
        /// <summary>
        /// Set only by a successful VerifyOtpAsync and kept in memory only, so IsAnyOneLoggedIn is
        /// false on a new instance even when Preferences still hold a token.
        /// </summary>
        private string authenticatedUser;


        /// <summary>
        /// Resolved on every access: a registered IRestPoolService is used if there is one,
        /// otherwise a new RestPoolService is created each time.
        /// </summary>
        public IRestPoolService restPoolService =>
            DependencyService.Get<IRestPoolService>() ?? new RestPoolService();

        /// <summary>
        /// Differs from restPoolService only when nothing is registered, in which case it creates a
        /// FakeRestPoolService.
        /// </summary>
        public IRestPoolService fakeRestPoolService =>
            DependencyService.Get<IRestPoolService>() ?? new FakeRestPoolService();

        /// <summary>
        /// Null when no logger is registered, which is why most calls below use ?.
        /// </summary>
        public ILoggingService loggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// Built from DefaultSettings.AccessToken, not from the "AuthToken" preference that
        /// GetAuthToken uses.
        /// </summary>
        public string AuthorizationHeader => "Bearer " + DefaultSettings.AccessToken;

        public bool IsAnyOneLoggedIn => authenticatedUser != null;

        /// <summary>
        /// Never throws: a null result becomes "Invalid login" and an exception becomes its
        /// message, with IsSuccessful false in both cases.
        /// </summary>
        public async Task<(bool IsSuccessful, string ErrorMessage)> OtpLogInRequestAsync(string username)
        {
            try
            {
                var result = await GetOtpTokenAsync(username);
                if (result != null) return (result.Successful, result.Message);
                return (false, "Invalid login");
            }
            catch (Exception exception)
            {
                loggingService?.Debug($"{exception}");
                return (false, exception.Message);
            }
        }

        /// <summary>
        /// A missing settings key, a non-numeric tenant id or a malformed GUID throws inside the
        /// try and becomes a failed model carrying the exception message, so OtpLogInRequestAsync
        /// gets a non-null result.
        /// </summary>
        private async Task<OtpLoginReturnModel> GetOtpTokenAsync(string username)
        {
            try
            {
                var tenantId = System.Convert.ToInt32(AppSettingsManager.Settings["GalvaVik_TenantId"]);
                var tenantGuid = new Guid(AppSettingsManager.Settings["GalvaVik_TenantGuid"]);

                var request = new RequestOtpModel
                {
                    Keyword = username,
                    TenantGuid = tenantGuid,
                    TenantId = tenantId,
                    UserRole = "Registered"
                };

                return await restPoolService.LoginAPI.OtpRequestAsync(request);
            }
            catch (Exception exception)
            {
                var failedResult = new OtpLoginReturnModel();
                loggingService?.Debug($"{exception}");
                failedResult.Successful = false;
                failedResult.Message = exception.Message;
                return failedResult;
            }
        }

        /// <summary>
        /// A non-null response sets StayLoggedIn and stores the user's id, ID/passport number under
        /// "UserDataKey" and dependant flag, falling back to 0 or empty strings when User or
        /// TokenResponse is missing; a null response clears the same keys and sets StayLoggedIn
        /// false.
        /// </summary>
        private static async Task SetUserData(OtpLoginReturnModel response)
        {
            if (response != null)
            {
                Preferences.Set("DependantId", 0);
                Preferences.Set("StayLoggedIn", true);
                var appVersion = AppSettingsManager.Settings["AppVersion"];
                Preferences.Set("AppVersion", appVersion);
                if (response.User != null)
                {
                    Preferences.Set("UserId", response.User.Id);
                    Preferences.Set("UserDataKey", response.User.IDPassportNumber);
                    Preferences.Set("isDependant", response.User.IsDependant);
                }
                else
                {
                    Preferences.Set("UserId", 0);
                    Preferences.Set("UserDataKey", string.Empty);
                }

                if (response.TokenResponse != null)
                {
                    // GetAuthToken later returns this stored access_token as "Bearer <token>".
                    Preferences.Set("AuthToken", response.TokenResponse.access_token);
                }
                else
                {
                    Preferences.Set("AuthToken", string.Empty);
                }
            }
            else
            {
                Preferences.Set("UserId", 0);
                var isdependant = Preferences.Get("isDependant", false);
                Preferences.Set("DependantId", 0);
                Preferences.Set("StayLoggedIn", false);
                Preferences.Set("UserDataKey", string.Empty);
                Preferences.Set("AuthToken", string.Empty);
                Preferences.Set("AppVersion", string.Empty);
            }
        }

        /// <summary>
        /// Only a successful response that has a User persists anything. An unsuccessful response
        /// is returned unchanged, and an exception returns an empty model, so callers must check
        /// Successful.
        /// </summary>
        public async Task<OtpLoginReturnModel> VerifyOtpAsync(string otp)
        {
            try
            {
                var response = await restPoolService.LoginAPI.VerifyOtpRequestAsync(otp);
                if (response.Successful &&
                    response.User != null)
                {
                    await SetUserData(response);
                    // Storing the id as text is what makes IsAnyOneLoggedIn report true.
                    authenticatedUser = response.User.Id.ToString();
                }

                return response;
            }
            catch (Exception exception)
            {
                loggingService?.Debug($"{exception}");
                return new OtpLoginReturnModel();
            }
        }

        /// <summary>
        /// ReadJwtToken decodes the token without checking its signature, and the method compares
        /// the token's expiry with the current UTC time. A token whose ValidTo equals the current
        /// time still counts as valid, and a malformed string throws.
        /// </summary>
        public async Task<bool> ValidateJwtExpiration(string jwtToken)
        {
            var handler = new JwtSecurityTokenHandler();
            var token = handler.ReadJwtToken(jwtToken);
            if (token.ValidTo < DateTime.UtcNow) return false;
            return true;
        }

        /// <summary>
        /// Uses the cached "AuthToken" preference when it is non-empty and fetches a new token only
        /// otherwise. The token is returned with a "Bearer " prefix, or as an empty string if
        /// fetching throws.
        /// </summary>
        public async Task<string> GetAuthToken()
        {
            try
            {
                var authToken = Preferences.Get("AuthToken", string.Empty);
                if (!string.IsNullOrEmpty(authToken) || !string.IsNullOrWhiteSpace(authToken))
                    return $"Bearer {authToken}";
                var token = await GenerateAuthToken();
                return $"Bearer {token}";
            }
            catch (Exception exception)
            {
                loggingService.Error(exception);
                return "";
            }
        }

        /// <summary>
        /// Exchanges the configured API username and password for a token and caches it under
        /// "AuthToken", so later GetAuthToken calls reuse it without calling the token endpoint
        /// again.
        /// </summary>
        private async Task<string> GenerateAuthToken()
        {
            var request = new TokenRequest
            {
                Username = DefaultSettings.ApiUsername,
                Password = DefaultSettings.ApiPassword
            };
            var tokenResponse = await restPoolService.LoginAPI.TokenRequestAsync(request);

            var token = tokenResponse.access_token;
            Preferences.Set("AuthToken", token);
            return token;
        }
    }
}
