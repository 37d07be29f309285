/*
 * Login contract: OtpLogInRequestAsync asks for a one-time password by username, VerifyOtpAsync
 * submits it, and the other members expose login state and JWT tokens.
 */
using DorvoRix.Models.Users;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Login
{
    public interface IAuthenticationService
    {
        string AuthorizationHeader { get; }
        bool IsAnyOneLoggedIn { get; }
        Task<(bool IsSuccessful, string ErrorMessage)> OtpLogInRequestAsync(string username);//creates a tuple
        Task<OtpLoginReturnModel> VerifyOtpAsync(string otp);
        Task<bool> ValidateJwtExpiration(string jwtToken);
        Task<string> GetAuthToken();
    }
}
