using DorvoRix.Models.Users;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Login
{
    /// <summary>
    /// These calls declare no Authorization header, because sign-in comes first. The PIN is part of
    /// the route, so it is escaped as a path segment.
    /// </summary>
    public interface ILoginAPI
    {
        /// <summary>
        /// Exchanges credentials for a token.
        /// </summary>
        [Post("/connect/token")]
        Task<DorvoRix.Models.Users.TokenResponse> TokenRequestAsync(DorvoRix.Models.Users.TokenRequest request);

        [Post("/Users/VerifyOTP/{otp}")]
        Task<DorvoRix.Models.Users.OtpLoginReturnModel> VerifyOtpRequestAsync(string otp);

        /// <summary>
        /// Asks for a one-time PIN to be sent.
        /// </summary>
        [Post("/Users/RegisterUserLogin")]
        Task<DorvoRix.Models.Users.OtpLoginReturnModel> OtpRequestAsync(RequestOtpModel request);
    }
}
